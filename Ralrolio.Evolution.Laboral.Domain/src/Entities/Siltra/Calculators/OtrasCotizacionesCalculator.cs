/*
 * Computes the base and the amount of one breakdown line for a settlement period, using the
 * payrolls, arrears, settlement receipts and liquidations held by the base calculator.
 * CalcularBase starts from the bases of two other calculators and subtracts several adjustments.
 * When liquidations are present, it instead uses the BCP of the liquidation segments that overlap
 * the period. CalcularImporte adds one per-document quota from GetCuota for each payroll and each
 * arrear. It adds a parallel figure built from each settlement payroll's receipt, and a BCP-driven
 * figure for every payroll of each liquidated worker within FechaInicio–FechaFin. All parts share
 * the inherited RepositoryFactory, the document collections, the period dates and TipoDCL, which
 * changes how GetCuota treats full exemptions.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Reuses the inherited constructor and state unchanged; only the two calculation overrides and
    /// the quota helper are specific to this class.
    /// </summary>
    public class OtrasCotizacionesCalculator : ImporteDesglosadoCalculator
    {
        #region Constructor

        public OtrasCotizacionesCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos,
            IQueryable<Nomina> nominasDeFiniquito, IQueryable<Liquidacion> liquidaciones, TipoDCLRLCEnum? tipoDCL = null)
            : base(repositoryFactory, nominas, atrasos, finiquitos, nominasDeFiniquito, liquidaciones, tipoDCL)
        {
        }

        #endregion

        #region ImporteDesglosadoCalculator

        /// <summary>
        /// Builds the base by subtraction from other calculators' bases; the liquidation branch
        /// below overwrites it rather than adding to it.
        /// </summary>
        public override decimal CalcularBase()
        {
            decimal result = 0m;

            // Both helper calculators are built from this instance's own collections, so they
            // evaluate the same period and documents; note the second one receives no
            // liquidations.
            ImporteDesglosadoCalculator calculadorIMS = new IMSDeAccidentesDeTrabajoCalculator(this.RepositoryFactory, this.Nominas, this.Atrasos, this.Finiquitos, this.Liquidaciones, this.TipoDCL);
            ImporteDesglosadoCalculator calculadorCotEmprCuota = new CotEmprCuotaOtrasCotizacionesCalculator(this.RepositoryFactory, this.Nominas, this.Atrasos, this.Finiquitos, this.TipoDCL);

            // Kept as a query, not a list, so the Contains below is composed into the payroll
            // query instead of running against memory.
            IQueryable<int> codigoBonificacionesMayores65Anyos = RepositoryFactory.GetAll<Bonificacion>().Where(x => x.ClaveDeduccion == "17").Select(x => x.Codigo);

            decimal baseAdicionalCotizacionFP = 0;
            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                // Takes payrolls carrying at least one bonus from the list above, materialises
                // them, and sums the Base of their company contributions with code "603". For
                // example, two such payrolls with bases 1200 and 800 add 2000.
                baseAdicionalCotizacionFP += Nominas.Where(x => x.Bonificaciones.Any(y => codigoBonificacionesMayores65Anyos.Contains(y.Codigo))).ToList().SelectMany(x => x.AportacionesEmpresa).Where(c => c.Codigo.Equals("603")).Select(x => x.Base).Sum();

                // Keeps payrolls explicitly flagged as EsTrabajadorFormacion whose worker file has
                // CotizaDesempleo set to false; a null flag is excluded by the first test.
                List<Nomina> nominasFormacion = Nominas.Where(x => x.EsTrabajadorFormacion != null && x.EsTrabajadorFormacion == true && x.Ficha.DatosParametros.IndicadoresCalculo.CotizaDesempleo == false).ToList();

                // Adds the "603" contribution bases of those payrolls to the same running total. A
                // payroll that matches both filters contributes to both sums.
                baseAdicionalCotizacionFP += nominasFormacion.SelectMany(x => x.AportacionesEmpresa).Where(c => c.Codigo.Equals("603")).Select(x => x.Base).Sum();
            }

            // Example: IMS base 2000, CotEmprCuota base 500, additional base 300, direct-payment
            // BCP 100 and training/maternity/paternity BCP 50 give 2000 - 500 - 300 - 100 - 50 =
            // 1050.
            result = calculadorIMS.CalcularBase() - calculadorCotEmprCuota.CalcularBase() - baseAdicionalCotizacionFP - this.GetBCPPagoDirecto(this.Nominas, false) - this.GetBCPPagoDirectoFormacionMaternidadPaternidad(this.Nominas);

            if (Liquidaciones != null && Liquidaciones.Count() > 0 && Liquidaciones != null && Liquidaciones.Count() > 0)
            {
                // A segment counts when any of the five date tests holds, which together cover
                // every overlap with FechaInicio–FechaFin. For example, a segment from the 10th to
                // the 20th inside a month-long period passes the second test. The summed BCP
                // replaces the value computed above.
                result = Liquidaciones.SelectMany(y => y.Tramos.Where(x => (x.FechaInicio <= this.FechaInicio && x.FechaFin >= this.FechaInicio) || (x.FechaInicio >= this.FechaInicio && x.FechaFin <= this.FechaFin) || (x.FechaFin >= this.FechaInicio && x.FechaFin <= this.FechaFin) || (x.FechaInicio <= this.FechaInicio && x.FechaFin >= this.FechaFin) || (x.FechaInicio >= this.FechaInicio && x.FechaInicio <= this.FechaFin))).Select(x => x.BCP).Sum().Safe();
            }

            return result;
        }

        /// <summary>
        /// Accumulates the amount in four independent blocks: payrolls, settlement payrolls,
        /// arrears and liquidations. Each block runs only when its collection is non-null and
        /// non-empty.
        /// </summary>
        public override decimal CalcularImporte()
        {
            decimal result = 0m;

            // Because && binds tighter than ||, this selects bonuses with type "R" and key "06",
            // or type "B" and key "07".
            IQueryable<int> codigoBonificacionesReducciones = RepositoryFactory.GetAll<Bonificacion>().Where(x => x.CodigoTipo == "R" && x.ClaveDeduccion == "06" || x.CodigoTipo == "B" && x.ClaveDeduccion == "07").Select(x => x.Codigo);

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                foreach (Nomina nomina in this.Nominas)
                {
                    result += GetCuota(codigoBonificacionesReducciones, nomina);
                }
                // Rounding happens once after all payroll quotas are summed, not per payroll. The
                // arrears block rounds the whole running total again.
                result = result.Redondear();
            }
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // The guard checks Finiquitos, but the loop walks NominasDeFiniquitos, reading the
                // linked ReciboFiniquito of each payroll.
                foreach (Nomina nomina in NominasDeFiniquitos)
                {

                    decimal cotizacionPorBonificaciones = 0;

                    IList<BonificacionNomina> bonificaciones = nomina.ReciboFiniquito.Bonificaciones.ToList<BonificacionNomina>();

                    // Contribution lines are located by fixed codes "611" to "614" on the receipt;
                    // FirstOrDefault leaves null when a code is absent, and the null checks below
                    // depend on that.
                    ConceptoAportacionEmpresa cotEmpresaCP = nomina.ReciboFiniquito.AportacionesEmpresa.Where(c => c.Codigo.Equals("611")).FirstOrDefault();
                    ConceptoAportacionEmpresa cotEmpresaER = nomina.ReciboFiniquito.AportacionesEmpresa.Where(c => c.Codigo.Equals("612")).FirstOrDefault();
                    ConceptoAportacionEmpresa cotEmpresaCF = nomina.ReciboFiniquito.AportacionesEmpresa.Where(c => c.Codigo.Equals("613")).FirstOrDefault();
                    ConceptoAportacionEmpresa cotEmpresaFP = nomina.ReciboFiniquito.AportacionesEmpresa.Where(c => c.Codigo.Equals("614")).FirstOrDefault();

                    ConceptoSalarialNomina consalBaseCP = nomina.ReciboFiniquito.ConceptosSalariales.Where(c => c.Codigo.Equals("411")).FirstOrDefault();
                    ConceptoSalarialNomina consalBaseER = nomina.ReciboFiniquito.ConceptosSalariales.Where(c => c.Codigo.Equals("412")).FirstOrDefault();


                    // Calculo el porcentaje de los días L13 que no corresponden a pago directo, maternidad, ERE o riesgo durante el embarazo
                    decimal diasL13 = (nomina.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13)).Select(x => x.DiasCotizados == null ? 0 : x.DiasCotizados.Value).Sum();
                    // This count is not restricted to L13 segments; it sums the quoted days of
                    // every segment whose type is in the listed set.
                    decimal diasPagoDirecto = (nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)).Select(x => x.DiasCotizados == null ? 0 : x.DiasCotizados.Value).Sum();

                    // Example: 30 L13 days and 10 days in the listed segment types leave 20 days.
                    decimal diasNoBonificados = diasL13 - diasPagoDirecto;

                    // The whole receipt contribution is skipped when no "611" line exists, so such
                    // receipts add nothing.
                    if (cotEmpresaCP != null) // si el trabajador tiene aportación de CP
                    {
                        // Bonificaciones
                        if (bonificaciones != null)
                        {
                            foreach (BonificacionNomina bonificacion in bonificaciones)
                            {
                                // Only bonuses with lines and a code in the selected list count,
                                // and only their lines for concepts "401", "402" and "409".
                                if (bonificacion.Lineas != null && bonificacion.Lineas.Count > 0 && codigoBonificacionesReducciones.Contains(bonificacion.Codigo))
                                {
                                    cotizacionPorBonificaciones += bonificacion.Lineas.Where(x => x.Concepto.Codigo == "401" || x.Concepto.Codigo == "402" || x.Concepto.Codigo == "409").Select(x => x.Importe).Sum();
                                }
                            }
                        }

                        // Prorates the bonus total by the remaining days. For example, 90 over 30
                        // L13 days with 20 remaining gives 90 / 30 * 20 = 60. A zero day count
                        // yields 0 and avoids dividing by zero.
                        cotizacionPorBonificaciones = bonificaciones != null && diasL13 > 0 ? cotizacionPorBonificaciones / diasL13 * diasNoBonificados : 0;

                        decimal cotizacion = 0;
                        decimal diferencia = 0;
                        decimal diferenciaER = 0;
                        decimal diferenciaCF = 0;
                        decimal diferenciaFp = 0;

                        // Uses the Deduccion of the "411" and "412" salary concepts as they stand,
                        // treating a missing concept as 0.
                        diferencia = (consalBaseCP != null ? consalBaseCP.Deduccion : 0) + (consalBaseER != null ? consalBaseER.Deduccion : 0);
                        // For workers not flagged as training, the "411" Importe is multiplied by
                        // the "612" percentage and rounded; for example, 1000 at 5.5 gives 55. For
                        // flagged workers, the stored Aportacion is used directly.
                        diferenciaER = consalBaseCP == null ? 0 : (!nomina.EsTrabajadorFormacion.HasValue || !nomina.EsTrabajadorFormacion.Value) ? (consalBaseCP.Importe * (cotEmpresaER != null ? cotEmpresaER.Porcentaje / 100 : 0)).Redondear() : cotEmpresaER.Aportacion;
                        diferenciaCF = consalBaseER == null ? 0 : (!nomina.EsTrabajadorFormacion.HasValue || !nomina.EsTrabajadorFormacion.Value) ? (consalBaseER.Importe * (cotEmpresaCF != null ? cotEmpresaCF.Porcentaje / 100 : 0)).Redondear() : cotEmpresaCF.Aportacion;
                        // Uses the "411" Importe as its base, like the line above, but takes the
                        // percentage from the "614" contribution.
                        diferenciaFp = cotEmpresaFP == null ? 0 : (!nomina.EsTrabajadorFormacion.HasValue || !nomina.EsTrabajadorFormacion.Value) ? ((consalBaseCP != null ? consalBaseCP.Importe : 0) * (cotEmpresaFP != null ? cotEmpresaFP.Porcentaje / 100 : 0)).Redondear() : cotEmpresaFP.Aportacion;

                        cotizacion = diferencia + diferenciaER + diferenciaCF + diferenciaFp;

                        result += cotizacion + cotizacionPorBonificaciones;

                    }
                }
            }
            // Arrears reuse the same per-document quota as payrolls via GetCuota, with the total
            // rounded afterwards.
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (Atraso atraso in Atrasos)
                {
                    result += GetCuota(codigoBonificacionesReducciones, atraso);
                }
                result = result.Redondear();
            }
            if (Liquidaciones != null && Liquidaciones.Count() > 0)
            {
                foreach (Liquidacion liquidacion in Liquidaciones)
                {
                    // Fetches, per liquidation, the worker's payrolls dated within the period
                    // through the repository, independently of the Nominas collection.
                    IEnumerable<Nomina> nominas = RepositoryFactory.GetAllMatching(Specifications.NominaSpecification.GetNominasByDateAndTrabajador(liquidacion.Trabajador, this.FechaInicio, this.FechaFin));

                    if (nominas != null && nominas.Count() > 0)
                    {
                        foreach (Nomina nomina in nominas)
                        {
                            // BCP depends only on the liquidation and uses the same overlap test
                            // as CalcularBase, so every payroll of that worker receives the same
                            // value.
                            decimal bcp = liquidacion.Tramos.Where(x => (x.FechaInicio <= this.FechaInicio && x.FechaFin >= this.FechaInicio) || (x.FechaInicio >= this.FechaInicio && x.FechaFin <= this.FechaFin) || (x.FechaFin >= this.FechaInicio && x.FechaFin <= this.FechaFin) || (x.FechaInicio <= this.FechaInicio && x.FechaFin >= this.FechaFin) || (x.FechaInicio >= this.FechaInicio && x.FechaInicio <= this.FechaFin)).Select(x => x.BCP).Sum().Safe();

                            ConceptoAportacionEmpresa cotEmpresaER = nomina.AportacionesEmpresa.Where(c => c.Codigo.Equals("604")).FirstOrDefault();
                            ConceptoAportacionEmpresa cotEmpresaCF = nomina.AportacionesEmpresa.Where(c => c.Codigo.Equals("605")).FirstOrDefault();
                            ConceptoAportacionEmpresa cotEmpresaFPP = nomina.AportacionesEmpresa.Where(c => c.Codigo.Equals("606")).FirstOrDefault();

                            // The CP concept may be either "401" or "493"; the first match wins.
                            ConceptoSalarialNomina consalBaseCP = nomina.ConceptosSalariales.Where(c => c.Codigo.Equals("401") || c.Codigo.Equals("493")).FirstOrDefault();
                            ConceptoSalarialNomina consalBaseER = nomina.ConceptosSalariales.Where(c => c.Codigo.Equals("402")).FirstOrDefault();

                            decimal cotizacion = 0;
                            // Here the salary concepts supply a rate applied to the BCP. For
                            // example, a Cantidad of 4.7 on a BCP of 1000 gives 4.7 / 100 * 1000 =
                            // 47, rounded per concept.
                            decimal diferencia = (consalBaseCP == null ? 0 : (consalBaseCP.Cantidad / 100 * bcp).Redondear()) + (consalBaseER == null ? 0 : (consalBaseER.Cantidad / 100 * bcp).Redondear());
                            decimal diferenciaER = consalBaseCP == null ? 0 : (!nomina.EsTrabajadorFormacion.HasValue || !nomina.EsTrabajadorFormacion.Value) ? (bcp * (cotEmpresaER != null ? cotEmpresaER.Porcentaje / 100 : 0)).Redondear() : cotEmpresaER.Aportacion;
                            decimal diferenciaCF = consalBaseER == null ? 0 : (!nomina.EsTrabajadorFormacion.HasValue || !nomina.EsTrabajadorFormacion.Value) ? (bcp * (cotEmpresaCF != null ? cotEmpresaCF.Porcentaje / 100 : 0)).Redondear() : cotEmpresaCF.Aportacion;
                            // Applies the "606" percentage to the BCP only when a CP concept
                            // exists; otherwise the base is 0.
                            decimal diferenciaFpp = cotEmpresaFPP == null ? 0 : (!nomina.EsTrabajadorFormacion.HasValue || !nomina.EsTrabajadorFormacion.Value) ? ((consalBaseCP != null ? bcp : 0) * (cotEmpresaFPP != null ? cotEmpresaFPP.Porcentaje / 100 : 0)).Redondear() : cotEmpresaFPP.Aportacion;

                            cotizacion = diferencia + diferenciaER + diferenciaCF + diferenciaFpp;

                            result += cotizacion;
                        }
                    }
                }
            }
            return result;
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Returns one document's quota, or 0 when it lacks a "603" company contribution. Bonuses
        /// are prorated by non-direct-payment L00 days, and TipoDCL decides how fully exempted
        /// amounts affect the result.
        /// </summary>
        private decimal GetCuota<TSueldo>(IQueryable<int> codigoBonificacionesReducciones, TSueldo sueldo) where TSueldo : Sueldo
        {
            decimal result = 0;
            decimal bonAndRed = 0;
            decimal bonAndRed100 = 0;

            IList<BonificacionNomina> bonificaciones = sueldo.Bonificaciones.ToList<BonificacionNomina>();

            IList<ConceptoSalarialNomina> conceptosSalariales = null;
            IList<ConceptoAportacionEmpresa> aportaciones = null;

            // The branch follows the generic argument TSueldo, not the runtime type, so callers
            // must pass Nomina or Atraso as the type argument for the lists to be filled.
            if (typeof(TSueldo) == typeof(Nomina))
            {
                conceptosSalariales = (sueldo as Nomina).ConceptosSalariales;
                aportaciones = (sueldo as Nomina).AportacionesEmpresa;
            }
            else if (typeof(TSueldo) == typeof(Atraso))
            {
                conceptosSalariales = (sueldo as Atraso).ConceptosSalariales;
                aportaciones = (sueldo as Atraso).AportacionesEmpresa;
            }

            ConceptoAportacionEmpresa cotEmpresaCPBonus = aportaciones.Where(c => c.Codigo.Equals("603")).FirstOrDefault();
            ConceptoAportacionEmpresa cotEmpresaERBonus = aportaciones.Where(c => c.Codigo.Equals("604")).FirstOrDefault();
            ConceptoAportacionEmpresa cotEmpresaFogasaBonus = aportaciones.Where(c => c.Codigo.Equals("605")).FirstOrDefault();
            ConceptoAportacionEmpresa cotEmpresaFFBonus = aportaciones.Where(c => c.Codigo.Equals("606")).FirstOrDefault();

            ConceptoSalarialNomina consalBaseCPBonus = conceptosSalariales.Where(c => c.Codigo.Equals("401")).FirstOrDefault();
            ConceptoSalarialNomina consalBaseERBonus = conceptosSalariales.Where(c => c.Codigo.Equals("402")).FirstOrDefault();

            // These look up codes "401" and "402" in the contribution list, separately from the
            // salary concepts with the same codes above.
            ConceptoAportacionEmpresa aportacionBaseCP = aportaciones.Where(c => c.Codigo.Equals("401")).FirstOrDefault();
            ConceptoAportacionEmpresa aportacionBaseER = aportaciones.Where(c => c.Codigo.Equals("402")).FirstOrDefault();

            // Calculo el porcentaje de los días L00 que no corresponden a pago directo, maternidad, ERE o riesgo durante el embarazo
            decimal diasL00 = (sueldo.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00)).Select(x => x.DiasCotizados == null ? 0 : x.DiasCotizados.Value).Sum();
            // As in the settlement block, direct-payment days are counted across all segment types
            // in the list, regardless of liquidation type.
            decimal diasPagoDirecto = (sueldo.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)).Select(x => x.DiasCotizados == null ? 0 : x.DiasCotizados.Value).Sum();

            decimal diasSinPagoDirecto = diasL00 - diasPagoDirecto;

            if (cotEmpresaCPBonus != null)
            {
                decimal cotizacion = 0;
                // Bonificaciones y exoneraciones de cuotas
                if (bonificaciones != null)
                {
                    foreach (BonificacionNomina bonificacion in bonificaciones)
                    {
                        if (bonificacion.Lineas != null && bonificacion.Lineas.Count > 0 && codigoBonificacionesReducciones.Contains(bonificacion.Codigo))
                        {
                            bonAndRed += bonificacion.Lineas.Where(x => x.Concepto.Codigo == "401" || x.Concepto.Codigo == "402" || x.Concepto.Codigo == "409").Select(x => x.Importe).Sum();
                        }
                    }
                }
                // Bonuses flagged ExoneracionCuotasMenor100 are totalled separately in
                // bonAndRed100, which is used only by the TipoDCL branches below.
                IEnumerable<BonificacionNomina> bonificacionesExoneracionCuota = sueldo.Bonificaciones.Where(c => c.ExoneracionCuotasMenor100);
                if (bonificacionesExoneracionCuota != null && bonificacionesExoneracionCuota.Count() > 0)
                {
                    foreach (BonificacionNomina bonificacion in bonificacionesExoneracionCuota)
                    {
                        IEnumerable<LineaBonificacionNomina> lineasAportacion = bonificacion.Lineas.ToList().Where(x => x.Concepto.Codigo == "604" || x.Concepto.Codigo == "605" || x.Concepto.Codigo == "606");
                        if (lineasAportacion != null && lineasAportacion.Count() > 0)
                        {
                            // Lines for BajaERE days are skipped, and so are BajaIT lines when
                            // EsPagoDirecto reports direct payment in the sueldo segments for the
                            // bonus dates.
                            foreach (LineaBonificacionNomina lineaBonificacion in lineasAportacion.Where(x => x.TipoDiaBonificado != TipoDiaBonificadoEnum.BajaERE && !(x.TipoDiaBonificado == TipoDiaBonificadoEnum.BajaIT && EsPagoDirecto(sueldo.Tramos, bonificacion.Inicio, bonificacion.Fin))))
                            {
                                bonAndRed100 += lineaBonificacion.Importe;
                            }
                        }
                    }
                }
                // Same proration as in the settlement block: bonus total / L00 days * days without
                // direct payment, or 0 when there are no L00 days.
                bonAndRed = bonificaciones != null && diasL00 > 0 ? bonAndRed / diasL00 * diasSinPagoDirecto : 0;

                // True only for arrears having both a "605" contribution and a "401" concept. It
                // forces the stored Aportacion to be used below.
                bool aportacionFogasaAtraso = cotEmpresaFogasaBonus != null && sueldo is Atraso && consalBaseCPBonus != null;

                decimal bonusCP = (consalBaseCPBonus != null ? consalBaseCPBonus.Deduccion : 0) + (consalBaseERBonus != null ? consalBaseERBonus.Deduccion : 0);
                decimal bonusER = consalBaseCPBonus == null ? 0 : (!sueldo.EsTrabajadorFormacion.HasValue || !sueldo.EsTrabajadorFormacion.Value) ? (consalBaseCPBonus.Importe * (cotEmpresaERBonus != null ? cotEmpresaERBonus.Porcentaje / 100 : 0)).Redondear() : cotEmpresaERBonus.Aportacion;
                // When the arrears flag holds, the stored "605" Aportacion is taken even if the
                // "402" concept is missing. Otherwise the "402" Importe times the "605" percentage
                // is used for non-training workers.
                decimal bonusCF = consalBaseERBonus == null && !aportacionFogasaAtraso ? 0 : (!sueldo.EsTrabajadorFormacion.HasValue || !sueldo.EsTrabajadorFormacion.Value) && !aportacionFogasaAtraso ? (consalBaseERBonus.Importe * (cotEmpresaFogasaBonus != null ? cotEmpresaFogasaBonus.Porcentaje / 100 : 0)).Redondear() : cotEmpresaFogasaBonus.Aportacion;
                decimal bonusFPP = cotEmpresaFFBonus == null ? 0 : (!sueldo.EsTrabajadorFormacion.HasValue || !sueldo.EsTrabajadorFormacion.Value) ? ((consalBaseCPBonus != null ? consalBaseCPBonus.Importe : 0) * (cotEmpresaFFBonus != null ? cotEmpresaFFBonus.Porcentaje / 100 : 0)).Redondear() : cotEmpresaFFBonus.Aportacion;

                // The four bonus components are summed, together with the Aportacion of the "401"
                // and "402" contribution lines when present.
                cotizacion = bonusCP + bonusER + bonusCF + bonusFPP + (aportacionBaseCP != null ? aportacionBaseCP.Aportacion : 0) + (aportacionBaseER != null ? aportacionBaseER.Aportacion : 0);

                if (TipoDCL.HasValue)
                {
                    // With E4 the quota becomes the exempted total alone. With any other TipoDCL,
                    // or none, bonAndRed100 has no effect.
                    if (TipoDCL.Value == TipoDCLRLCEnum.E1) //  Errores y Bajas Definitivas: Se minora el valor arrastrado de las reducciones practicadas para que pueda realizarse de nuevo
                    {
                        cotizacion = cotizacion - bonAndRed100;
                    }
                    else if (TipoDCL.Value == TipoDCLRLCEnum.E4)
                    {
                        cotizacion = bonAndRed100;
                    }
                }

                // The prorated bonus amount is added on top of the quota chosen above.
                result += cotizacion + bonAndRed;
            }

            return result;
        }
        #endregion
    }
}
