/*
 * Works out the monthly amount of a fixed-value worker bonus for one payroll calculation and
 * builds the resulting payroll bonus line. The constructor takes the bonus from the injected
 * day-counting calculator. Calcular scales the amount for part-time bonuses and turns it into a
 * daily rate over 30 or the month's days. It multiplies that rate by the calculator's bonified
 * high, IT-leave and ERE-leave days. The result is then limited by the bonus's own maximum (summed
 * per L13 segment on a settlement receipt), floored at zero, and kept within the employer
 * contributions left for bonuses of the same type.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators.ImportePorcentajeCalculator
{
    /// <summary>
    /// Fixed monthly value strategy: the configured amount is spread over the days bonified in the
    /// period rather than used as a percentage.
    /// </summary>
    internal class ValorFijoMensualBonificacionCalculator : IImportePorcentajeBonificacionCalculator
    {
        #region Fields

        /// <summary>
        /// Supplies both the bonus being calculated and the three bonified-day counts read
        /// throughout Calcular.
        /// </summary>
        private IBonificacionTrabajadorCalculator calculator;
        private BonificacionTrabajador bonificacion;

        #endregion

        #region Constructors

        /// <summary>
        /// The bonus is read once here, so a later change to calculator.Bonificacion is not seen by
        /// Calcular.
        /// </summary>
        public ValorFijoMensualBonificacionCalculator(IBonificacionTrabajadorCalculator calculator)
        {
            this.calculator = calculator;
            this.bonificacion = calculator.Bonificacion;
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Reads the bonus dates and the calculator's day counts and returns a new payroll bonus
        /// line; it does not write to the calculation or the payroll.
        /// </summary>
        public BonificacionNomina Calcular(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            DateTime fechaInicioBonificacion = bonificacion.FechaInicio(calculoNominaBase, sueldo);
            DateTime fechaFinBonificacion = bonificacion.FechaFin(calculoNominaBase, sueldo);

            // Two copies of the configured amount: importe becomes the bonified amount, and
            // importeBonificacionCuotas becomes the quota amount sent to the factory.
            decimal importe = bonificacion.Importe;
            decimal importeBonificacionCuotas = bonificacion.Importe;

            decimal? coeficienteTipoContrato = null;

            //Solo para bonificaciones de TIEMPO PARCIAL:
            //Se multiplica por el coeficiente de la jornada a tiempo parcial del trabajador, expresado con 3 decimales.
            //Hay que aplicar obligatoriamente el % de jornada de la bonificación si existe. Si no existe se aplica el CoeficienteTiempoParcial/1000 siempre y cuando esté relleno a un valor diferente de 0.
            if (bonificacion.Bonificacion.BonifTiempoParcial)
            {
                // Only set for part-time bonuses; otherwise null is passed to the maximum-amount
                // calls.
                coeficienteTipoContrato = bonificacion.GetCoeficienteBonificacionCuotas(calculoNominaBase);

                if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS != null &&
                    calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value > 0)
                {
                    // A TGSS working-day percentage above zero splits the amount: e.g. 100 at 40%
                    // gives 40 for quotas and leaves 60 as importe.
                    importeBonificacionCuotas = (importe * calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value / 100);

                    importe = importe - importeBonificacionCuotas;
                }
                else if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS != null &&
                    calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value == 0)
                {
                    // An explicit percentage of zero keeps the full amount for both values and
                    // skips the part-time coefficient branch below.
                    importeBonificacionCuotas = bonificacion.Importe;
                    importe = bonificacion.Importe;
                }
                else if (calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial != null &&
                    calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial < 1000 &&
                    calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial > 0)
                {
                    // Coefficient in thousandths, used only when strictly between 0 and 1000: e.g.
                    // 100 with 500 gives 50 for both values.
                    importe = importe * calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial.Value / 1000;
                    importeBonificacionCuotas = importe;
                }

                //Redondear todas las bonificaciones a céntimos
                importe = importe.Redondear();
            }            

            // Both values become daily rates. The divisor is the quoted days only for a
            // non-monthly calculation whose quoted days equal the last day of FechaFin's month;
            // otherwise it is 30. Zero quoted days gives 0. E.g. 300 over 30 gives 10 a day.
            importeBonificacionCuotas = (calculoNominaBase.DiasCotizados != 0) ? importeBonificacionCuotas / ((calculoNominaBase.TipoCalculoNomina != TipoCalculoNominaEnum.Mensual && calculoNominaBase.DiasCotizados == calculoNominaBase.FechaFin.EndOfMonth().Day) ? calculoNominaBase.DiasCotizados : 30) : 0;
            var importeDiario = (calculoNominaBase.DiasCotizados != 0) ? importe / ((calculoNominaBase.TipoCalculoNomina != TipoCalculoNominaEnum.Mensual && calculoNominaBase.DiasCotizados == calculoNominaBase.FechaFin.EndOfMonth().Day) ? calculoNominaBase.DiasCotizados : 30) : 0;

            decimal importeBonificacion;
            // Bonified days come from the calculator, not from the payroll's quoted days, so the
            // two can differ.
            decimal diasCotizados = this.calculator.DiasAltaBonificados + this.calculator.DiasBajaITBonificados + this.calculator.DiasBajaEREBonificados;

            // A full short month (28, 29 or 30 bonified days equal to the month's last day) is
            // raised to 30 so the whole monthly amount is granted. Example: 28 days in February
            // times amount/28 would already total the amount, but 30 days times amount/30 keeps
            // the same result when NormaCC forced the 30 divisor. With a 28 divisor, 30 days would
            // give 30/28 of the amount, so the result is capped at the monthly amount.
            if (diasCotizados == calculoNominaBase.FechaFin.EndOfMonth().Day && diasCotizados < 30)
            {
                diasCotizados = 30; //Último día del mes. Lo igualamos a 30 para que le aplique la bonificación completa.
                // E.g. 28 bonified days in February with 300 and a 30 divisor: 30 × 10 = 300. With
                // a 28 divisor, 30 × 300/28 would exceed 300, so the result is capped at 300.
                importeBonificacion = Math.Min(diasCotizados * importeDiario, importe);
            
            }
            else
            {
                // Each kind of bonified day is paid at the same daily rate; only the split into
                // three counts differs.
                var auxImporteBonificacion = importeDiario * this.calculator.DiasAltaBonificados;
                var auxImporteBonificacionBajaIT = importeDiario * this.calculator.DiasBajaITBonificados;
                var auxImporteBonificacionBajaERE = importeDiario * this.calculator.DiasBajaEREBonificados;
                importeBonificacion = auxImporteBonificacion + auxImporteBonificacionBajaIT + auxImporteBonificacionBajaERE;
            }

            decimal importeMaximoBonificacion = 0;

            // On a settlement receipt, the maximum is built per L13 segment of the payroll instead
            // of from the bonus's own dates.
            if ((sueldo is ReciboFiniquito))
            {
                // If no L13 segment exists, the maximum stays 0 before normalisation.
                var tramos = calculoNominaBase.Nomina.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13);
                if (tramos != null && tramos.Count() > 0)
                {
                    foreach (var tramo in tramos)
                    {
                        decimal diasBonificadosTramo = tramo.DiasCotizados.Safe();

                        if (tramo.FechaInicio.Month == calculoNominaBase.FechaInicio.Month)
                        {
                            // Days already recorded on the payroll for this bonus code, across
                            // high, leave and ERE, used to keep the month at 30 days.
                            var diasBajaBonificadosNomina = calculoNominaBase.Nomina.Bonificaciones.Where(x => x.Codigo == this.bonificacion.Bonificacion.Codigo).Sum(x => x.DiasAltaBonificados + x.DiasBajaBonificados + x.DiasBajaEREBonificados);

                            // E.g. 20 segment days plus 11 already bonified is 31, so the segment
                            // counts 19 days.
                            if (diasBonificadosTramo + diasBajaBonificadosNomina > 30)
                            {
                                diasBonificadosTramo--;
                            }
                        }
                        // Segment maximums are added together, with IT and ERE days passed as zero
                        // and the segment itself as the last argument.
                        importeMaximoBonificacion += this.bonificacion.GetImporteMaximoBonificacion(sueldo, calculoNominaBase, importeDiario, tramo.FechaInicio, tramo.FechaFin, diasBonificadosTramo, decimal.Zero, decimal.Zero, this.bonificacion.Bonificacion, coeficienteTipoContrato, tramo);
                    }
                }
            }
            else
            {
                // Ordinary payroll: a single maximum over the bonus dates with the calculator's
                // three day counts and no segment.
                importeMaximoBonificacion = this.bonificacion.GetImporteMaximoBonificacion(sueldo, calculoNominaBase, importeDiario, fechaInicioBonificacion, fechaFinBonificacion, this.calculator.DiasAltaBonificados, this.calculator.DiasBajaITBonificados, this.calculator.DiasBajaEREBonificados, this.bonificacion.Bonificacion, coeficienteTipoContrato, null);
            }

            // A bonus that starts and ends on the same date never exceeds the (possibly
            // part-time-scaled) amount.
            if (importe < importeBonificacion && fechaInicioBonificacion == fechaFinBonificacion)
            {
                importeBonificacion = importe;
            }

            //Redondeamos y si es un valor negativo asignamos 0
            importeBonificacion = this.bonificacion.NormalizarBonificacion(importeMaximoBonificacion, importeBonificacion);
            // After normalising against the maximum, a negative result is set to 0.
            if (importeBonificacion < 0) { importeBonificacion = 0; }

            if (calculoNominaBase.Nomina != null && calculoNominaBase.Nomina.Bonificaciones != null)
            {
                // Total of the payroll's bonus lines whose worker bonus, matched by code, has the
                // same type as this one.
                decimal importeBonificacionesInicialMismoTipo = 0;
                foreach (var bonif in calculoNominaBase.Nomina.Bonificaciones)
                {
                    // Payroll lines with no matching worker bonus in the calculation are left out
                    // of the total.
                    var bonifTrab = calculoNominaBase.Bonificaciones.FirstOrDefault(x => x.Bonificacion.Codigo == bonif.Codigo);
                    if (bonifTrab != null && bonifTrab.Bonificacion.Tipo == this.bonificacion.Bonificacion.Tipo)
                    {
                        importeBonificacionesInicialMismoTipo += bonif.Importe;
                    }
                }                
                // Employer contributions without the two MEI concepts (MEI and MEI on unused
                // holidays) set the upper limit for bonuses of one type.
                var importeTotalCotizacionesAjustado = calculoNominaBase.Nomina.AportacionesEmpresa.Sum(x => x.Aportacion) - calculoNominaBase.Nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString() || x.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI).ToString()).Sum(x => x.Aportacion);
                
                // Only plain payrolls are limited here; the bonus is cut to what is left after
                // same-type bonuses already on the payroll.
                if (sueldo is Nomina && importeBonificacionesInicialMismoTipo + importeBonificacion > importeTotalCotizacionesAjustado)
                {
                    importeBonificacion = importeTotalCotizacionesAjustado - importeBonificacionesInicialMismoTipo;
                }
            }

            // The quota value passed here is the daily rate from above, while the bonus amount is
            // the final limited total.
            return NominasFactory.CrearBonificacion(importeBonificacionCuotas, importeBonificacion, this.bonificacion.Bonificacion.Descripcion, this.bonificacion.Bonificacion.Codigo, fechaInicioBonificacion, fechaFinBonificacion, calculator.DiasAltaBonificados, calculator.DiasBajaITBonificados, calculator.DiasBajaEREBonificados, this.bonificacion.Bonificacion.SistemaNacionalGarantiaJuvenil);
        }
        #endregion
    }
}
