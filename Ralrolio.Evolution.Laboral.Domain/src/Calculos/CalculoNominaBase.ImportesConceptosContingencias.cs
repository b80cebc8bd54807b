/*
 * Computes contribution-base amounts for a payroll calculation: minimum-base amounts for common
 * (CC) and professional (CP) contingencies over several day counts, the common-contingency base
 * built from salary concepts, and pension-plan bases. The minimum-base properties compute their
 * value on first read and keep it in nullable fields. CalcularImporteConceptosContingenciasComunes
 * adds non-exempt amounts and variation concepts to the concept total and subtracts discounts and
 * a pension-plan share. That share comes from GetBCCITPPE, which derives a daily base from earlier
 * payrolls for each IT period of the month and stores the total in BCCITPPE as a side effect.
 * EsPosibleCalcularLasBases checks the inputs, and AnyadirVariacion keeps the variation list
 * ordered.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Minimum CC base for unpaid-leave days: the group's daily minimum times those days, e.g.
        /// MinimoDia 40 and 3 days gives 120. It is zero whenever AplicaBasesCotizacion is false.
        /// The first computed value is stored in the nullable field. When LimiteGrupoTarifa or its
        /// MinimoDia is missing, zero is returned without being stored, so a later read tries
        /// again.
        /// </summary>
        public virtual decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC
        {
            get
            {
                if (AplicaBasesCotizacion())
                { 
                    if (importeCotizadoBaseMinimaPermisoNoRetribuidoCC != null)
                    {
                        return importeCotizadoBaseMinimaPermisoNoRetribuidoCC.Value;
                    }
                    else
                    {
                        // No daily minimum to apply, so the amount is zero and the field stays
                        // null.
                        if (LimiteGrupoTarifa == null || !LimiteGrupoTarifa.MinimoDia.HasValue)
                        {
                            return decimal.Zero;
                        }
                        importeCotizadoBaseMinimaPermisoNoRetribuidoCC = LimiteGrupoTarifa.MinimoDia.Value * this.DiasCotizadosBaseMinimaPermisoNoRetribuido;
                        return importeCotizadoBaseMinimaPermisoNoRetribuidoCC.Value;
                    }
                }
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Same rule as the unpaid-leave CC amount, but over DiasCotizadosBaseMinimaAbsentismo; it
        /// is stored on the first successful computation.
        /// </summary>
        public virtual decimal ImporteCotizadoBaseMinimaAbsentismoCC
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (importeCotizadoBaseMinimaAbsentismoCC != null)
                    {
                        return importeCotizadoBaseMinimaAbsentismoCC.Value;
                    }
                    else
                    {
                        if (LimiteGrupoTarifa == null || !LimiteGrupoTarifa.MinimoDia.HasValue)
                        {
                            return decimal.Zero;
                        }
                        importeCotizadoBaseMinimaAbsentismoCC = LimiteGrupoTarifa.MinimoDia.Value * this.DiasCotizadosBaseMinimaAbsentismo;
                        return importeCotizadoBaseMinimaAbsentismoCC.Value;
                    }
                }
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Minimum CP base over DiasCotizadosBaseMinima. It delegates to ObtenerMinimoCotizacionCP
        /// and stores whatever that returns. Unlike the CC properties it does no LimiteGrupoTarifa
        /// check here.
        /// </summary>
        public virtual decimal ImporteCotizadoBaseMinimaCP
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (importeCotizadoBaseMinimaCP != null)
                    {
                        return importeCotizadoBaseMinimaCP.Value;
                    }
                    else
                    {
                        importeCotizadoBaseMinimaCP = ObtenerMinimoCotizacionCP(this.DiasCotizadosBaseMinima);
                        return importeCotizadoBaseMinimaCP.Value;
                    }
                }
                return decimal.Zero;
            }
        }

        /// <summary>
        /// CP counterpart of the unpaid-leave minimum, computed through ObtenerMinimoCotizacionCP
        /// and stored once computed.
        /// </summary>
        public virtual decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (importeCotizadoBaseMinimaPermisoNoRetribuidoCP != null)
                    {
                        return importeCotizadoBaseMinimaPermisoNoRetribuidoCP.Value;
                    }
                    else
                    {
                        importeCotizadoBaseMinimaPermisoNoRetribuidoCP = ObtenerMinimoCotizacionCP(this.DiasCotizadosBaseMinimaPermisoNoRetribuido);
                        return importeCotizadoBaseMinimaPermisoNoRetribuidoCP.Value;
                    }
                }
                return decimal.Zero;
            }
        }

        /// <summary>
        /// CP counterpart of the absenteeism minimum, computed through ObtenerMinimoCotizacionCP
        /// and stored once computed.
        /// </summary>
        public virtual decimal ImporteCotizadoBaseMinimaAbsentismoCP
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (importeCotizadoBaseMinimaAbsentismoCP != null)
                    {
                        return importeCotizadoBaseMinimaAbsentismoCP.Value;
                    }
                    else
                    {
                        importeCotizadoBaseMinimaAbsentismoCP = ObtenerMinimoCotizacionCP(this.DiasCotizadosBaseMinimaAbsentismo);
                        return importeCotizadoBaseMinimaAbsentismoCP.Value;
                    }
                }
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Common-contingency base: non-discount CC concepts, plus a positive non-exempt amount,
        /// minus positive discounts, minus the pension-plan IT share, plus CC variation concepts.
        /// Example: concepts 1500, non-exempt 0, discounts 100, no plan share, variations 50 gives
        /// 1450.
        /// </summary>
        public decimal CalcularImporteConceptosContingenciasComunes()
        {
            decimal bcc = CalcularImporteConceptosSalariales(ConceptosSalariales.Where(x => x.ContigenciasComunesTrabajadorOrCentro && !x.EsDescuentoTrabajadorOrCentro));
            // Virtual; the base implementation also resets the non-exempt fields and returns zero.
            decimal noExento = CalcularImporteNoExentoCotizacion();
            // A zero or negative non-exempt amount is ignored rather than lowering the base.
            if (noExento > decimal.Zero)
            {
                bcc += noExento;
            }
            // Discount concepts are summed as a positive figure and subtracted; a zero or negative
            // sum is ignored.
            decimal descuentos = CalcularImporteConceptosSalariales(ConceptosSalariales.Where(x => x.ContigenciasComunesTrabajadorOrCentro && x.EsDescuentoTrabajadorOrCentro));
            if (descuentos > decimal.Zero)
            {
                bcc -= descuentos;
            }
            // When there are no variations, no variation amount is added.
            decimal importe = decimal.Zero;
            if (ConceptosVariaciones != null)
            {
                // Only variations whose ContigenciasComunes flag is set and true count; a null
                // flag excludes the concept.
                IEnumerable<ConceptoSalarial> conceptosVariaciones = ConceptosVariaciones.Where(x => x.ContigenciasComunes.HasValue && x.ContigenciasComunes.Value);
                importe = CalcularImporteConceptosAdicionales(conceptosVariaciones);
            }
            //ACCIONES SOBRE EL BCC POR EL PLAN DE PENSIONES
            if (HasPlanesPension && DiasCotizadosAlta > decimal.Zero)
            {
                // Qualifying concepts are non-discount CC concepts marked PlanPensiones whose
                // master code appears as an employer contribution in a plan that has
                // CalcularReduccionPPESS set.
                IEnumerable<ConceptoSalarialTrabajador> conceptosRetribucionEspecie = ConceptosSalariales.Where(x =>
                                                            x.ContigenciasComunesTrabajadorOrCentro
                                                            && !x.EsDescuentoTrabajadorOrCentro
                                                            && x.ConceptoSalarialMaestro.PlanPensiones
                                                            && PlanesPension.Any(y => y.PlanPensionEmpresa.CalcularReduccionPPESS && y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == x.ConceptoSalarialMaestro.Codigo))
                                                            );
                decimal totalConceptosPlanPension = decimal.Zero;
                // Each qualifying concept subtracts its GetBCCITPPE amount, not its own amount.
                // Every call also overwrites BCCITPPE.
                foreach (ConceptoSalarialTrabajador concepto in conceptosRetribucionEspecie)
                {
                    var impInformado = GetBCCITPPE(concepto);
                    totalConceptosPlanPension += impInformado;
                }
                bcc -= totalConceptosPlanPension;
            }

            return bcc + importe;
        }

        /// <summary>
        /// Common-contingency base restricted to qualifying pension-plan concepts: their total
        /// minus each one's GetBCCITPPE amount, plus matching variation concepts. It returns zero
        /// when there are no plans or no DiasCotizadosAlta.
        /// </summary>
        public decimal CalcularImporteConceptosContingenciasComunesPPE()
        {
            decimal importe = decimal.Zero;
            if (HasPlanesPension && DiasCotizadosAlta > decimal.Zero)
            {
                // conceptosPPE is a deferred query, so its filter is evaluated again by each of
                // the two enumerations below.
                IEnumerable<ConceptoSalarialTrabajador> conceptosPPE = ConceptosSalariales.Where(x =>
                                                            x.ContigenciasComunesTrabajadorOrCentro
                                                            && !x.EsDescuentoTrabajadorOrCentro
                                                            && x.ConceptoSalarialMaestro.PlanPensiones
                                                            && PlanesPension.Any(y => y.PlanPensionEmpresa.CalcularReduccionPPESS && y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == x.ConceptoSalarialMaestro.Codigo))
                                                            );
                decimal bcc = CalcularImporteConceptosSalariales(conceptosPPE);
                foreach (ConceptoSalarialTrabajador concepto in conceptosPPE)
                {
                    var impInformado = GetBCCITPPE(concepto);
                    bcc -= impInformado;
                }
                // Without variations the result is the concept base alone.
                if (ConceptosVariaciones == null)
                {
                    importe = bcc;
                    return importe;
                }
                // Variations are matched by their own Codigo and must have both the CC and
                // PlanPensiones flags set.
                IEnumerable<ConceptoSalarial> conceptosVariaciones = ConceptosVariaciones.Where(x => x.ContigenciasComunes.HasValue && x.ContigenciasComunes.Value && x.PlanPensiones && PlanesPension.Any(y => y.PlanPensionEmpresa.CalcularReduccionPPESS && y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == x.Codigo)));
                importe = bcc + CalcularImporteConceptosAdicionales(conceptosVariaciones);
            }
            return importe;
        }

        /// <summary>
        /// Same computation as the CC pension-plan base, but concepts and variations are selected
        /// by their professional-contingency flags.
        /// </summary>
        public decimal CalcularImporteConceptosProfesionalesComunesPPE()
        {
            decimal importe = decimal.Zero;
            if (HasPlanesPension && DiasCotizadosAlta > decimal.Zero)
            {
                IEnumerable<ConceptoSalarialTrabajador> conceptosPPE = ConceptosSalariales.Where(x =>
                                                            x.ContingenciasProfesionalesTrabajadorOrCentro
                                                            && !x.EsDescuentoTrabajadorOrCentro
                                                            && x.ConceptoSalarialMaestro.PlanPensiones
                                                            && PlanesPension.Any(y => y.PlanPensionEmpresa.CalcularReduccionPPESS && y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == x.ConceptoSalarialMaestro.Codigo))
                                                            );
                decimal bcc = CalcularImporteConceptosSalariales(conceptosPPE);
                foreach (ConceptoSalarialTrabajador concepto in conceptosPPE)
                {
                    var impInformado = GetBCCITPPE(concepto);
                    bcc -= impInformado;
                }
                if (ConceptosVariaciones == null)
                {
                    importe = bcc;
                    return importe;
                }
                IEnumerable<ConceptoSalarial> conceptosVariaciones = ConceptosVariaciones.Where(x => x.ContingenciasProfesionales.HasValue && x.ContingenciasProfesionales.Value && x.PlanPensiones && PlanesPension.Any(y => y.PlanPensionEmpresa.CalcularReduccionPPESS && y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == x.Codigo)));
                importe = bcc + CalcularImporteConceptosAdicionales(conceptosVariaciones);
            }
            return importe;
        }

        /// <summary>
        /// Pension-plan amount for one concept over the month's IT periods. It is non-zero only
        /// when some plan's EntidadGestora is T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE and some
        /// cotized days fall outside alta. Each period adds daily base × cotized leave days ×
        /// concept.Importe / 100. Example: 300 over 30 earlier days gives 10 a day; 5 leave days
        /// give 50; with Importe 4 the result is 2.
        /// </summary>
        public decimal GetBCCITPPE(ConceptoSalarialTrabajador concepto)
        {
            decimal result = decimal.Zero;
            // Cotized days not in alta, e.g. 30 cotized and 25 alta gives 5. Only a positive count
            // enables the calculation.
            decimal numDiasNoAltaIT = DiasCotizados - DiasCotizadosAlta;
            if (HasPlanesPension)
            {
                if (PlanesPension.Any(x => x.PlanPensionEmpresa.PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE) && numDiasNoAltaIT > decimal.Zero)
                {
                    // The look-back month count depends only on Ficha, so it is computed once for
                    // all periods.
                    int numMesesAnteriores = GetNumMesesNominasAnterioresAlInicioDeLaBaja(Ficha);
                    decimal result2 = decimal.Zero;
                    foreach (VariacionPeriodoIT item in VariacionesITDelMes)
                    {
                        decimal numdiasBajaCotizados = item.NumDiasBajaCotizados(this);
                        IEnumerable<Nomina> objNominasAnteriores = ObtenerNominasAnterioresAlInicioDeLaBaja(item, numMesesAnteriores);
                        // The earlier payrolls' employer pension-plan concept amounts are the
                        // first source for the daily base.
                        decimal conceptosPlanPension = objNominasAnteriores.SelectMany(x => x.GetConceptosPlanPensionEmpresa()).ToList().Sum(x => x.Importe);
                        decimal diasCotizadosNominasAnteriores = objNominasAnteriores.Sum(x => x.DiasCotizados);
                        // Fallback order: employer plan concepts, then the earlier payrolls' BCC,
                        // then the simulated payroll's normalized BCC and its cotized days.
                        if (conceptosPlanPension == decimal.Zero)
                        {
                            conceptosPlanPension = objNominasAnteriores.Sum(x => x.BCC);
                            if (conceptosPlanPension == decimal.Zero)
                            {
                                // The simulated payroll is built at most once per calculation. If
                                // it is still null afterwards the amounts stay zero, so the daily
                                // base is zero.
                                if (NominaSimuladaConVariaciones == null)
                                {
                                    CalcularNominaSimuladaConVariaciones(this);
                                }
                                if (NominaSimuladaConVariaciones != null)
                                {
                                    conceptosPlanPension = NominaSimuladaConVariaciones.BCCNormalizada;
                                    diasCotizadosNominasAnteriores = NominaSimuladaConVariaciones.DiasCotizados;
                                }
                            }
                        }

                        // Guards against division by zero. The rounded daily base is total amount
                        // / earlier cotized days.
                        decimal num = diasCotizadosNominasAnteriores == decimal.Zero ? decimal.Zero : DecimalExtensions.Redondear(conceptosPlanPension / diasCotizadosNominasAnteriores);
                        // A daily base set on the IT period replaces the derived one.
                        if (item.BaseRegDiariaPPE.HasValue)
                        { 
                            num = item.BaseRegDiariaPPE.Value;
                        }
                        // result2 collects the full leave base without the concept percentage;
                        // result applies the percentage.
                        result2 += num * numdiasBajaCotizados;
                        result += (num * numdiasBajaCotizados) * concepto.Importe / 100;
                    }
                    // Set only when the management-entity and day conditions hold; otherwise
                    // BCCITPPE keeps its previous value.
                    BCCITPPE = result2;
                }
            }
            return result;
        }

        /// <summary>
        /// Base implementation resets every exempt-amount field and reports zero; derived
        /// calculations can override it.
        /// </summary>
        public virtual decimal CalcularImporteExentoCotizacion()
        {
            ImporteExentoPernoctacionEspanya = decimal.Zero;
            ImporteExentoNoPernoctacionEspanya = decimal.Zero;
            ImporteExentoPernoctacionExtranjero = decimal.Zero;
            ImporteExentoNoPernoctacionExtranjero = decimal.Zero;
            ImporteExentoKilometraje = decimal.Zero;
            return decimal.Zero;
        }

        /// <summary>
        /// Base implementation resets every non-exempt field and reports zero.
        /// CalcularImporteConceptosContingenciasComunes adds its result only when positive.
        /// </summary>
        public virtual decimal CalcularImporteNoExentoCotizacion()
        {
            ImporteNoExentoPernoctacionEspanya = decimal.Zero;
            ImporteNoExentoNoPernoctacionEspanya = decimal.Zero;
            ImporteNoExentoPernoctacionExtranjero = decimal.Zero;
            ImporteNoExentoNoPernoctacionExtranjero = decimal.Zero;
            ImporteNoExentoKilometraje = decimal.Zero;
            return decimal.Zero;
        }

        /// <summary>
        /// Validates inputs before bases are computed. It throws when there is nothing to calculate
        /// or a needed limit table is missing, and returns false only for negative DiasDevengados.
        /// Unpaid trainees skip the concept checks.
        /// </summary>
        private bool EsPosibleCalcularLasBases()
        {
            if (ConceptosSalariales == null && !Ficha.AplicaTrabajadorPracticasNoRemuneradas())
            {
                throw new NoSePuedeCalcularBaseCotizacionesException(ResourceProviderFactory.TranslateLabel("CalculoSinConceptosSalariales"));
            }
            // An empty concept list is accepted only when bases are already informed.
            if (ConceptosSalariales != null && ConceptosSalariales.Count == 0 && !HasBasesInformadas && !Ficha.AplicaTrabajadorPracticasNoRemuneradas())
            {
                throw new NoSePuedeCalcularBaseCotizacionesException(ResourceProviderFactory.TranslateLabel("CalculoSinConceptosSalariales"));
            }
            // Concepts exist but none has a positive informed amount, and no bases are informed.
            if (ConceptosSalariales != null && !ConceptosSalariales.Any(x => x.ImporteInformado > decimal.Zero) && !HasBasesInformadas && !Ficha.AplicaTrabajadorPracticasNoRemuneradas())
            {
                throw new NoSePuedeCalcularBaseCotizacionesException(ResourceProviderFactory.TranslateLabel("CalculoSinConceptosImporteMayorCero"));
            }
            // A missing LimiteGrupoTarifa is tolerated for the household-employee regime and when
            // contribution bases do not apply.
            if (LimiteGrupoTarifa == null && !this.EsCalculoRegimenEmpleadosHogar && this.AplicaBasesCotizacion())
            {

                // The cast runs only when EsCalculoRegimenMar is true, thanks to short-circuit
                // evaluation; a Mar regime limit can stand in for the general one.
                if (!(this.EsCalculoRegimenMar && ((CalculoNominaRegimenMar)this).LimiteGrupoRegimenMarTarifa != null))
                {
                    throw new NoSePuedeCalcularBaseCotizacionesException(ResourceProviderFactory.TranslateLabel("CalculoSinLimitesNormalizarBasesCotizacion"));
                }
            }
            if (DiasDevengados < decimal.Zero)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds a variation unless the payroll is already generated, the variation is null, or the
        /// list already contains it, and reports whether it was added.
        /// </summary>
        public bool AnyadirVariacion(VariacionBase variacion)
        {
            if (NominaGenerada)
            {
                return false;
            }
            if (variacion == null)
            {
                return false;
            }
            if (Variaciones == null)
            {
                // The list is created on first use so the first variation can be added.
                Variaciones = new List<VariacionBase>();
            }
            if (!Variaciones.Contains(variacion))
            {
                Variaciones.Add(variacion);
                // After each insert the list is re-sorted with CustomSortVariacionBase and
                // replaced by a new list, so its order never depends on insertion order.
                Variaciones = variaciones.OrderBy(x => x, new CustomSortVariacionBase(this)).ToList();
                return true;
            }
            return false;
        }
    }
}
