/*
 * Holds one bonus (bonificación) granted to a worker and the arithmetic that applies it to a
 * payroll calculation. A bonus is linked first, then CopyBonificacionValues copies an amount and a
 * duration from a BonificacionLinea, and FechaConcesion must be set before the date methods run.
 * During a calculation, FechaInicio and FechaFin trim the bonified period to the contract, the
 * expiry and any suspension. GetImporteMaximoBonificacion then caps the amount against the
 * contribution quotas of the matching payslip concepts, drawing on the GetCuota overloads and on
 * GetCoeficienteBonificacionCuotas. Validation is handed to BonificacionTrabajadorValidation.
 */
#region Using Directives

using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    /// <summary>
    /// Bonus line attached to a worker. Importe is both the amount copied from the bonus line and
    /// an upper cap in GetImporteMaximoBonificacion.
    /// </summary>
    public class BonificacionTrabajador : ValidatableEntity
    {
        #region Constructor

        /// <summary>
        /// Only code in this assembly or a subclass can create an instance; the With methods then
        /// fill it fluently.
        /// </summary>
        protected internal BonificacionTrabajador() { }

        #endregion

        #region Properties

        [Clonable()]
        public virtual Bonificacion Bonificacion { get; protected set; }
        /// <summary>
        /// Set by CopyBonificacionValues from the line's percentage, coefficient or amount,
        /// depending on the bonus type; GetImporteMaximoBonificacion also reads it as a cap when it
        /// is positive.
        /// </summary>
        public decimal Importe { get; set; }
        public DateTime? FechaConcesion { get; set; }
        /// <summary>
        /// Derived in CopyBonificacionValues from FechaConcesion plus Meses, minus one day;
        /// FechaFin never goes past it.
        /// </summary>
        public DateTime? FechaVencimiento { get; set; }
        /// <summary>
        /// When set, FechaInicio, FechaFin and EstaSuspendida treat the interval from here to
        /// FinSuspension as not bonified; a null FinSuspension leaves the suspension open-ended.
        /// </summary>
        public DateTime? InicioSuspension { get; set; }
        public DateTime? FinSuspension { get; set; }        
        public decimal? ImporteMaximoBonificar { get; set; }
        /// <summary>
        /// Null rather than 0 when the source line gives no months, so that checks like Meses &gt;
        /// 0 stay false for "no duration".
        /// </summary>
        public int? Meses { get; set; }
        public int? Dias { get; set; }
        /// <summary>
        /// Line number of the BonificacionLinea the values were last copied from.
        /// </summary>
        public int Linea { get; set; }
        public decimal ImporteBonificar { get; set; }
        public string CausaEspecialAplicacionBonificacion { get; set; }

        #endregion

        #region Overrides

        public override string ToString()
        {
            // Throws if Bonificacion has not been assigned yet.
            return String.Format("{0} - {1}", Bonificacion.Codigo, Bonificacion.Descripcion);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Links the bonus after CheckNotNewAggregateAssignation accepts it; returns this so calls
        /// can be chained.
        /// </summary>
        public BonificacionTrabajador WithBonificacion(Bonificacion bonificacion)
        {
            CheckNotNewAggregateAssignation(bonificacion);
            Bonificacion = bonificacion;
            return this;
        }
        /// <summary>
        /// Same as WithBonificacion but without the CheckNotNewAggregateAssignation step.
        /// </summary>
        public BonificacionTrabajador WithBonificacionNew(Bonificacion bonificacion)
        {
            Bonificacion = bonificacion;
            return this;
        }
        /// <summary>
        /// Fills this record from one line of a bonus definition. The value chosen for Importe
        /// depends on the bonus's PorcentajeImporte code, and Meses and FechaVencimiento follow
        /// from the line's months. Returns this for chaining.
        /// </summary>
        public BonificacionTrabajador CopyBonificacionValues(Bonificacion bonificacionSource, BonificacionLinea linea)
        {
            // The bonus is only reassigned when it differs, so an unchanged bonus is not run
            // through the check in WithBonificacion again.
            if (Bonificacion != bonificacionSource)
            {
                WithBonificacion(bonificacionSource);
            }

            // Without a PorcentajeImporte type, Importe keeps whatever value it already had.
            if (Bonificacion.PorcentajeImporte != null)
            {
                // With code "P" the line's Porcentaje is used, and with "CR" its Coeficiente. If
                // that field is 0 the chain falls through to the line's Importe. If none of the
                // candidates is positive, Importe is left as it was.
                if (Bonificacion.PorcentajeImporte.Codigo == "P" && linea.Porcentaje > 0)
                {
                    Importe = new decimal(linea.Porcentaje);
                }
                else if (Bonificacion.PorcentajeImporte.Codigo == "CR" && linea.Coeficiente > 0)
                {
                    Importe = new decimal(linea.Coeficiente);
                }
                else if (linea.Importe > 0)
                {
                    Importe = new decimal(linea.Importe);
                }
            }

            Linea = linea.Linea;
            // A line with 0 months clears Meses, so no expiry is computed below.
            Meses = linea.Meses != 0 ? linea.Meses : (int?)null;
            
            // Only a known concession date and a positive month count produce an expiry. Otherwise
            // FechaVencimiento and Dias keep their earlier values.
            if (FechaConcesion.HasValue && Meses != null && Meses > 0)
            {                
                // The expiry is the day before the same day of the month Meses months later. For
                // example, a concession on the 1st with Meses 12 expires on the last day of the
                // twelfth month.
                FechaVencimiento = FechaConcesion.Value.AddMonths(Meses.Value).AddDays(-1);
                //calculamos los días de la bonificación
                Dias = Meses == null ? Convert.ToInt32((FechaVencimiento.Value - FechaConcesion.Value).TotalDays) : Convert.ToInt32((FechaVencimiento.Value - FechaConcesion.Value.AddMonths(Meses.Value)).TotalDays);

                if (Dias == -1 || Dias == 0)
                    Dias = null;
            }
            return this;
        }
        /// <summary>
        /// Reports whether the whole interval [fechaInicio, fechaFin] lies inside the suspension.
        /// It is false when no suspension start is set and false when the interval starts before
        /// InicioSuspension. With no FinSuspension, any start on or after InicioSuspension counts
        /// as suspended. Otherwise fechaFin must not be later than FinSuspension.
        /// </summary>
        public bool EstaSuspendida(DateTime fechaInicio, DateTime fechaFin)
        {
            if (!InicioSuspension.HasValue)
                return false;
            
            if (fechaInicio >= InicioSuspension)
            {
                if (FinSuspension != null)
                {
                    if (FinSuspension != null)
                        return fechaFin <= FinSuspension;
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rebuilds the expiry from FechaConcesion, Meses and Dias without storing it. Comparisons
        /// on null Meses or Dias are false, so null and 0 both mean "not given". The result is null
        /// when neither value is positive. Whenever one of them is positive, FechaConcesion must
        /// have a value, or reading .Value throws.
        /// </summary>
        public DateTime? CalculoVencimiento()
        {
            DateTime? vencimiento = null;
            // Both parts given: add the months, then the days, then step back one day. For
            // example, Meses 1 and Dias 10 from the 1st end on the 10th of the next month.
            if (Meses > 0 && Dias > 0)
            {
                vencimiento = FechaConcesion.Value.AddMonths(Meses.Value);
                vencimiento = vencimiento.Value.AddDays(Dias.Value).AddDays(-1);
            }
            else
            {
                if (Meses > 0)
                {
                    vencimiento = FechaConcesion.Value.AddMonths(Meses.Value);
                    vencimiento = vencimiento.Value.AddDays(-1);
                }
                else
                {
                    if (Dias > 0)
                    {
                        // Days only: the concession day counts as day one, so Dias 10 ends nine
                        // days after FechaConcesion.
                        vencimiento = FechaConcesion.Value.AddDays(Dias == null ? 0 : ((Dias.Value > 0) ? Dias.Value - 1 : Dias.Value));
                    }
                }
            }
            
            return vencimiento;
        }
        /// <summary>
        /// Returns this so it can be chained with CopyBonificacionValues, which needs the
        /// concession date to derive the expiry.
        /// </summary>
        public BonificacionTrabajador WithFechaConcesion(DateTime fechaConcesion)
        {
            FechaConcesion = fechaConcesion;
            return this;
        }
        /// <summary>
        /// First day on which the bonus applies within the calculation period. It is the latest of
        /// the contract-valid start of the period and FechaConcesion, moved past a suspension that
        /// has already begun. Throws InvalidOperationException with a translated message when
        /// FechaConcesion is null.
        /// </summary>
        public DateTime FechaInicio(CalculoNominaBase calculo, Sueldo sueldo = null)
        {
            DateTime fechaInicioCalculada;
            if (FechaConcesion == null)
                throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularFechaInicioBonificacionXNoFechaConcesion"));
            
            // In a settlement (ReciboFiniquito) whose payroll contains tramos for unused vacation,
            // the period is measured from those tramos instead of the calculation dates.
            if (sueldo != null && sueldo is ReciboFiniquito && calculo.Nomina != null && calculo.Nomina.Tramos != null && calculo.Nomina.Tramos.Any(x => x.EsVacacionesNoDisfrutadas))
            {
                // Earliest start among the unused-vacation tramos; the Any check above guarantees
                // First finds one.
                DateTime desde = calculo.Nomina.Tramos.Where(x => x.EsVacacionesNoDisfrutadas).OrderBy(x => x.FechaInicio).First().FechaInicio;
                return FechaInicio(desde);
            }            
            else
            {                
                // The helper works out the first valid day of the period from the contract data
                // and the calculation start, and returns it through the out parameter.
                DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(calculo.Ficha.DatosContrato, calculo.FechaInicio, out fechaInicioCalculada);

                if (FechaConcesion.Value > fechaInicioCalculada)
                    fechaInicioCalculada = FechaConcesion.Value;

                // A suspension that began before the candidate start and ends after it pushes the
                // start to FinSuspension. For example, with a period start on the 1st, a
                // concession on the 10th and a suspension from the 5th to the 15th, the result is
                // the 15th.
                if (InicioSuspension.HasValue && InicioSuspension.HasValue && InicioSuspension < fechaInicioCalculada)
                {
                    if (FinSuspension != null && FinSuspension.Value > fechaInicioCalculada)
                        fechaInicioCalculada = FinSuspension.Value;
                }

                return fechaInicioCalculada;
            }
        }
        /// <summary>
        /// Last day on which the bonus applies within the calculation period. It is the
        /// contract-valid end of the period, cut back to FechaVencimiento when that is earlier, and
        /// to the day before a suspension that starts inside the period.
        /// </summary>
        public DateTime FechaFin(CalculoNominaBase calculo, Sueldo sueldo = null)
        {
            DateTime fechaFinCalculada;
            if (sueldo != null && sueldo is ReciboFiniquito && calculo.Nomina != null && calculo.Nomina.Tramos != null && calculo.Nomina.Tramos.Any(x => x.EsVacacionesNoDisfrutadas))
            {
                DateTime desde = calculo.Nomina.Tramos.Where(x => x.EsVacacionesNoDisfrutadas).OrderBy(x => x.FechaInicio).First().FechaInicio;
                // The end comes from the unused-vacation tramo with the latest start, while the
                // start comes from the earliest one.
                DateTime hasta = calculo.Nomina.Tramos.Where(x => x.EsVacacionesNoDisfrutadas).OrderByDescending(x => x.FechaInicio).First().FechaFin;
                return FechaFin(desde, hasta);
            }
            else
            {
                DiasCalculoNominaHelper.EvaluarFechaFinValida(calculo.Ficha.DatosContrato, calculo.FechaFin, out fechaFinCalculada);

                if (FechaVencimiento.HasValue)
                {
                    if (FechaVencimiento.Value < fechaFinCalculada)
                        fechaFinCalculada = FechaVencimiento.Value;
                }

                if (InicioSuspension.HasValue)
                {
                    // Only a suspension starting after the calculation start and before the
                    // current end shortens the period. For example, with an end on the 31st and a
                    // suspension starting on the 20th, the result is the 19th.
                    if (InicioSuspension.Value > calculo.FechaInicio && InicioSuspension.Value < fechaFinCalculada)
                        fechaFinCalculada = InicioSuspension.Value.AddDays(-1);
                }
                return fechaFinCalculada;
            }
        }
        /// <summary>
        /// Settlement version of FechaInicio. It starts from the given date instead of the
        /// contract-valid period start, then applies the same concession and suspension rules.
        /// </summary>
        private DateTime FechaInicio (DateTime fechaInicio)
        {
            DateTime fechaInicioCalculada;
            if (FechaConcesion == null)
                throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularFechaInicioBonificacionXNoFechaConcesion"));

            fechaInicioCalculada = fechaInicio;            

            if (FechaConcesion.Value > fechaInicioCalculada)
                fechaInicioCalculada = FechaConcesion.Value;

            if (InicioSuspension.HasValue && InicioSuspension.HasValue && InicioSuspension < fechaInicioCalculada)
            {
                if (FinSuspension != null && FinSuspension.Value > fechaInicioCalculada)
                    fechaInicioCalculada = FinSuspension.Value;
            }

            return fechaInicioCalculada;
        }
        /// <summary>
        /// Settlement version of FechaFin. It cuts the period at InicioSuspension itself rather
        /// than the day before, and returns the result passed through EndOfDay.
        /// </summary>
        private DateTime FechaFin(DateTime fechaInicio, DateTime fechaFin)
        {
            DateTime fechaFinCalculada;

            fechaFinCalculada = fechaFin;            

            if (FechaVencimiento.HasValue)
            {
                if (FechaVencimiento.Value < fechaFinCalculada)
                    fechaFinCalculada = FechaVencimiento.Value;
            }

            if (InicioSuspension.HasValue)
            {
                if (InicioSuspension.Value > fechaInicio && InicioSuspension.Value < fechaFinCalculada)
                    fechaFinCalculada = InicioSuspension.Value;
            }

            return fechaFinCalculada.EndOfDay();
        }
        /// <summary>
        /// Returns the smaller of the two amounts, so the total never exceeds the maximum; equal
        /// values return the total.
        /// </summary>
        internal decimal NormalizarBonificacion(decimal importeMaximoBonificacion, decimal importeTotalBonificacion)
        {
            return (importeTotalBonificacion > importeMaximoBonificacion) ? importeMaximoBonificacion : importeTotalBonificacion;
        }
        /// <summary>
        /// Computes the bonus that can be applied for desde–hasta. The quotas of the bonus's
        /// concepts are prorated by bonified days in alta, IT leave and ERE, net of quotas already
        /// bonified. The result is then capped by the daily amount, by other payslips of the month,
        /// by Importe and by the deductions gathered. Returns 0 when no days are contributed.
        /// </summary>
        internal decimal GetImporteMaximoBonificacion(Sueldo sueldo, CalculoNominaBase calculoNominaBase, decimal importeDiarioBonificado, DateTime desde, DateTime hasta,
            decimal diasAltaBonificados, decimal diasBajaITBonificados, decimal diasBajaEREBonificados,
            Bonificacion bonificacion, decimal? coeficienteBonificacionCuota, Tramo tramo = null)
        {
            decimal importeMaximoBonificacionAlta,  importeMaximoBonificacionBajaIT, importeMaximoBonificacionBajaERE;
            importeMaximoBonificacionAlta = importeMaximoBonificacionBajaIT = importeMaximoBonificacionBajaERE = 0;
            decimal deduccionesFinales, cuotasAlta, cuotasTmpBajaIT, cuotasTmpBajaERE, bonificacionTotal;
            deduccionesFinales = cuotasAlta = cuotasTmpBajaIT = cuotasTmpBajaERE = bonificacionTotal = 0;
            // Reads the concepts from this record's Bonificacion property, while the bonified
            // quotas below come from the bonificacion parameter.
            IEnumerable<ConceptosNominaEnum> conceptosNomina = Bonificacion.ConceptosABonificar;
            // A settlement prorates over its alta days only; other payslips use the days
            // contributed in the calculation.
            decimal diasCotizados = (sueldo is ReciboFiniquito) ? diasAltaBonificados : calculoNominaBase.DiasCotizados;

            // The contributed days never exceed the bonified days, so a prorated quota is never
            // scaled above its full value.
            if (diasCotizados > diasAltaBonificados + diasBajaITBonificados + diasBajaEREBonificados)
            {
                diasCotizados = diasAltaBonificados + diasBajaITBonificados + diasBajaEREBonificados;
            }
            // When the day of hasta.EndOfMonth() equals the total bonified days and hasta's day is
            // below 30, the period is normalised to 30 days. For example, 28 bonified days with 5
            // of them on IT become 30 contributed days with 25 in alta.
            if (hasta.EndOfMonth().Day == diasAltaBonificados + diasBajaITBonificados + diasBajaEREBonificados)
            {
                if (hasta.EndOfDay().Day < 30)
                {
                    diasCotizados = 30;
                    diasAltaBonificados = 30 - (diasBajaITBonificados + diasBajaEREBonificados);
                }
            }

            // This guard is also what keeps the divisions by diasCotizados below away from zero.
            if (diasCotizados > 0)
            {
                IList<Tramo> tramosAux;
                if (diasAltaBonificados > 0 || diasBajaITBonificados > 0 || diasBajaEREBonificados > 0)
                {
                    tramosAux = new List<Tramo>();                    

                    // Tramos that contain desde but start earlier are cloned and split at desde.
                    // When there is more than one such split tramo, the quota is taken from their
                    // BCC instead of from the concept amount.
                    if (sueldo.Tramos != null)
                    {
                        foreach (Tramo t in sueldo.Tramos.Where(x => desde.Between(x.FechaInicio, x.FechaFin)).ToList())
                        {
                            if (t != null && t.FechaInicio < desde)
                            {
                                Tramo tramoNuevo = null;
                                tramoNuevo = t.Clone(t.FechaInicio, t.FechaFin, calculoNominaBase);
                                tramoNuevo.RomperTramo(desde, calculoNominaBase);
                                tramosAux.Add(tramoNuevo);
                            }
                        }
                    }

                    foreach (ConceptosNominaEnum codigoConcepto in conceptosNomina)
                    {
                        // Payslip concepts carry their code as the enum's integer value in text
                        // form, so the enum is converted before matching.
                        string codigoConcepto2 = ((int)codigoConcepto).ToString();

                        foreach (Concepto concepto in sueldo.Conceptos.Where(x => x.Codigo == codigoConcepto2).ToList())
                        {
                            #region Cálculo de la cuota de alta
                            if (diasAltaBonificados > 0)
                            {
                                // Quota already bonified in alta for this concept and period,
                                // taking the bonus's quota exemption into account. It is
                                // subtracted so the same quota is not bonified twice.
                                decimal cuotaBonificadaAlta = sueldo.GetCuotaBonificadaAlta(desde, hasta, codigoConcepto, bonificacion.ExoneracionCuotas);

                                if (sueldo is ReciboFiniquito)
                                {
                                    // cuotasAlta collects the prorated gross quota across the
                                    // alta, IT and ERE branches, and is later used to prorate
                                    // against other payslips of the month. In a settlement the
                                    // quota is taken from the given tramo.
                                    cuotasAlta += (GetCuota(calculoNominaBase, concepto, tramo) ?? 0) / diasCotizados * diasAltaBonificados;
                                    importeMaximoBonificacionAlta += GetImporteMaximoBonificacion(calculoNominaBase, diasAltaBonificados, diasCotizados, concepto, cuotaBonificadaAlta, coeficienteBonificacionCuota, tramo);
                                }
                                else
                                {
                                    cuotasAlta += (GetCuota(calculoNominaBase, concepto) ?? 0) / diasCotizados * diasAltaBonificados;
                                    importeMaximoBonificacionAlta += GetImporteMaximoBonificacion(calculoNominaBase, diasAltaBonificados, diasCotizados, concepto, cuotaBonificadaAlta, coeficienteBonificacionCuota);                                    
                                }
                                // With several split tramos, the deduction ceiling is the quota
                                // over those tramos minus what is already bonified. Otherwise it
                                // takes from importeMaximoBonificacionAlta.
                                if (tramosAux != null && tramosAux.Count > 1)
                                {
                                    deduccionesFinales += (GetCuota(calculoNominaBase, concepto, tramosAux) ?? 0) - cuotaBonificadaAlta;                                    
                                }
                                else
                                {
                                    deduccionesFinales += importeMaximoBonificacionAlta; 
                                }
                            }
                            #endregion                            

                            #region Cálculo de la cuota de baja IT                            
                            if (diasBajaITBonificados > 0)
                            {
                                decimal cuotaBonificadaBajaIT = sueldo.GetCuotaBonificadaBajaIT(desde, hasta, codigoConcepto, bonificacion.ExoneracionCuotas);
                                cuotasAlta += (GetCuota(calculoNominaBase, concepto) ?? 0) / diasCotizados * diasBajaITBonificados;
                                importeMaximoBonificacionBajaIT += GetImporteMaximoBonificacion(calculoNominaBase, diasBajaITBonificados, diasCotizados, concepto, cuotaBonificadaBajaIT, coeficienteBonificacionCuota);                                
                                if (tramosAux != null && tramosAux.Count > 1)
                                {
                                    cuotasTmpBajaIT += (GetCuota(calculoNominaBase, concepto, tramosAux) ?? 0) - cuotaBonificadaBajaIT;
                                }
                                else
                                {
                                    cuotasTmpBajaIT += importeMaximoBonificacionBajaIT;
                                }
                            }
                            #endregion

                            #region Cálculo de la cuota de baja ERE
                            if (diasBajaEREBonificados > 0)
                            {
                                // ERE has no quota exemption argument, unlike the alta and IT
                                // quotas.
                                decimal cuotaBonificadaBajaERE = sueldo.GetCuotaBonificadaBajaERE(desde, hasta, codigoConcepto);
                                cuotasAlta += (GetCuota(calculoNominaBase, concepto) ?? 0) / diasCotizados * diasBajaEREBonificados;
                                importeMaximoBonificacionBajaERE += GetImporteMaximoBonificacion(calculoNominaBase, diasBajaEREBonificados, diasCotizados, concepto, cuotaBonificadaBajaERE, coeficienteBonificacionCuota);
                                if (tramosAux != null && tramosAux.Count > 1)
                                {
                                    cuotasTmpBajaERE += (GetCuota(calculoNominaBase, concepto, tramosAux) ?? 0) - cuotaBonificadaBajaERE;                                    
                                }
                                else
                                {
                                    cuotasTmpBajaERE += importeMaximoBonificacionBajaERE;
                                }
                            }
                            #endregion

                        }
                    }

                    // SEA reductions already applied to alta and to IT are taken off their maxima;
                    // ERE has no such deduction.
                    if (diasAltaBonificados > 0 && calculoNominaBase.ImporteReduccionSEA > 0)
                        importeMaximoBonificacionAlta -= calculoNominaBase.ImporteReduccionSEA;

                    if (diasBajaITBonificados > 0 && calculoNominaBase.ImporteReduccionSEAIT > 0)
                        importeMaximoBonificacionBajaIT -= calculoNominaBase.ImporteReduccionSEAIT;
                }

                // Each maximum is floored at zero after the subtractions, so one negative
                // situation cannot reduce the others.
                if (importeMaximoBonificacionAlta < 0)
                    importeMaximoBonificacionAlta = 0;
                if (importeMaximoBonificacionBajaIT < 0)
                    importeMaximoBonificacionBajaIT = 0;
                if (importeMaximoBonificacionBajaERE < 0)
                    importeMaximoBonificacionBajaERE = 0;
                
                bonificacionTotal = importeMaximoBonificacionAlta + importeMaximoBonificacionBajaIT + importeMaximoBonificacionBajaERE;

                // Never more than the daily bonified amount times the bonified days. For example,
                // 2.50 a day over 30 days caps the total at 75.
                if (bonificacionTotal > importeDiarioBonificado * (diasAltaBonificados + diasBajaITBonificados + diasBajaEREBonificados))
                    bonificacionTotal = importeDiarioBonificado * (diasAltaBonificados + diasBajaITBonificados + diasBajaEREBonificados);

                if (sueldo is Nomina)
                {
                    decimal importeBonificacionesMes = 0;
                    decimal importeOtrasCotizacionesMes = 0;

                    if (calculoNominaBase.NominasDelMes != null)
                    {
                        // Only payslips of the month that end before this sub-period starts are
                        // counted, so the current one is never included.
                        IList<Nomina> otrasNominasDelMes = calculoNominaBase.NominasDelMes.Where(x => x.FechaFin < calculoNominaBase.FechaInicio).ToList(); //LA FECHA INICIO ES EL PRIMER DIA DEL SUBPERIODO, AL FILTRAR POR FECHA FIN TIENE QUE SER INFERIOR

                        if (otrasNominasDelMes != null)
                        {
                            foreach (Nomina n in otrasNominasDelMes)
                            {
                                if (n.Bonificaciones != null && n.Bonificaciones.Any(x => x.Codigo == bonificacion.Codigo))
                                {
                                    importeBonificacionesMes += n.Bonificaciones.Where(x => x.Codigo == bonificacion.Codigo).Sum(x => x.Importe);

                                    foreach (ConceptosNominaEnum codigoConcepto in conceptosNomina)
                                    {
                                        string codigoConcepto2 = ((int)codigoConcepto).ToString();

                                        foreach (Concepto c in n.Conceptos.Where(x => x.Codigo == codigoConcepto2).ToList())
                                        {
                                            importeOtrasCotizacionesMes += (GetCuota(calculoNominaBase, c) ?? 0);
                                        }
                                    }
                                }
                            }

                            // Together with the earlier payslips, the bonus cannot exceed the
                            // combined quota. For example, earlier quotas of 200 plus cuotasAlta
                            // of 100 with 250 already bonified leave at most 50.
                            if (importeOtrasCotizacionesMes > 0 && importeBonificacionesMes > 0)
                            {
                                decimal cotizacionNominaProrrata = importeOtrasCotizacionesMes + cuotasAlta;
                                if (cotizacionNominaProrrata - importeBonificacionesMes < bonificacionTotal)
                                    bonificacionTotal = cotizacionNominaProrrata - importeBonificacionesMes;
                            }
                        }
                    }
                }
                else if (sueldo is Atraso)
                {
                    // For arrears, the month's payslip of the same worker record supplies the
                    // bonus already applied. This assumes NominasDelMes is not null.
                    Nomina nominaDeAtraso = calculoNominaBase.NominasDelMes.Where(x => x.Ficha.Id == sueldo.Ficha.Id).ToList().FirstOrDefault();
                    if (nominaDeAtraso != null && nominaDeAtraso.Bonificaciones != null)
                    {
                        BonificacionNomina bonificacionesMes = nominaDeAtraso.Bonificaciones.Where(x => x.Codigo == bonificacion.Codigo).FirstOrDefault();
                        if (bonificacionesMes != null)
                        {
                            // Whatever was already applied for the same days is taken off the
                            // daily cap, floored at zero. For example, 3 a day over 30 days is 90;
                            // with 70 already applied, at most 20 remains.
                            decimal totalBonificacionPorDiasTrabajados = importeDiarioBonificado * (diasAltaBonificados + diasBajaEREBonificados + diasBajaITBonificados);
                            if (bonificacionesMes.Importe + bonificacionTotal > totalBonificacionPorDiasTrabajados)
                                bonificacionTotal = totalBonificacionPorDiasTrabajados - bonificacionesMes.Importe;
                            bonificacionTotal = bonificacionTotal < 0 ? 0 : bonificacionTotal;
                        }
                    }
                }
                else if (sueldo is ReciboFiniquito)
                {
                    // Only a monthly calculation whose start falls in hasta's month caps the
                    // settlement against the bonus already in the calculation's payslip. The cap
                    // is Importe, floored at zero.
                    if (hasta.Month == calculoNominaBase.FechaInicio.Month && calculoNominaBase.TipoCalculoNomina == TipoCalculoNominaEnum.Mensual)
                    {
                        decimal importeBonificacioneMesInicialNomina = calculoNominaBase.Nomina.Bonificaciones.Where(x => x.Codigo == bonificacion.Codigo).Sum(x => x.Importe);
                        if (bonificacionTotal + importeBonificacioneMesInicialNomina > Importe)
                            bonificacionTotal = Importe - importeBonificacioneMesInicialNomina;
                        bonificacionTotal = bonificacionTotal < 0 ? 0 : bonificacionTotal;
                    }
                }

                // Importe caps the total only when it is positive and desde and hasta share a
                // month number.
                if (bonificacionTotal > Importe && Importe > 0 && desde.Month == hasta.Month)
                    bonificacionTotal = Importe;

                // Last cap: the bonus cannot exceed the deductions gathered for alta, IT and ERE
                // together.
                if (bonificacionTotal > deduccionesFinales + cuotasTmpBajaIT + cuotasTmpBajaERE)
                    bonificacionTotal = deduccionesFinales + cuotasTmpBajaIT + cuotasTmpBajaERE;                
            }
            
            return bonificacionTotal;            
        }
        /// <summary>
        /// Returns a multiplier for the prorated quotas, or null, which leaves them unscaled. It
        /// applies only when the month has more than one worker record, some record has positive
        /// percentages of both kinds, and so does the current contract. The value is (100 −
        /// working-time percentage) ÷ salary-reduction percentage. For example, working time 70 and
        /// reduction 50 give 30 ÷ 50 = 0.6.
        /// </summary>
        public decimal? GetCoeficienteBonificacionCuotas (CalculoNominaBase calculoNominaBase)
        {
            decimal? coeficienteBonificacionCuota = null;            
            decimal? porcentajeJornada = calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS;
            decimal? porcentajeReduccionSalarios = calculoNominaBase.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios;

            if (calculoNominaBase.FichasDelMes.Count > 1)
            {
                if (calculoNominaBase.FichasDelMes.Any(x => x.DatosContrato.PorcentajeJornadaTrabajoTGSS > 0 && x.DatosConceptosSalariales.PorcentajeReduccionSalarios > 0) && porcentajeJornada > 0 && porcentajeReduccionSalarios > 0)
                {
                    decimal restoJornada = 100 - porcentajeJornada.Value;
                    coeficienteBonificacionCuota = (restoJornada / porcentajeReduccionSalarios);
                }

            }            
            return coeficienteBonificacionCuota;            
        }
        /// <summary>
        /// Prorates the concept's quota to the bonified days, applies the optional coefficient and
        /// takes off the quota already bonified; the result may be negative. For example, a quota
        /// of 300 over 30 contributed days with 10 bonified gives 100; a coefficient of 0.6 gives
        /// 60; less 20 already bonified gives 40.
        /// </summary>
        private decimal GetImporteMaximoBonificacion(CalculoNominaBase calculoNominaBase, decimal diasBonificados, decimal diasCotizados, Concepto concepto, decimal cuotaBonificada, decimal? coeficienteBonificacionCuota)
        {
            decimal importeMaximoBonificacion = 0;
            
            importeMaximoBonificacion = (GetCuota(calculoNominaBase, concepto) ?? 0) / diasCotizados * diasBonificados;
            if (coeficienteBonificacionCuota != null)
                importeMaximoBonificacion *= coeficienteBonificacionCuota.Value;
            importeMaximoBonificacion -= cuotaBonificada;
            
            return importeMaximoBonificacion;
        }
        /// <summary>
        /// Same as the overload above, but the quota is taken from the given tramo's BCC.
        /// </summary>
        private decimal GetImporteMaximoBonificacion(CalculoNominaBase calculoNominaBase, decimal diasBonificados, decimal diasCotizados, Concepto concepto, decimal cuotaBonificada, decimal? coeficienteBonificacionCuota, Tramo tramo)
        {
            decimal importeMaximoBonificacion = 0;
            
            importeMaximoBonificacion = (GetCuota(calculoNominaBase, concepto, tramo) ?? 0) / diasCotizados * diasBonificados;
            if (coeficienteBonificacionCuota != null)
                importeMaximoBonificacion *= coeficienteBonificacionCuota.Value;
            importeMaximoBonificacion -= cuotaBonificada;
            
            return importeMaximoBonificacion;
        }
        /// <summary>
        /// Reads a concept's contribution quota. Employee concepts give their Deduccion and company
        /// concepts their Aportacion, and any other concept type gives null. For the BCC codes of a
        /// worker not in training, the quota is recomputed as amount × percentage ÷ 100 and
        /// rounded. For example, 1000 at 5 gives 50.
        /// </summary>
        internal decimal? GetCuota(CalculoNominaBase calculoNominaBase, Concepto conceptoSalarial)
        {
            decimal? valor = null;

            if (conceptoSalarial is ConceptoSalarialNomina)
            {
                if (conceptoSalarial.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString() || conceptoSalarial.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString())
                {
                    if (calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
                        valor = ((ConceptoSalarialNomina)conceptoSalarial).Deduccion;
                    else
                        valor = (((ConceptoSalarialNomina)conceptoSalarial).Importe * (((ConceptoSalarialNomina)conceptoSalarial).Cantidad / 100)).Redondear();
                }
                else
                    valor = ((ConceptoSalarialNomina)conceptoSalarial).Deduccion;
            }

            if (conceptoSalarial is ConceptoAportacionEmpresa)
            {
                if (conceptoSalarial.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString() || conceptoSalarial.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString())
                {
                    if (calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
                        valor = ((ConceptoAportacionEmpresa)conceptoSalarial).Aportacion;
                    else
                        valor = (((ConceptoAportacionEmpresa)conceptoSalarial).Base * (((ConceptoAportacionEmpresa)conceptoSalarial).Porcentaje / 100)).Redondear();
                }
                else
                    valor = ((ConceptoAportacionEmpresa)conceptoSalarial).Aportacion;
            }
            return valor; 
        }
        /// <summary>
        /// Quota taken from the summed BCC of the given tramos times the concept's percentage,
        /// rounded, for every concept code. Workers in training keep the stored Deduccion or
        /// Aportacion.
        /// </summary>
        internal decimal? GetCuota(CalculoNominaBase calculoNominaBase, Concepto conceptoSalarial, IList<Tramo> tramos)
        {
            decimal? valor = null;

            if (conceptoSalarial is ConceptoSalarialNomina)
            {
                if (calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
                    valor = ((ConceptoSalarialNomina)conceptoSalarial).Deduccion;
                else
                    valor = (tramos.Sum(x => x.BCC.Safe()) * (((ConceptoSalarialNomina)conceptoSalarial).Cantidad / 100)).Redondear();
            }

            if (conceptoSalarial is ConceptoAportacionEmpresa)
            {
                if (calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
                    valor = ((ConceptoAportacionEmpresa)conceptoSalarial).Aportacion;
                else
                    valor = (tramos.Sum(x => x.BCC.Safe()) * (((ConceptoAportacionEmpresa)conceptoSalarial).Porcentaje / 100)).Redondear();
            }
            return valor;
        }
        /// <summary>
        /// Single-tramo form of the overload above; it uses that tramo's BCC times the concept's
        /// percentage.
        /// </summary>
        internal decimal? GetCuota(CalculoNominaBase calculoNominaBase, Concepto conceptoSalarial, Tramo tramo)
        {
            decimal? valor = null;

            if (conceptoSalarial is ConceptoSalarialNomina)
            {
                if (calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
                    valor = ((ConceptoSalarialNomina)conceptoSalarial).Deduccion;
                else
                    valor = (tramo.BCC.Safe() * (((ConceptoSalarialNomina)conceptoSalarial).Cantidad / 100)).Redondear();
            }

            if (conceptoSalarial is ConceptoAportacionEmpresa)
            {
                if (calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
                    valor = ((ConceptoAportacionEmpresa)conceptoSalarial).Aportacion;
                else
                    valor = (tramo.BCC.Safe() * (((ConceptoAportacionEmpresa)conceptoSalarial).Porcentaje / 100)).Redondear();
            }
            return valor;
        }
        #endregion

        /// <summary>
        /// Checks every rule of BonificacionTrabajadorValidation against this instance.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new BonificacionTrabajadorValidation().Validate(this);
        }

        /// <summary>
        /// Checks only the rules of the named rule set, through DefaultValidators.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new BonificacionTrabajadorValidation(), this, ruleSet);
        }
    }
}
