/*
 * Builds the calculation data and contribution bases for the arrears a bonus causes.
 * RellenarDatosCalculo copies the worker, contract, date and day-count data of the original
 * payroll into the arrears calculation, together with the bases the arrears object already holds.
 * GetBCCAlta and GetBCPAlta work out the BCC and BCP for days in employment, and GetBCCIT and
 * GetBCPIT work out the extra BCC and BCP for sick-leave periods. The two GetBaseReguladora
 * helpers supply the per-period base those IT methods compare against.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    /// <summary>
    /// Servicio de bonificaciones
    /// </summary>
    public partial class BonusService :
        ComplementariaService<Bonus, BonusDto>,
        IBonusService
    {
        #region Métodos para calcular importes en atrasos

        /// <summary>
        /// Writes into atraso.Calculo in place, so atraso.Calculo, nomina.DatosCalculoNomina and
        /// nomina.Ficha.DatosContrato must be set, and FechaAlta and Tarifa must hold values, or
        /// the .Value reads throw InvalidOperationException.
        /// </summary>
        private static void RellenarDatosCalculo(BonusDto bonus, AtrasoDto atraso, Nomina nomina)
        {
            atraso.Calculo.BrutoCotizableAtraso = atraso.BrutoCotizableAtraso;

            atraso.Calculo.FechaInicio = nomina.FechaInicio;
            atraso.Calculo.FechaFin = nomina.FechaFin;
            // The start and end dates follow the payroll, but the creation date takes the bonus
            // accrual period.
            atraso.Calculo.FechaCreacion = bonus.PeriodoDevengo;

            atraso.Calculo.NifNie = nomina.NifNie;
            atraso.Calculo.Antiguedad = nomina.Antiguedad;
            atraso.Calculo.Tarifa = nomina.Tarifa;
            atraso.Calculo.Ficha = nomina.Ficha;
            atraso.Calculo.Trabajador = nomina.Trabajador;
            atraso.Calculo.Empresa = nomina.Empresa;
            atraso.Calculo.CodigoCentro = nomina.CodigoCentro;
            atraso.Calculo.EmpresaLaboral = nomina.EmpresaLaboral;
            atraso.Calculo.NumeroAfiliacionSeguridadSocialEmpresa = nomina.NumeroAfiliacionSeguridadSocialEmpresa;
            atraso.Calculo.Centro = nomina.Centro;
            atraso.Calculo.EsTrabajadorDirectivo = nomina.EsTrabajadorDirectivo;
            atraso.Calculo.EsTrabajadorFormacion = nomina.EsTrabajadorFormacion;
            atraso.Calculo.EsTrabajadorClero = nomina.EsTrabajadorClero;
            atraso.Calculo.TieneIncapacidadTemporal = nomina.TieneIncapacidadTemporal;
            atraso.Calculo.TieneHorasFormacion = nomina.TieneHorasFormacion;
            
            // The liquidation type is always Atrasos, whatever type the source payroll had.
            atraso.Calculo.TipoLiquidacion = TipoLiquidacionEnum.Atrasos;
            atraso.Calculo.NumeroAfiliacionSeguridadSocialTrabajador = nomina.NumeroAfiliacionSeguridadSocialTrabajador;

            // The alta and, further down, IT and ERE bases come from the arrears object rather
            // than from the payroll, so they must be computed on atraso before this call.
            atraso.Calculo.BCCEnAlta = atraso.BCCAlta;
            atraso.Calculo.BCPEnAlta = atraso.BCPAlta;

            atraso.Calculo.DomicilioTrabajador = nomina.DomicilioTrabajador;
            atraso.Calculo.CodigoPostalTrabajador = nomina.CodigoPostalTrabajador;
            atraso.Calculo.LocalidadTrabajador = nomina.LocalidadTrabajador;
            atraso.Calculo.Matricula = nomina.Matricula;
            atraso.Calculo.Categoria = nomina.Categoria;
            atraso.Calculo.PuestoTrabajo = nomina.PuestoTrabajo;
            atraso.Calculo.Alta = nomina.Alta;
            atraso.Calculo.NumHoras = nomina.NumHoras;

            atraso.Calculo.BCCIncapacidadTemporal = atraso.BCCIT;
            atraso.Calculo.BCPIncapacidadTemporal = atraso.BCPIT;

            atraso.Calculo.BCCERE = atraso.BCCERE;
            atraso.Calculo.BCPERE = atraso.BCPERE;

            // A new DatosCalculoNomina replaces any existing one, so only the fields set below
            // carry data and the rest keep their defaults.
            atraso.Calculo.DatosCalculoNomina = new DatosCalculoNomina();

            atraso.Calculo.DatosCalculoNomina.DiasCotizadosAlta = nomina.DatosCalculoNomina.DiasCotizadosAlta;

            atraso.Calculo.DatosCalculoNomina.DiasCotizados = nomina.DatosCalculoNomina.DiasCotizados;
            atraso.Calculo.DatosCalculoNomina.HorasDevengadas = nomina.DatosCalculoNomina.HorasDevengadas;

            // The IT bases are stored both on the calculation and on its DatosCalculoNomina, so
            // the two copies start equal.
            atraso.Calculo.DatosCalculoNomina.BCCIncapacidadTemporal = atraso.BCCIT;
            atraso.Calculo.DatosCalculoNomina.BCPIncapacidadTemporal = atraso.BCPIT;

            atraso.Calculo.DatosCalculoNomina.FichaActiva = nomina.Ficha;
            // Uses the local clock, so two runs over the same data differ in this field.
            atraso.Calculo.DatosCalculoNomina.FechaCalculo = DateTime.Now;
            atraso.Calculo.DatosCalculoNomina.FechaInicio = nomina.DatosCalculoNomina.FechaInicio;
            atraso.Calculo.DatosCalculoNomina.FechaFin = nomina.DatosCalculoNomina.FechaFin;
            atraso.Calculo.DatosCalculoNomina.FechaAlta = nomina.Ficha.DatosContrato.FechaAlta.Value;
            atraso.Calculo.DatosCalculoNomina.FechaBaja = nomina.Ficha.DatosContrato.FechaBaja;
            atraso.Calculo.DatosCalculoNomina.Contrato = nomina.Ficha.DatosContrato.Contrato.ToString();
            atraso.Calculo.DatosCalculoNomina.Tarifa = nomina.Ficha.DatosContrato.Tarifa.Value;

            // The overtime bases are the arrears overtime amounts, not the payroll's own.
            atraso.Calculo.DatosCalculoNomina.BaseHorasExtraNormales = atraso.HorasExtraAtraso;
            atraso.Calculo.DatosCalculoNomina.BaseHorasExtraEstructurales = atraso.HorasExtraEstructuralesAtraso;
        }

        /// <summary>
        /// Método para calcular la Bc cotizable en Atrasos
        /// </summary>
        private decimal GetBCCAlta(CalculoNominaBase calculo, decimal brutoAtraso, decimal brutoCotizableAnterior)
        {
            // The result stays 0 when the arrears gross is zero or negative.
            var bcc = new decimal(0);
            if (brutoAtraso > new decimal(0))
            {
                // With negative alta days the normalisation is skipped, the deductions below drive
                // the value negative and the final clamp returns 0.
                if (calculo.DiasCotizadosAlta >= 0)
                {
                    bcc = calculo.NormalizarBCC(brutoAtraso + brutoCotizableAnterior);
                }

                if (calculo.CalculoPrestacionesIT != null)
                {
                    // The IT and ERE portions of the base are removed before comparing with the
                    // monthly minimum.
                    bcc -= calculo.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }

                bcc -= calculo.BCCDiasEre;


                if (bcc > new decimal(0))
                {
                    // Example with no IT or ERE and normalisation leaving 1,100 (arrears 100,
                    // previous 1,000): minimum 1,200 gives 100, the arrears gross; minimum 1,050
                    // gives 1,100 - 1,050 = 50; minimum 900 falls to the last branch and gives
                    // 1,100 - 1,000 = 100.
                    if (calculo.MinimoMesCalculadoCC >= bcc)
                        bcc = brutoAtraso;
                    else if (calculo.MinimoMesCalculadoCC >= brutoCotizableAnterior && calculo.MinimoMesCalculadoCC < bcc)
                        bcc -= calculo.MinimoMesCalculadoCC;
                    else
                        bcc = bcc >= brutoCotizableAnterior ? bcc - brutoCotizableAnterior : new decimal(0);
                }

                // Any negative result is clamped to 0.
                bcc = bcc < new decimal(0) ? new decimal(0) : bcc;
            }
            return bcc;
        }

        /// <summary>
        /// Método para calcular la Bc cotizable en Atrasos
        /// </summary>
        private decimal GetBCPAlta(CalculoNominaBase calculo, decimal brutoAtraso, decimal brutoCotizableAnterior)
        {
            // Same steps as GetBCCAlta, using NormalizarBCP, the BCP deductions and
            // MinimoMesCalculadoCP, so changes to one usually belong in both.
            var bcp = new decimal(0);
            if (brutoAtraso > new decimal(0))
            {
                if (calculo.DiasCotizadosAlta >= 0)
                {
                    bcp = calculo.NormalizarBCP(brutoAtraso + brutoCotizableAnterior);
                }

                if (calculo.CalculoPrestacionesIT != null)
                {
                    bcp -= calculo.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                bcp -= calculo.BCPDiasEre;

                if (bcp > new decimal(0))
                {
                    if (calculo.MinimoMesCalculadoCP >= bcp)
                        bcp = brutoAtraso;
                    else if (calculo.MinimoMesCalculadoCP >= brutoCotizableAnterior && calculo.MinimoMesCalculadoCP < bcp)
                        bcp -= calculo.MinimoMesCalculadoCP;
                    else
                        bcp = bcp >= brutoCotizableAnterior ? bcp - brutoCotizableAnterior : new decimal(0);
                }

                bcp = bcp < new decimal(0) ? new decimal(0) : bcp;
            }
            return bcp;
        }

        #endregion

        #region Métodos privados para los atrasos por alta IT


        /// <summary>
        /// Calcula la BCC de la IT para el atraso
        /// </summary>
        private decimal GetBCCIT(CalculoNominaBase calculo, Nomina nominaOriginal, BonusDto bonus)
        {
            // Stays 0 unless there are IT days, a calculation payroll and at least one IT period
            // amount.
            var result = new decimal(0);

            // The sick-leave days are what remains of the contributed days once employed and ERE
            // days are removed. Example: 30 contributed, 20 employed, 0 ERE gives 10. The base is
            // only worked out when DiasBajaCotizadosIT is positive and this count is too.
            var diasIT = calculo.DiasBajaCotizadosIT > new decimal(0) ? calculo.DiasCotizados - calculo.DiasCotizadosAlta - calculo.DiasEreCotizados : new decimal(0);
            if (diasIT > new decimal(0))
            {

                var bcc = new decimal(0);
                // diasIT only decides whether to proceed; the sum below uses each period's own
                // DiasBaja.
                if (calculo.Nomina != null)
                {
                    //Cogemos la nomina de baja
                    if (calculo.Nomina.DatosCalculoNomina.ImportesPeriodoIT != null && calculo.Nomina.DatosCalculoNomina.ImportesPeriodoIT.Count > 0)
                    {
                        foreach (var importe in calculo.Nomina.DatosCalculoNomina.ImportesPeriodoIT)
                        {
                            // The matching variation is the one whose FechaBaja equals the
                            // period's initial leave date; with no match the helper returns 0, so
                            // that period adds -BRDCC times its days.
                            var baseReguladora = GetBaseReguladoraAtrasosAnterioresCCIT(calculo, bonus, calculo.Nomina.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().FirstOrDefault(v => v.FechaBaja == importe.FechaBajaInicial));

                            // Each period's daily difference applies to that period's own
                            // sick-leave days, and the periods are added together.
                            bcc = bcc + (baseReguladora - importe.BRDCC) * importe.DiasBaja;
                        }
                        // The sum is only assigned when the IT period list is non-empty.
                        result = bcc;
                    }
                }
            }

            // A negative total is clamped to 0 before rounding with Redondear.
            result = result < new decimal(0) ? new decimal(0) : result;

            return result.Redondear();
        }

        /// <summary>
        /// Calcula la BCP de la IT para el atraso
        /// </summary>
        private decimal GetBCPIT(CalculoNominaBase calculo, Nomina nominaOriginal, BonusDto bonus)
        {
            // Same steps as GetBCCIT, with the BCP regulatory base and BRDCP.
            var result = new decimal(0);

            // As in GetBCCIT, the IT days are the contributed days minus alta and ERE days, and
            // they are only counted when DiasBajaCotizadosIT is positive.
            var diasIT = calculo.DiasBajaCotizadosIT > new decimal(0) ? calculo.DiasCotizados - calculo.DiasCotizadosAlta - calculo.DiasEreCotizados : new decimal(0);
            if (diasIT > new decimal(0))
            {
                var bcp = new decimal(0);
                if (calculo.Nomina != null)
                {
                    //Cogemos la nomina de baja
                    if (calculo.Nomina.DatosCalculoNomina.ImportesPeriodoIT != null && calculo.Nomina.DatosCalculoNomina.ImportesPeriodoIT.Count > 0)
                    {
                        foreach (var importe in calculo.Nomina.DatosCalculoNomina.ImportesPeriodoIT)
                        {
                            var baseReguladora = GetBaseReguladoraAtrasosAnterioresCPIT(calculo, bonus, calculo.Nomina.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().FirstOrDefault(v => v.FechaBaja == importe.FechaBajaInicial));

                            // Example: a recomputed base of 50, a stored BRDCP of 45 and 10 days
                            // add (50 - 45) * 10 = 50.
                            bcp = bcp + (baseReguladora - importe.BRDCP) * importe.DiasBaja;
                        }
                        result = bcp;
                    }
                }
            }

            result = result < new decimal(0) ? new decimal(0) : result;

            return result.Redondear();
        }

        /// <summary>
        /// Calcula la base reguladora por contingencias comunes de los sueldos anteriores al inicio de la baja
        /// </summary>
        private decimal GetBaseReguladoraAtrasosAnterioresCCIT(CalculoNominaBase calculo, BonusDto bonus, VariacionPeriodoIT variacion)
        {
            // Returns 0 when no variation matched the IT period.
            var brd = new decimal(0);

            if (variacion != null)
            {
                // The number of earlier months comes from the calculation, and the base is then
                // taken from salaries before the leave date of this variation, with the bonus
                // passed in.
                var numMesesAnteriores = GetNumMesesAnterioresIT(calculo);
                brd = ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCC(variacion.FechaBaja, numMesesAnteriores, calculo.Ficha, calculo.Trabajador, bonus);
            }

            return brd;
        }
        #endregion

        #region Métodos privados para los atrasos

        /// <summary>
        /// Calcula la base reguladora por contingencias profesionales de los sueldos anteriores al inicio de la baja
        /// </summary>
        private decimal GetBaseReguladoraAtrasosAnterioresCPIT(CalculoNominaBase calculo, BonusDto bonus, VariacionPeriodoIT variacion)
        {
            // Counterpart of GetBaseReguladoraAtrasosAnterioresCCIT for the BCP side, and it also
            // returns 0 when the variation is null.
            var brd = new decimal(0);

            if (variacion != null)
            {
                // Uses the same month count as the BCC helper, so both bases look back over the
                // same span.
                var numMesesAnteriores = GetNumMesesAnterioresIT(calculo);
                brd = ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCP(variacion.FechaBaja, numMesesAnteriores, calculo.Ficha, calculo.Trabajador, bonus);
            }

            return brd;
        }
        #endregion
    }
}
