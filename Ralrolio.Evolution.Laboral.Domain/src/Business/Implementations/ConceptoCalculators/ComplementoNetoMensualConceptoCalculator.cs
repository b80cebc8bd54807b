/*
 * Converts a target net amount for a salary concept into the gross that leaves that net after the
 * worker's social-security contributions and IRPF withholding. Both entry points take the net from
 * the calculator picked by the concept's calculation key, subtract the associated concepts' gross
 * and deductions, and pass the remainder to GetImporteBrutoComplementoNeto, which grosses it up
 * against minimum and maximum contribution bases. The public properties carry state between steps:
 * the entry points copy them from a cached simulated payroll and the discount helpers read them,
 * so the helpers rely on an entry point running first. A last step compares the target with a
 * simulated payroll's net and adds the gap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// The properties below are written during a calculation and several are only set when a
    /// condition holds, so an instance carries values from one call into the next unless they are
    /// overwritten.
    /// </summary>
    internal class ComplementoNetoMensualConceptoCalculator : ConceptoSalarialTrabajadorCalculator
    {
        #region Propiedades
        /// <summary>
        /// Set to true only in the artists-regime branch of DoCalcularImporte, when the normalized
        /// BCC equals the simulated daily base, and never reset in this class. While true, every
        /// non-associated discount helper returns 0 and the associated-discount total switches to a
        /// formula built on BCCTrabajador and BCPTrabajador.
        /// </summary>
        public bool EsPorCuotaFijaArtistas { get; set; }

        /// <summary>
        /// Accrued amount of the payroll line with code "54" in the simulated payroll, copied by
        /// both entry points. GetTotalDescuentosConceptosSalarialesAsociados subtracts it from the
        /// in-kind amount it adds to the discounts.
        /// </summary>
        public decimal ImporteRendimientosEspecie { get; set; }
        /// <summary>
        /// Copied from calculo.ImporteDiasVacaciones when the guarantee particularity applies or
        /// this concept is one of the period's holiday concepts. A positive value rescales the
        /// monthly net by cotized over accrued days, and it is added, together with its CC, CP and
        /// IRPF share, to the associated gross and discounts.
        /// </summary>
        public decimal ImporteDiasVacaciones { get; set; }

        /// <summary>
        /// Pension-fund exempt IRPF bases taken from the simulated payroll. When an associated
        /// concept is flagged as a company pension-fund contribution, their IRPF share is taken
        /// back out of the associated discounts.
        /// </summary>
        public decimal BaseExentaIRPF { get; set; }
        public decimal BaseExentaIRPFEspecie { get; set; }

        /// <summary>
        /// Overtime bases from the simulated payroll. They are charged at the overtime rates in the
        /// associated discounts, they reduce the CP and IRPF-CP room to the base limits, and they
        /// stand in for the overtime discount when no non-associated concept produced one.
        /// </summary>
        public decimal BaseHorasExtraNormales { get; set; }
        public decimal BaseHorasExtraEstructurales { get; set; }

        /// <summary>
        /// Sum of the amounts of selected lines in the simulated payroll's bonus entries, leaving
        /// out bonus code 116. It is subtracted from the associated-discount total, which lowers
        /// the net left for this concept and so the gross.
        /// </summary>
        public decimal DescuentosTrabajadorBonificado { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        /// ExcluidoReduccionSalarial becomes true only when the calculation key is H; any other
        /// key, or no key, leaves it false.
        /// </summary>
        internal ComplementoNetoMensualConceptoCalculator(ConceptoSalarialTrabajador concepto) : base(concepto)
        {
            ExcluidoReduccionSalarial = concepto.ClaveCalculo != null && concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.H;
        }

        /// <summary>
        /// Monthly path. The initial net comes from the key calculator with the guarantee
        /// particularity added. That net is prorated for maternity and risk days, and the extra-pay
        /// proration is resolved. Shared values are copied from the simulation and the bases are
        /// adjusted for artists. Then the associated gross and discounts are subtracted, the
        /// remainder is grossed up, the simulated-net correction is added, and the result is
        /// floored at 0.
        /// </summary>
        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            // Only CalculoNominaBase is supported. Any other ICalculoNomina, or null, makes the
            // cast yield null and throws InvalidOperationException with the translated
            // NoCalcularImporteNeto message.
            var calculoBase = calculo as CalculoNominaBase;

            if (calculoBase == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularImporteNeto"));
            }

            //Obtenemos el calculador del concepto salarial inicial
            var calculadorConceptoInicial = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(concepto).WithParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones);

            // Rates arrive as percentages and are turned into fractions, so 4.7 becomes 0.047.
            // Every gross-up below divides by 1 minus a sum of these fractions.
            var porcentajeCC = calculo.TotalPorcentajeCCTrabajador / 100m;
            var porcentajeDesempleo = calculo.TotalPorcentajeDesempleoTrabajador / 100m;
            var porcentajeFormacionProfesional = calculo.TotalPorcentajeFormacionProfesionalTrabajador / 100m;
            var porcentajeFogasa = calculo.TotalPorcentajeFogasaTrabajador / 100m;
            var porcentajeIRPF = calculo.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100m;
            // The in-kind IRPF rate starts equal to the IRPF rate, so unless one of them is zeroed
            // later, both are subtracted in a full gross-up. With IRPF at 0.10 the divisor already
            // loses 0.20 from the two IRPF terms alone.
            var porcentajeIRPFEspecie = porcentajeIRPF;
            // Monthly minimum and maximum contribution bases. The artists-regime branch below may
            // replace them with the simulation's totals or with normalized bases derived from the
            // net.
            var baseMinimaCC = calculo.MinimoMesCalculadoCC;
            var baseMinimaCP = calculo.MinimoMesCalculadoCP;
            var baseMaximaCC = calculo.MaximoMesCalculadoCC;
            var baseMaximaCP = calculo.MaximoMesCalculadoCP;

            //Obtenemos el importe neto inicial, que servirá de base para ir reduciendo el importe neto de los conceptos salariales asociados
            decimal importeComplementoNeto = calculadorConceptoInicial.CalcularImporte(calculo);

            //Vamos restando el importe de los conceptos salariales asociados, y a lo que quede, le aplicamos el algoritmo inverso para calcular el bruto
            decimal baseImponible = importeComplementoNeto;

            //24/10/2014 #5368 - Añadimos comprobación de días devengados 
            if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones) && calculoBase.CalculoPrestacionesIT != null)
            {
                // When maternity/paternity or pregnancy-risk days exist, the net is prorated so
                // that only the remaining accrued days are guaranteed.
                if (calculoBase.CalculoPrestacionesIT.CantidadDiasMaternidadPaternidad > 0 ||
                    calculoBase.CalculoPrestacionesIT.CantidadDiasRiesgoEmbarazo > 0)
                {
                    decimal diasMaternidadRiesgo = calculoBase.CalculoPrestacionesIT.CantidadDiasMaternidadPaternidad +
                                                   calculoBase.CalculoPrestacionesIT.CantidadDiasRiesgoEmbarazo;
                    // Accrued days at month end are DiasDevengados plus DiasBajaDevengados minus
                    // DiasEreDevengados. For example, with 30 accrued days, 10 maternity days and
                    // DiasMes 30, a net of 900 becomes 900 / 30 * 20 = 600. A DiasMes of 0 gives 0
                    // instead of dividing.
                    decimal diasDevengadosFinDeMes = calculo.DiasDevengados + calculo.DiasBajaDevengados - calculo.DiasEreDevengados;

                    //Esto es en caso de que cruce de mes - garantizar tarifa mes a mes
                    baseImponible = calculoBase.DiasMes == 0 ? 0 : baseImponible / calculoBase.DiasMes * (diasDevengadosFinDeMes - diasMaternidadRiesgo);
                }
            }

            //Obtenemos los importes de pagas extra
            decimal importePagasDistribuidas = 0m;
            // The extra-pay proration and distributed pays come from this calculation when it has
            // its own extra-pay calculation. Otherwise they come from the cached simulated
            // payroll, which is built without this concept.
            decimal importeProrrata = 0m;
            CalculoNominaBase nominaPorComplemento = null;
            // The simulation is built on first use and kept on calculoBase as
            // CalculoNominaPorComplementoANeto, so later calls and the other entry point reuse it
            // instead of building it again.
            if (calculoBase.CalculoPagasExtra == null)
            {
                if (calculoBase.CalculoNominaPorComplementoANeto == null)
                {
                    // The simulation receives every salary concept except the one being
                    // calculated, matched by master code, so it does not depend on this concept's
                    // own result.
                    calculoBase.CalcularNominaPorComplementoANeto(calculoBase, calculo.ConceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList());
                }

                nominaPorComplemento = calculoBase.CalculoNominaPorComplementoANeto;

                // Distributed pays are always read from the simulation. Proration stays 0 unless
                // the simulation has its own extra-pay calculation.
                importePagasDistribuidas = nominaPorComplemento.ImportePagasDistribuidas;

                if (nominaPorComplemento.CalculoPagasExtra != null)
                {
                    importeProrrata = nominaPorComplemento.CalculoPagasExtra.ImporteProrrata;
                }
            }
            else
            {
                importePagasDistribuidas = calculoBase.ImportePagasDistribuidas;
                importeProrrata = calculoBase.CalculoPagasExtra.ImporteProrrata;
            }
            // When distributed extra pays are excluded for net guarantees, their amount is folded
            // into the proration and distributed pays become 0. For example, proration 100 and
            // distributed 50 become 150 and 0, so later steps treat the whole amount only as
            // proration.
            if (calculoBase.AplicaExclusionPagasExtrasDistribuidasBrutoLiquido())
            {
                importeProrrata += importePagasDistribuidas;
                importePagasDistribuidas = 0;
            }

            //31/03/2014 - REC15336 - Si exite el concepto 54 de Rendimientos en especie en la simulacion, restarle su importe a las deducciones IRPF en Especie
            if (nominaPorComplemento == null)
            {
                // The simulation is also needed for the in-kind and shared values below, so it is
                // built or fetched here when the branch above used the calculation's own extra-pay
                // data.
                if (calculoBase.CalculoNominaPorComplementoANeto == null)
                {
                    calculoBase.CalcularNominaPorComplementoANeto(calculoBase, calculo.ConceptosSalariales.Where(x=> x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList());
                }

                nominaPorComplemento = calculoBase.CalculoNominaPorComplementoANeto;
            }
            // Payroll-line codes are compared as strings. If no line has code "54",
            // ImporteRendimientosEspecie keeps whatever value it already had.
            var conceptoRendimientosEspecie = nominaPorComplemento.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == "54");
            if (conceptoRendimientosEspecie != null)
            {
                ImporteRendimientosEspecie = conceptoRendimientosEspecie.Devengo;
            }

            //09/06/2014 - REC16991
            if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones) || AfectadoVacaciones(calculoBase))
            {
                // Outside these two conditions the holiday amount is not refreshed, so the
                // property keeps its previous value.
                ImporteDiasVacaciones = calculo.ImporteDiasVacaciones;
            }

            // Without the guarantee particularity, a positive holiday amount rescales the net by
            // cotized over accrued days. For example, 900 / 30 * 25 = 750 when 25 of 30 accrued
            // days are cotized. With no accrued days the net is left as it is.
            if (!calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
            {
                if (ImporteDiasVacaciones > 0 && calculoBase.DiasDevengados > 0)
                {
                    baseImponible = (baseImponible / calculoBase.DiasDevengados) * calculoBase.DiasCotizados;
                }
            }
            // FINAL REC16991

            //09/09/2014 - BLL12496
            var baseImponibleCorregida = baseImponible;
            // With maternity/paternity, pregnancy-risk or ERE, the net passed to the gross-up
            // starts from 0. The uncorrected baseImponible is still used as the target of the
            // final net comparison.
            if (calculoBase.AplicaMaternidadPaternidadRiesgoEmbarazoEre())
            {
               baseImponibleCorregida = 0;
            }

            //20/10/2014 - #5368
            if (nominaPorComplemento != null)
            {
                // nominaPorComplemento was set above, so these shared values are always refreshed
                // on this path before the discount helpers read them.
                BaseExentaIRPF = nominaPorComplemento.BaseExentaIRPFAportacionesFondoPensiones;
                BaseExentaIRPFEspecie = nominaPorComplemento.BaseExentaIRPFEnEspecieAportacionesFondoPensiones;
                BaseHorasExtraNormales = nominaPorComplemento.BaseHorasExtraNormales;
                BaseHorasExtraEstructurales = nominaPorComplemento.BaseHorasExtraEstructurales;

                // #5545: Total de descuentos del trabajador por bonificaciones (excluida la bonificación 116 por formación),
                // que se restan del complemento neto a calcular.
                if ((nominaPorComplemento.Bonificaciones != null) && (nominaPorComplemento.Bonificaciones.Count > 0))
                {
                    // Bonus code 116 is left out. The remaining bonuses' lines with concept codes
                    // 400, 430, 401, 402 or 409 are summed. When the simulation has no bonuses,
                    // DescuentosTrabajadorBonificado keeps its previous value.
                    var bonificacionesSinFormacion = nominaPorComplemento.Nomina.Bonificaciones.Where(x => x.Codigo != 116).ToList();

                    DescuentosTrabajadorBonificado = bonificacionesSinFormacion.SelectMany(x => x.Lineas)
                        .Where(x => x.Concepto.Codigo == "400" ||
                                    x.Concepto.Codigo == "430" ||
                                    x.Concepto.Codigo == "401" ||
                                    x.Concepto.Codigo == "402" ||
                                    x.Concepto.Codigo == "409").Sum(x => x.Importe);
                }

                //#5545 - Manejar la excepcion del tipo calculo artistas
                if (nominaPorComplemento != null && calculo is CalculoNominaRegimenArtistas)
                {
                    // Artists regime: both minimum and maximum bases are first pinned to the
                    // simulation's BCC and BCP totals, so the gross-up treats each base as fixed.
                    baseMinimaCC = nominaPorComplemento.BCCTotal;
                    baseMaximaCC = nominaPorComplemento.BCCTotal;

                    baseMinimaCP = nominaPorComplemento.BCPTotal;
                    baseMaximaCP = nominaPorComplemento.BCPTotal;

                    //perceptor por cuota fija cotizante
                    if (calculo.BCCNormalizada == nominaPorComplemento.ObtenerBaseCotizacionDiaria(nominaPorComplemento.BCC / nominaPorComplemento.DiasCotizados))
                    {
                        // The calculation's normalized BCC matches the simulated daily base, which
                        // is BCC divided by DiasCotizados and needs DiasCotizados to be non-zero.
                        // The pinned bases are kept, and the flag makes the discount helpers use
                        // the fixed-fee formulas.
                        EsPorCuotaFijaArtistas = true;
                    }
                    else
                    {
                        // Otherwise the monthly bases are restored first and then replaced by
                        // bases derived from a trial gross-up of the corrected net.
                        baseMinimaCC = calculo.MinimoMesCalculadoCC;
                        baseMaximaCC = calculo.MaximoMesCalculadoCC;

                        baseMinimaCP = calculo.MinimoMesCalculadoCP;
                        baseMaximaCP = calculo.MaximoMesCalculadoCP;

                        //ATENCIÓN!!!
                        if (!concepto.ContigenciasComunesTrabajadorOrCentro)
                        {
                            // Rates for contributions or taxes the concept itself is not subject
                            // to are zeroed before the trial gross-up, so they do not inflate it.
                            // The zeroed rates also carry on into the discount and gross-up calls
                            // below.
                            porcentajeCC = 0;
                        }
                        if (!concepto.ContingenciasProfesionalesTrabajadorOrCentro)
                        {
                            porcentajeDesempleo = 0;
                            porcentajeFormacionProfesional = 0;
                            porcentajeFogasa = 0;
                        }
                        if (!concepto.TributaIRPFTrabajadorOrCentro)
                        {
                            porcentajeIRPF = 0;
                        }
                        if (!concepto.TributaIRPFEnEspecieTrabajadorOrCentro)
                        {
                            porcentajeIRPFEspecie = 0;
                        }

                        // The trial gross-up is net / (1 - sum of rates). For example, a net of
                        // 820 with CC 0.05, desempleo 0.02, FP 0.01, Fogasa 0, IRPF 0.10 and
                        // in-kind 0 gives 820 / 0.82 = 1000.
                        var importeNetoCorregido = baseImponibleCorregida / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie);
                        // The trial gross is turned into a daily amount, for example 1000 over 20
                        // cotized days is 50. The artists calculation turns that into total BCC
                        // and BCP, which are then normalized. DiasCotizados must be non-zero here.
                        var importeNetoCorregidoDiario = importeNetoCorregido / calculoBase.DiasCotizados;
                        var bccRegimenArtistas = ((CalculoNominaRegimenArtistas)calculo).GetBCCTotal(importeNetoCorregidoDiario, false);
                        var bcpRegimenArtistas = ((CalculoNominaRegimenArtistas)calculo).GetBCPTotal(importeNetoCorregidoDiario);

                        //#17188 - Seguimos la misma técnica, pero primero actualizado la BCC y BCP
                        var bccRegimenArtistasNormalizada = ((CalculoNominaRegimenArtistas)calculo).NormalizarBCCNetos(bccRegimenArtistas);
                        var bcpRegimenArtistasNormalizada = ((CalculoNominaRegimenArtistas)calculo).NormalizarBCPNetos(bcpRegimenArtistas);

                        // The normalized bases become both minimum and maximum, which fixes the
                        // bases for the later gross-up.
                        baseMinimaCC = bccRegimenArtistasNormalizada;
                        baseMaximaCC = bccRegimenArtistasNormalizada;

                        baseMinimaCP = bcpRegimenArtistasNormalizada;
                        baseMaximaCP = bcpRegimenArtistasNormalizada;
                    }
                }
            }
            //#5545 - END

            var sumaDescuentosConceptosAsociados = GetTotalDescuentosConceptosSalarialesAsociados(calculo, porcentajeCC, porcentajeDesempleo, porcentajeFormacionProfesional, porcentajeFogasa, porcentajeIRPF,
                                                                                                  porcentajeIRPFEspecie, importeProrrata, importePagasDistribuidas, false, null, false, false, false, false, null);

            // The associated concepts' gross, minus their discounts, plus distributed pays is
            // taken off the corrected net. For example, a corrected net of 1000 with associated
            // gross 600, discounts 100 and no distributed pays leaves 1000 - 500 = 500 to gross
            // up.
            var bruto = GetBrutoConceptosSalarialesAsociados(calculo, false, null, false, false, false, false, null) - sumaDescuentosConceptosAsociados + importePagasDistribuidas;
            baseImponibleCorregida -= bruto;
            var importeBrutoComplementoNeto = GetImporteBrutoComplementoNeto(calculo, baseMinimaCC, baseMinimaCP,
                                                                             baseMaximaCC, baseMaximaCP, importeProrrata, importePagasDistribuidas, baseImponibleCorregida, porcentajeCC,
                                                                             porcentajeDesempleo, porcentajeFormacionProfesional, porcentajeFogasa, porcentajeIRPF, porcentajeIRPFEspecie, false, null, false, false, false, false, null);
            // baseImponible, not the corrected value, is the target net compared with the
            // simulated payroll's net.
            var diferenciaLiquidoRespectoComplementoNeto = GetDiferenciaLiquidoRespectoComplementoNeto(baseImponible, calculoBase, false);
            importeBrutoComplementoNeto += diferenciaLiquidoRespectoComplementoNeto;

            // On this path the clamp to 0 comes after the net-difference correction has been
            // added, unlike the extra-pay path.
            if (importeBrutoComplementoNeto < 0)
            {
                importeBrutoComplementoNeto = 0;
            }

            return importeBrutoComplementoNeto;
        }

        /// <summary>
        /// Path for extra pays, settlements, holidays and guarantees. It follows the monthly idea,
        /// but amounts are divided per day by dias and settlement bases are annualized. The
        /// in-kind, holiday and bonus values are refreshed only when every associated concept is
        /// present.
        /// </summary>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            #region Validaciones
            // Validation throws ArgumentNullException for a null calculation or concept. It throws
            // InvalidOperationException for any calculation not derived from CalculoNominaBase.
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }
            if (calculo is CalculoNominaBase == false)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularImporteNeto"));
            }
            var calculoBase = (CalculoNominaBase)calculo;
            #endregion Validaciones

            //Obtenemos el calculador del concepto salarial inicial
            var calculadorConceptoInicial = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(concepto);

            CalculoNominaBase nominaPorComplemento = null;
            decimal importePagasDistribuidas = 0m;
            decimal importeProrrata = 0m;
            // Values from the simulation or from the calculation are divided by dias when it is
            // positive, and by 1 otherwise. For example, distributed pays of 300 with dias 30 give
            // 10 per day.
            if (calculoBase.CalculoPagasExtra == null)
            {
                if (calculoBase.CalculoNominaPorComplementoANeto == null)
                {
                    calculoBase.CalcularNominaPorComplementoANeto(calculoBase, calculo.ConceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList());
                }

                nominaPorComplemento = calculoBase.CalculoNominaPorComplementoANeto;
                // The simulation is built here when needed, as in the monthly path, and reused by
                // the all-associated branch below.
                importePagasDistribuidas = nominaPorComplemento.ImportePagasDistribuidas / (dias.HasValue && dias.Value > 0 ? dias.Value : 1);
                // As in the monthly path, the proration of the simulation is only used when it
                // has an extra-pay calculation.
                if (nominaPorComplemento.CalculoPagasExtra != null)
                {
                    importeProrrata = nominaPorComplemento.CalculoPagasExtra.ImporteProrrata / (dias.HasValue && dias.Value > 0 ? dias.Value : 1);
                }
            }
            else
            {
                importePagasDistribuidas = calculoBase.ImportePagasDistribuidas / (dias.HasValue && dias.Value > 0 ? dias.Value : 1);
                importeProrrata = calculoBase.CalculoPagasExtra.ImporteProrrata / (dias.HasValue && dias.Value > 0 ? dias.Value : 1);
            }

            // For a settlement, distributed pays are replaced by the settlement figure when any
            // were found. Otherwise the proration becomes a twelfth of
            // ImporteProrrataPagasFiniquito, for example 1200 / 12 = 100. Neither settlement
            // figure is divided by dias.
            if (finiquito)
            {
                //#5211: la paga extra mensualizada se calcula de forma diferente en función de si se liquidan pagas distribuidas o prorrata
                if (importePagasDistribuidas > 0)
                {
                    importePagasDistribuidas = calculoBase.ImportePagasDistribuidasFiniquito;
                }
                else
                {
                    importeProrrata = calculoBase.ImporteProrrataPagasFiniquito / 12;
                }
            }

            // Same exclusion rule as the monthly path: distributed pays are folded into the
            // proration and then zeroed.
            if (calculoBase.AplicaExclusionPagasExtrasDistribuidasBrutoLiquido())
            {
                importeProrrata += importePagasDistribuidas;
                importePagasDistribuidas = 0;
            }

            // A settlement uses the IRPF rate of the previous payroll; every other case uses the
            // current rate.
            var porcentajeIRPF = finiquito ? calculo.GetPorcentajeIRPFNominaAnterior(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100m :
                calculo.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100m;
            var porcentajeCC = calculo.TotalPorcentajeCCTrabajador / 100m;
            var porcentajeDesempleo = calculo.TotalPorcentajeDesempleoTrabajador / 100m;
            var porcentajeFormacionProfesional = calculo.TotalPorcentajeFormacionProfesionalTrabajador / 100m;
            var porcentajeFogasa = calculo.TotalPorcentajeFogasaTrabajador / 100m;
            var porcentajeIRPFEspecie = porcentajeIRPF;
            var baseMinimaCC = calculo.MinimoMesCalculadoCC;
            var baseMinimaCP = calculo.MinimoMesCalculadoCP;
            var baseMaximaCC = calculo.MaximoMesCalculadoCC;
            var baseMaximaCP = calculo.MaximoMesCalculadoCP;
            // For settlements, each bound is the monthly bound for DiasMesBases multiplied by 12,
            // so a minimum of 1000 becomes 12000.
            if (finiquito) //REC18229 - Ajustando bases de cotización para liquidación de finiquito
            {
                baseMinimaCC = calculo.ObtenerMinimoMesCalculadoCC(calculo.DiasMesBases) * 12;
                baseMinimaCP = calculo.ObtenerMinimoMesCalculadoCP(calculo.DiasMesBases) * 12;
                baseMaximaCC = calculo.ObtenerMaximoMesCalculadoCC(calculo.DiasMesBases) * 12;
                baseMaximaCP = calculo.ObtenerMaximoMesCalculadoCP(calculo.DiasMesBases) * 12;
            }

            // An extra pay zeroes every contribution rate, the in-kind IRPF rate, all four bases
            // and distributed pays, so only the IRPF rate is left in the gross-up.
            if (pagaExtra)
            {
                porcentajeCC = 0;
                porcentajeDesempleo = 0;
                porcentajeFormacionProfesional = 0;
                porcentajeFogasa = 0;
                porcentajeIRPFEspecie = 0;

                baseMinimaCC = 0;
                baseMinimaCP = 0;
                baseMaximaCC = 0;
                baseMaximaCP = 0;

                importePagasDistribuidas = 0;
            }

            // The initial net for the same days and flags comes from the key calculator, here
            // without the guarantee particularity that the monthly path adds.
            var importeConceptoInicial = calculadorConceptoInicial.CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);

            //Una vez obtenido el netoInicial, vamos calculando a la inversa
            decimal importeComplementoNeto = importeConceptoInicial;

            //Vamos restando el importe de los conceptos salariales asociados, y a lo que quede, le aplicamos el algoritmo inverso para calcular el bruto

            //Este calculo es aplicable cuando todos los conceptos salariales asociados están asignados y la diferencia respecto al importe deseado está motivada por bonificaciones
            if (EstanTodosLosConceptosAsociados(calculoBase))
            {
                // Inside the all-associated branch the simulation is fetched or built, because the
                // in-kind, holiday and exempt-base values come from it. When not every associated
                // concept is present, those properties keep their previous values.
                if (nominaPorComplemento == null)
                {
                    if (calculoBase.CalculoNominaPorComplementoANeto == null)
                    {
                        calculoBase.CalcularNominaPorComplementoANeto(calculoBase, calculo.ConceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList());
                    }

                    nominaPorComplemento = calculoBase.CalculoNominaPorComplementoANeto;
                }

                //31/03/2014 - REC15336 - Si exite el concepto 54 de Rendimientos en especie en la simulacion, restarle su importe a las deducciones IRPF en Especie
                var conceptoRendimientosEspecie = nominaPorComplemento.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == "54");
                // As in the monthly path, a missing "54" line leaves ImporteRendimientosEspecie
                // unchanged.
                if (conceptoRendimientosEspecie != null)
                {
                    ImporteRendimientosEspecie = conceptoRendimientosEspecie.Devengo;
                }

                //09/06/2014 - REC16991
                if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones) || AfectadoVacaciones(calculoBase))
                {
                    // The holiday amount is refreshed under the same two conditions as the monthly
                    // path.
                    ImporteDiasVacaciones = calculo.ImporteDiasVacaciones;
                }

                if (!calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
                {
                    // The cotized-over-accrued-days rescale is skipped for settlements.
                    if (ImporteDiasVacaciones > 0 && calculoBase.DiasDevengados > 0 && !finiquito)
                    {
                        importeConceptoInicial = (importeConceptoInicial / calculoBase.DiasDevengados) * calculoBase.DiasCotizados;
                    }
                }
                // FINAL REC16991

                importeComplementoNeto = importeConceptoInicial;

                //20/10/2014 - #5368
                if (nominaPorComplemento != null)
                {
                    // The exempt pension bases and overtime bases are refreshed from the
                    // simulation for the discount helpers.
                    BaseExentaIRPF = nominaPorComplemento.BaseExentaIRPFAportacionesFondoPensiones;
                    BaseExentaIRPFEspecie = nominaPorComplemento.BaseExentaIRPFEnEspecieAportacionesFondoPensiones;
                    BaseHorasExtraNormales = nominaPorComplemento.BaseHorasExtraNormales;
                    BaseHorasExtraEstructurales = nominaPorComplemento.BaseHorasExtraEstructurales;

                    // #5545: Total de descuentos del trabajador por bonificaciones del finiquito (excluida la bonificación 116 por formación),
                    // que se restan del complemento neto a calcular.
                    if (((nominaPorComplemento.Bonificaciones != null) && (nominaPorComplemento.Bonificaciones.Count > 0)) && finiquito)
                    {
                        // Bonus lines are summed only for settlements, over codes 410, 431, 411
                        // and 412 of every bonus except 116. In other cases
                        // DescuentosTrabajadorBonificado keeps its previous value.
                        var bonificacionesSinFormacion = nominaPorComplemento.Nomina.Bonificaciones.Where(x => x.Codigo != 116).ToList();

                        DescuentosTrabajadorBonificado = bonificacionesSinFormacion.SelectMany(x => x.Lineas)
                            .Where(x => x.Concepto.Codigo == "410" ||
                                        x.Concepto.Codigo == "431" ||
                                        x.Concepto.Codigo == "411" ||
                                        x.Concepto.Codigo == "412").Sum(x => x.Importe);
                    }
                }
            }//Cálculo de complemento neto que no cumpla lo anterior, tendremos que obviar las bonificaciones aplicables

            // For guarantees and extra pays no associated discounts are subtracted, so the gross
            // of the associated concepts is taken off without deductions.
            decimal sumaDescuentosContingenciasComunesConceptosSalarialesNoAsociados = 0m;
            if (!garantia && !pagaExtra)
            {
                sumaDescuentosContingenciasComunesConceptosSalarialesNoAsociados = GetTotalDescuentosConceptosSalarialesAsociados(calculo, porcentajeCC, porcentajeDesempleo, porcentajeFormacionProfesional, porcentajeFogasa, porcentajeIRPF,
                                                                                                                                      porcentajeIRPFEspecie, importeProrrata, importePagasDistribuidas, true, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
            }

            decimal sumaDescuentosContingenciasComunesConceptosSalarialesNoAfectadosVacaciones = 0;
            // With holidays, the concepts returned by
            // ObtenerConceptosAsociadosNoAfectadosDiasVacaciones are left out of the associated
            // gross and discounts. Their CC, CP and IRPF discounts are still computed here and
            // subtracted from the associated gross.
            if (vacaciones)
            {
                sumaDescuentosContingenciasComunesConceptosSalarialesNoAfectadosVacaciones = GetTotalDescuentosConceptosSalarialesAsociadosNoAfectadosVacaciones(calculo, porcentajeCC, porcentajeDesempleo, porcentajeFormacionProfesional, porcentajeFogasa,
                                                                                                                                                               porcentajeIRPF, porcentajeIRPFEspecie, importeProrrata, importePagasDistribuidas, true, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
            }

            // For example, an associated gross of 600 with discounts of 80 and 20 and distributed
            // pays of 10 gives 510, which is taken off the initial net.
            var bruto = GetBrutoConceptosSalarialesAsociados(calculo, true, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia) - sumaDescuentosContingenciasComunesConceptosSalarialesNoAsociados - sumaDescuentosContingenciasComunesConceptosSalarialesNoAfectadosVacaciones + importePagasDistribuidas;
            importeComplementoNeto -= bruto;
            var importeBrutoComplementoNeto = GetImporteBrutoComplementoNeto(calculo, baseMinimaCC, baseMinimaCP,
                                                                             baseMaximaCC, baseMaximaCP, importeProrrata, importePagasDistribuidas, importeComplementoNeto, porcentajeCC,
                                                                             porcentajeDesempleo, porcentajeFormacionProfesional, porcentajeFogasa, porcentajeIRPF, porcentajeIRPFEspecie, true, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);

            // The clamp comes before the correction is added, so the returned value can still be
            // below 0 if the correction is negative.
            if (importeBrutoComplementoNeto < 0)
            {
                importeBrutoComplementoNeto = 0;
            }

            // For an extra pay, the correction compares against concepto.Importe instead of the
            // initial net.
            var diferenciaLiquidoRespectoComplementoNeto = GetDiferenciaLiquidoRespectoComplementoNeto(importeConceptoInicial, calculoBase, pagaExtra);

            return importeBrutoComplementoNeto + diferenciaLiquidoRespectoComplementoNeto;
        }


        /// <summary>
        /// Determina si están todos los conceptos salariales asociados, o por el contrario, faltan conceptos asociados
        /// </summary>
        /// <param name="calculo">Cálculo de nómina</param>
        /// <returns></returns>
        private bool EstanTodosLosConceptosAsociados(ICalculoNomina calculo)
        {

            // Decides whether the associated concepts cover all other concepts. It counts non-zero
            // concept variations whose code is outside this excluded set and adds the worker's
            // file concepts minus one for this concept. The total must equal the number of
            // associated concepts. For example, 3 associated concepts, 3 file concepts and 1
            // counted variation give 3 == 2 + 1, so the result is true.
            var excluyentes = new HashSet<int>
            {
                ConceptosNominaEnum.IndemnizacionFiniquito.GetIntValue(),
                ConceptosNominaEnum.OtrasIndemnizaciones.GetIntValue(),
                ConceptosNominaEnum.VacacionesNoDisfrutadas.GetIntValue(),
                ConceptosNominaEnum.ExcesoVacacionesDisfrutadas.GetIntValue(),
                ConceptosNominaEnum.VacacionesDisfrutadas.GetIntValue(),
                ConceptosNominaEnum.IndemnizacionFiniquito.GetIntValue()
            };
            // A null Variaciones list counts as 0 variations.
            var totalTrabajador = calculo.Variaciones != null ? calculo.Variaciones.OfType<VariacionConceptoSalarialTrabajador>().ToList()
                                  .Where(x => x.Tipo == TipoConceptoSalarialEnum.Concepto
                                   && x.Importe != 0
                                   && excluyentes.Contains(x.Concepto.Codigo) == false)
                                  .Count() : 0;

            // A null concept or null associated list counts as 0 associated concepts in this first
            // comparison.
            var totalConceptosAsociados = concepto != null && concepto.ConceptosAsociados != null ? concepto.ConceptosAsociados.Count : 0;
            // A null file list counts as 0. Otherwise one is subtracted, which assumes this
            // concept is itself in the list.
            var totalVariaciones = calculo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador != null ? calculo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Count - 1 : 0;

            var estanTodosLosConceptosAsociados = totalConceptosAsociados == (totalVariaciones + totalTrabajador);

            //REC14430
            //Comprobamos que no haya más conceptos salariales fuera del asociado
            if (!estanTodosLosConceptosAsociados)
            {
                // Fallback check. Other concepts that are not associated and have no
                // BrutoNetoTrabajador are counted when they compute to 0 or have master code 292
                // or 291. Unassociated concept variations without ClaveBruto are counted too. The
                // count must equal the file concepts left after removing this one and its
                // associated ones. ConceptosAsociados must be non-null here.
                var totalConceptosSalariales = calculo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Count - 1 - concepto.ConceptosAsociados.Count;
                var contador = 0;

                foreach (var conceptoVariacion in calculo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                {
                    if (conceptoVariacion.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo)
                    {
                        var estaAsociadoAlCalculado = concepto.ConceptosAsociados.Any(x => x.ConceptoSalarialMaestro.Codigo == conceptoVariacion.ConceptoSalarialMaestro.Codigo);

                        if (!estaAsociadoAlCalculado)
                        {
                            if (conceptoVariacion.BrutoNetoTrabajador == null)
                            {
                                // Each candidate is computed in full through its own calculator,
                                // so this check triggers nested calculations on the same calculo.
                                var calculador = ConceptoCalculatorFactory.ObtenerCalculador(conceptoVariacion);

                                if (calculador != null)
                                {
                                    // A concept is counted when its amount is 0, or when its
                                    // master code is 292 or 291 whatever amount it gives. A null
                                    // calculator means the concept is not counted.
                                    var importe = calculador.CalcularImporte(calculo);
                                    //Si es un concepto no calculable o el importe es CERO, contamos
                                    if ((importe == 0) || (conceptoVariacion.ConceptoSalarialMaestro.Codigo == 292)
                                        || (conceptoVariacion.ConceptoSalarialMaestro.Codigo == 291))
                                    {
                                        contador++;
                                    }
                                }

                            }
                        }
                    }
                }
                if (calculo != null && calculo.Variaciones != null && calculo.Variaciones.Count > 0)
                {
                    // Variations of type Concepto whose code differs from this concept's master
                    // code are checked against the associated list by master code.
                    foreach (var variacion in calculo.Variaciones.OfType<VariacionConceptoSalarialTrabajador>().Where(variacion => variacion.Tipo == TipoConceptoSalarialEnum.Concepto))
                    {
                        var conceptoVariacion = (VariacionConceptoSalarialTrabajador)variacion;

                        if (conceptoVariacion.Concepto.Codigo != concepto.ConceptoSalarialMaestro.Codigo)
                        {
                            var estaAsociadoAlCalculado = concepto.ConceptosAsociados.Any(x => x.ConceptoSalarialMaestro.Codigo == conceptoVariacion.Concepto.Codigo);

                            if (!estaAsociadoAlCalculado)
                            {
                                if (conceptoVariacion.ClaveBruto == null)
                                {
                                    // Each unassociated variation without ClaveBruto adds one to
                                    // the count.
                                    contador++;
                                }
                            }
                        }
                    }
                }
                // For example, with 5 file concepts and 2 associated, 2 others remain. One
                // zero-amount concept and one unassociated variation make contador 2, so the
                // fallback passes.
                estanTodosLosConceptosAsociados = contador == totalConceptosSalariales;
            }
            //REC14430
            return estanTodosLosConceptosAsociados;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            // The total comes from CalcularImporte on this same calculator, so the payroll line
            // reflects the whole gross-up.
            var total = this.CalcularImporte(calculo);

            // The line gets quantity 1 and the total as both unit amount and accrued amount. It
            // also carries the master code as text, the description, the overtime flag and the
            // calculation key.
            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                this.concepto.ConceptoSalarialMaestro.Descripcion, 1, total, total, 0, false,
                this.concepto.EsHoraExtra(), null, this.concepto.ClaveCalculo);
        }

        /// <summary>
        /// Indica si el concepto está afectado por los días de vacaciones
        /// </summary>
        /// <param name="calculo">Cálculo de nómina</param>
        /// <returns></returns>
        private bool AfectadoVacaciones(CalculoNominaBase calculo)
        {
            // True when any of the period's holiday concepts has this concept's master code; an
            // empty list gives false.
            return calculo.ConceptosVacacionesPeriodo.Any(x => x.ConceptoSalarialMaestro.Codigo == concepto.ConceptoSalarialMaestro.Codigo);
        }

        /// <summary>
        /// Adds the amounts of the associated concepts, each from its own calculator, using the
        /// per-day path when esCalculoPagaFiniquitos is set. Guarantees and extra pays get nothing
        /// from associated concepts.
        /// </summary>
        private decimal GetBrutoConceptosSalarialesAsociados(ICalculoNomina calculo, bool esCalculoPagaFiniquitos,
                                                             decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            var importeConceptosSalariales = 0m;
            //REC14430
            IList<ConceptoSalarialTrabajador> conceptosAsociados = concepto.ConceptosAsociados;
            if (!garantia && !pagaExtra)
            {
                if (vacaciones)
                {
                    // With holidays, the returned concepts are removed using Except, which relies
                    // on the default equality of ConceptoSalarialTrabajador.
                    var conceptosAsociadosAfectadosVacaciones = ObtenerConceptosAsociadosNoAfectadosDiasVacaciones();
                    conceptosAsociados = conceptosAsociados.Except(conceptosAsociadosAfectadosVacaciones).ToList();

                }
                foreach (var conceptoAsociado in conceptosAsociados)
                {
                    //ATENCIÓN: Los conceptos que quiera añadir el cliente los trataremos como conceptos asociados
                    var calculadorConceptoAsociado = ConceptoCalculatorFactory.ObtenerCalculador(conceptoAsociado);

                    if (esCalculoPagaFiniquitos)
                    {
                        importeConceptosSalariales += calculadorConceptoAsociado.CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
                    }
                    else
                    {
                        importeConceptosSalariales += calculadorConceptoAsociado.CalcularImporte(calculo);
                    }
                }
            }
            //REC14430
            //24/10/2014 - #5368
            if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones) || ImporteDiasVacaciones > 0)
            {
                // Only on the monthly path, and only with the guarantee particularity or a
                // positive holiday amount, the rounded indemnity/benefit/guarantee amount and the
                // holiday amount are added. The maternity/paternity and pregnancy-risk benefits
                // and indemnities are then taken back out. For example, 800 + 200 + 100 - 150 =
                // 950.
                if (!esCalculoPagaFiniquitos)
                {
                    importeConceptosSalariales = importeConceptosSalariales
                        + calculo.ImporteIndeminizacionesPrestacionesYGarantias.Redondear()
                        + ImporteDiasVacaciones;

                    //28/10/2014 - #5368 - Se excluye del importe complementado las prestaciones de maternidad y ere
                    if ((calculo as CalculoNominaBase).CalculoPrestacionesIT != null)
                    {
                        // The as cast needs calculo to be a CalculoNominaBase, which both entry
                        // points have already required.
                        importeConceptosSalariales -= (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImporteIndemnizacionRiesgoEmbarazo +
                                             (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImportePrestacionRiesgoEmbarazo +
                                             (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImporteIndemnizacionMaternidadPaternidad +
                                             (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImportePrestacionMaternidadPaternidad;
                    }
                }
            }
            return importeConceptosSalariales;
        }

        private decimal GetTotalConceptosSalariales(ICalculoNomina calculo, bool esCalculoPagaFiniquitos, decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            IList<ConceptoSalarialTrabajador> conceptosSalariales = calculo.ConceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            return GetImporteConceptos(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, conceptosSalariales, garantia, diaGarantia);
        }

        private decimal GetTotalConceptosSalarialesCC(ICalculoNomina calculo, bool esCalculoPagaFiniquitos,
                                                      decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            // Sums the other concepts subject to common contingencies, excluding this one by
            // master code. The result is the CC base the worker already has before this concept.
            IList<ConceptoSalarialTrabajador> conceptosSalariales = calculo.ConceptosSalariales.Where(x => x.ContigenciasComunesTrabajadorOrCentro && x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            return GetImporteConceptos(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, conceptosSalariales, garantia, diaGarantia);
        }

        private decimal GetTotalConceptosSalarialesCP(ICalculoNomina calculo, bool esCalculoPagaFiniquitos,
                                                      decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            // Same as the CC total but for concepts subject to professional contingencies. It
            // feeds the worker's CP base.
            IList<ConceptoSalarialTrabajador> conceptosSalariales = calculo.ConceptosSalariales.Where(x => x.ContingenciasProfesionalesTrabajadorOrCentro && x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            return GetImporteConceptos(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, conceptosSalariales, garantia);
        }

        private decimal GetTotalConceptosSalarialesIRPFCC(ICalculoNomina calculo, bool esCalculoPagaFiniquitos,
                                                          decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            // Concepts subject to both CC and IRPF; their sum plus proration and distributed pays
            // is the existing IRPF base measured against the CC bounds.
            IList<ConceptoSalarialTrabajador> conceptosSalariales = calculo.ConceptosSalariales.Where(x => x.ContigenciasComunesTrabajadorOrCentro && x.TributaIRPFTrabajadorOrCentro && x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            return GetImporteConceptos(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, conceptosSalariales, garantia, diaGarantia);
        }

        private decimal GetTotalConceptosSalarialesIRPFCP(ICalculoNomina calculo, bool esCalculoPagaFiniquitos,
                                                          decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            // Concepts subject to both CP and IRPF; their sum plus proration and distributed pays
            // is the existing IRPF base measured against the CP bounds.
            IList<ConceptoSalarialTrabajador> conceptosSalariales = calculo.ConceptosSalariales.Where(x => x.ContingenciasProfesionalesTrabajadorOrCentro && x.TributaIRPFTrabajadorOrCentro && x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            return GetImporteConceptos(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, conceptosSalariales, garantia, diaGarantia);
        }

        private decimal GetTotalConceptosSalarialesIRPFEspecieCC(ICalculoNomina calculo, bool esCalculoPagaFiniquitos,
                                                                 decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            // Concepts subject to CC and in-kind IRPF; this sum is taken off the CC bounds to get
            // the in-kind IRPF room.
            IList<ConceptoSalarialTrabajador> conceptosSalariales = calculo.ConceptosSalariales.Where(x => x.ContigenciasComunesTrabajadorOrCentro && x.TributaIRPFEnEspecieTrabajadorOrCentro && x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            return GetImporteConceptos(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, conceptosSalariales, garantia, diaGarantia);
        }

        private decimal GetTotalConceptosSalarialesIRPFEspecieCP(ICalculoNomina calculo, bool esCalculoPagaFiniquitos,
                                                                 decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            // Concepts subject to CP and in-kind IRPF; this sum is taken off the CP bounds to get
            // the in-kind IRPF room.
            IList<ConceptoSalarialTrabajador> conceptosSalariales = calculo.ConceptosSalariales.Where(x => x.ContingenciasProfesionalesTrabajadorOrCentro && x.TributaIRPFEnEspecieTrabajadorOrCentro && x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            return GetImporteConceptos(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, conceptosSalariales, garantia, diaGarantia);
        }

        private decimal GetTotalConceptosSalarialesIRPFEspecie(ICalculoNomina calculo, bool esCalculoPagaFiniquitos,
                                                               decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            IList<ConceptoSalarialTrabajador> conceptosSalariales = calculo.ConceptosSalariales.Where(x => x.TributaIRPFEnEspecieTrabajadorOrCentro && x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            return GetImporteConceptos(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, conceptosSalariales, garantia, diaGarantia);
        }

        /// <summary>
        /// Same summing as GetBrutoConceptosSalarialesAsociados, but over whatever list is given
        /// and without the holiday, guarantee or extra-pay filtering. The same monthly additions of
        /// indemnities and holidays apply.
        /// </summary>
        private decimal GetImporteConceptos(ICalculoNomina calculo, bool esCalculoPagaFiniquitos,
                                            decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, IList<ConceptoSalarialTrabajador> conceptos, bool garantia, DateTime? diaGarantia = null)
        {
            var importeConceptosSalariales = 0m;
            foreach (var conceptoAsociado in conceptos)
            {
                //ATENCIÓN: Los conceptos que quiera añadir el cliente los trataremos como conceptos asociados
                var calculadorConceptoAsociado = ConceptoCalculatorFactory.ObtenerCalculador(conceptoAsociado);

                if (esCalculoPagaFiniquitos)
                {
                    importeConceptosSalariales += calculadorConceptoAsociado.CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
                }
                else
                {
                    importeConceptosSalariales += calculadorConceptoAsociado.CalcularImporte(calculo);
                }
            }

            //24/10/2014 - #5368
            if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones) || ImporteDiasVacaciones > 0)
            {
                if (!esCalculoPagaFiniquitos)
                {
                    // For example, concepts of 1500 plus indemnities 200 and holidays 100, minus
                    // maternity amounts of 150, give 1650.
                    importeConceptosSalariales = importeConceptosSalariales
                        + calculo.ImporteIndeminizacionesPrestacionesYGarantias.Redondear()
                        + ImporteDiasVacaciones;

                    //28/10/2014 - #5368 - Se excluye del importe complementado las prestaciones de maternidad y ere
                    if ((calculo as CalculoNominaBase).CalculoPrestacionesIT != null)
                    {
                        importeConceptosSalariales -= (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImporteIndemnizacionRiesgoEmbarazo +
                                                      (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImportePrestacionRiesgoEmbarazo +
                                                      (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImporteIndemnizacionMaternidadPaternidad +
                                                      (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImportePrestacionMaternidadPaternidad;
                    }
                }
            }
            return importeConceptosSalariales;
        }

        /// <summary>
        /// CC discount on concepts that are neither this one nor associated with it. The list also
        /// takes concepts flagged only for overtime, but those add 0 because the discount is
        /// charged with the CC flag. The result is 0 for training workers and fixed-fee artists.
        /// </summary>
        private decimal GetDescuentosConceptosNoAsociadosCC(ICalculoNomina calculo, decimal porcentajeCC,
                                                            bool esCalculoPagaFiniquitos, decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            var sumaDescuentos = 0m;

            IList<ConceptoSalarialTrabajador> conceptosSalariales = calculo.ConceptosSalariales.Where(x => (x.ContigenciasComunesTrabajadorOrCentro || x.HorasExtraNormalesTrabajadorOrCentro || x.HorasExtraEstructuralesTrabajadorOrCentro) && x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            foreach (var conceptoAsociado in concepto.ConceptosAsociados)
            {
                // Associated concepts are removed one by one by master code, building a new list
                // on each pass; an empty associated list leaves the list untouched.
                conceptosSalariales = conceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo != conceptoAsociado.ConceptoSalarialMaestro.Codigo).ToList();
            }

            foreach (var conceptoSalarialTrabajador in conceptosSalariales)
            {
                var calculadorConceptoAsociado = ConceptoCalculatorFactory.ObtenerCalculador(conceptoSalarialTrabajador);
                var importe = 0m;

                if (esCalculoPagaFiniquitos)
                {
                    importe = calculadorConceptoAsociado.CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
                }
                else
                {
                    importe = calculadorConceptoAsociado.CalcularImporte(calculo);
                }
                // For example, a non-associated concept of 1000 subject to CC at 0.05 adds 50.
                sumaDescuentos += GetDescuento(conceptoSalarialTrabajador.ContigenciasComunesTrabajadorOrCentro, porcentajeCC, importe);
            }
            if (calculo.Trabajador.EsFormacion(calculo.Ficha))
            {
                sumaDescuentos = 0;
            }
            //#5545 - al calcular la regla de artistas, si el total es nulo, forzamos el resultado de las contingencias a 0
            if (EsPorCuotaFijaArtistas)
            {
                sumaDescuentos = 0;
            }
            return sumaDescuentos;
        }

        /// <summary>
        /// Overtime discounts on non-associated concepts, charged at the calculation's normal and
        /// structural overtime rates. The porcentajeCC argument is not used in the result.
        /// </summary>
        private decimal GetDescuentosConceptosNoAsociadosHoras(ICalculoNomina calculo, decimal porcentajeCC,
                                                               bool esCalculoPagaFiniquitos, decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            decimal descuentoHorasExtraNormales = 0m;
            decimal descuentoHorasExtraEstructurales = 0m;
            decimal sumaDescuentoHorasExtras = 0m;
            IList<ConceptoSalarialTrabajador> conceptosSalariales = calculo.ConceptosSalariales.Where(x => (x.ContigenciasComunesTrabajadorOrCentro || x.HorasExtraNormalesTrabajadorOrCentro || x.HorasExtraEstructuralesTrabajadorOrCentro) && x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            foreach (var conceptoAsociado in concepto.ConceptosAsociados)
            {
                conceptosSalariales = conceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo != conceptoAsociado.ConceptoSalarialMaestro.Codigo).ToList();
            }

            foreach (var conceptoSalarialTrabajador in conceptosSalariales)
            {
                var calculadorConceptoAsociado = ConceptoCalculatorFactory.ObtenerCalculador(conceptoSalarialTrabajador);
                var importe = 0m;

                if (esCalculoPagaFiniquitos)
                {
                    importe = calculadorConceptoAsociado.CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
                }
                else
                {
                    importe = calculadorConceptoAsociado.CalcularImporte(calculo);
                }

                // Each overtime kind is charged only on concepts carrying its flag, for example
                // 200 at a 2 percent rate adds 4.
                descuentoHorasExtraNormales += GetDescuento(conceptoSalarialTrabajador.HorasExtraNormalesTrabajadorOrCentro, calculo.PorcentajeHorasExtraNormalesTrabajador / 100m, importe);
                descuentoHorasExtraEstructurales += GetDescuento(conceptoSalarialTrabajador.HorasExtraEstructuralesTrabajadorOrCentro, calculo.PorcentajeHorasExtraEstructuralTrabajador / 100m, importe);
            }

            //09/09/2014 - BLL12496 - Añadimos cálculo para conceptos con contingencias comunes o HE no asociados, y comprobación para descartar conceptos ya asociados
            if (descuentoHorasExtraNormales == 0 && BaseHorasExtraNormales > 0)
            {
                // When no non-associated concept produced a normal-overtime discount but the
                // simulation has a normal-overtime base, that base is charged instead. This
                // happens only if no associated concept carries the normal-overtime flag.
                if (concepto.ConceptosAsociados.Any(x => x.HorasExtraNormalesTrabajadorOrCentro) == false)
                {
                    descuentoHorasExtraNormales += GetDescuento(true, calculo.PorcentajeHorasExtraNormalesTrabajador / 100m, BaseHorasExtraNormales);
                }
            }
            if (descuentoHorasExtraEstructurales == 0 && BaseHorasExtraEstructurales > 0)
            {
                // The same fallback applies to structural overtime, using its own base, rate and
                // flag.
                if (concepto.ConceptosAsociados.Any(x => x.HorasExtraEstructuralesTrabajadorOrCentro) == false)
                {
                    descuentoHorasExtraEstructurales += GetDescuento(true, calculo.PorcentajeHorasExtraEstructuralTrabajador / 100m, BaseHorasExtraEstructurales);
                }
            }
            sumaDescuentoHorasExtras = descuentoHorasExtraNormales + descuentoHorasExtraEstructurales;

            // Training workers and fixed-fee artists get no overtime discount here.
            if (calculo.Trabajador.EsFormacion(calculo.Ficha))
            {
                sumaDescuentoHorasExtras = 0;
            }
            //REC14430
            //#5545 - al calcular la regla de artistas, si el total es nulo, forzamos el resultado de las contingencias a 0
            if (EsPorCuotaFijaArtistas)
            {
                sumaDescuentoHorasExtras = 0;
            }
            return sumaDescuentoHorasExtras;
        }

        /// <summary>
        /// CP discount on non-associated concepts at desempleo + FP + Fogasa together. The result
        /// is 0 for training workers and fixed-fee artists.
        /// </summary>
        private decimal GetDescuentosConceptosNoAsociadosCP(ICalculoNomina calculo,
                                                            decimal porcentajeDesempleo, decimal porcentajeFormacionProfesional,
                                                            decimal porcentajeFogasa, bool esCalculoPagaFiniquitos, decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            var sumaDescuentos = 0m;

            IList<ConceptoSalarialTrabajador> conceptosSalariales =
                calculo.ConceptosSalariales.Where(x => x.ContingenciasProfesionalesTrabajadorOrCentro && x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo).ToList();
            foreach (var conceptoAsociado in concepto.ConceptosAsociados)
            {
                conceptosSalariales = conceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo != conceptoAsociado.ConceptoSalarialMaestro.Codigo).ToList();
            }

            foreach (var conceptoSalarialTrabajador in conceptosSalariales)
            {
                var calculadorConceptoAsociado = ConceptoCalculatorFactory.ObtenerCalculador(conceptoSalarialTrabajador);

                var importe = 0m;
                if (esCalculoPagaFiniquitos)
                {
                    importe = calculadorConceptoAsociado.CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
                }
                else
                {
                    importe = calculadorConceptoAsociado.CalcularImporte(calculo);
                }
                // For example, 1000 at 0.02 + 0.01 + 0 adds 30.
                sumaDescuentos += GetDescuento(conceptoSalarialTrabajador.ContingenciasProfesionalesTrabajadorOrCentro,
                                               porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa, importe);
            }

            if (calculo.Trabajador.EsFormacion(calculo.Ficha))
            {
                sumaDescuentos = 0;
            }
            //REC14430
            //#5545 - al calcular la regla de artistas, si el total es nulo, forzamos el resultado de las contingencias a 0
            if (EsPorCuotaFijaArtistas)
            {
                sumaDescuentos = 0;
            }
            return sumaDescuentos;
        }

        /// <summary>
        /// Obtiene el total de descuentos de los conceptos salariales asociados
        /// </summary>
        /// <param name="calculo">Calculo de nóminas</param>
        /// <param name="porcentajeCC">Porcentaje CC</param>
        /// <param name="porcentajeDesempleo">Porcentaje desempleo</param>
        /// <param name="porcentajeFormacionProfesional">Porcentaje formación profesional</param>
        /// <param name="porcentajeFogasa">Porcentaje Fogasa</param>
        /// <param name="porcentajeIRPF">Porcentaje de IRPF</param>
        /// <param name="porcentajeIRPFEspecie">Porcentaje de IRPF en Especie</param>
        /// <param name="importeProrrata">Importe de la paga extra prorrata</param>
        /// <param name="importePagasDistribuidas">Importe de la paga extra distribuida</param>
        /// <returns></returns>
        private decimal GetTotalDescuentosConceptosSalarialesAsociados(ICalculoNomina calculo, decimal porcentajeCC,
            decimal porcentajeDesempleo, decimal porcentajeFormacionProfesional, decimal porcentajeFogasa, decimal porcentajeIRPF, decimal porcentajeIRPFEspecie, decimal importeProrrata,
            decimal importePagasDistribuidas, bool esCalculoPagaFiniquitos, decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            // Totals the worker deductions tied to associated concepts. These are CC, CP, IRPF and
            // in-kind IRPF on each associated amount, contributions on proration and distributed
            // pays, overtime, in-kind payments, and IT and holiday shares, less the exempt pension
            // bases. Each part is rounded before summing. Training workers and fixed-fee artists
            // use reduced formulas, and bonus discounts come off at the end. calculo must be a
            // CalculoNominaBase because tmpcalcBase is used without a check.
            CalculoNominaBase tmpcalcBase = (calculo as CalculoNominaBase);
            decimal descuentosAsociados = 0m;
            decimal sumaDescuentosContingenciasComunesConceptoAsociados = 0m;
            decimal sumaDescuentosContingenciasProfesionalesConceptoAsociados = 0m;
            decimal sumaDescuentosIRPFConceptoAsociados = 0m;
            decimal sumaDescuentosIRPFEspecieConceptoAsociados = 0m;
            decimal descuentoProrrata = 0m;
            decimal descuentoPagasDistribuidas = 0m;
            decimal descuentoIRPFPagasDistribuidas = 0m;
            decimal descuentoHorasExtraNormales = 0m;
            decimal descuentoHorasExtraEstructurales = 0m;
            decimal importePagoEnEspecie = 0m;
            decimal descuentosPrestacionesYVacaciones = 0m;
            decimal descuentoBaseExentaIRPF = 0m;
            decimal descuentoBaseExentaIRPFEspecie = 0m;

            bool tieneAportacionesFondosPensiones = false;
            var tieneConceptoRendimientosTrabajoEspecie = false;

            IList<ConceptoSalarialTrabajador> conceptosAsociados = concepto.ConceptosAsociados;
            // With holidays, the same concepts left out of the associated gross are left out here;
            // their discounts come from the separate NoAfectadosVacaciones helper.
            if (vacaciones)
            {
                var conceptosAsociadosAfectadosVacaciones = ObtenerConceptosAsociadosNoAfectadosDiasVacaciones();
                conceptosAsociados = conceptosAsociados.Except(conceptosAsociadosAfectadosVacaciones).ToList();
            }
            foreach (var conceptoAsociado in conceptosAsociados)
            {
                var calculadorConceptoAsociado = ConceptoCalculatorFactory.ObtenerCalculador(conceptoAsociado);

                var importeConceptoAsociado = 0m;
                if (esCalculoPagaFiniquitos)
                {
                    importeConceptoAsociado = calculadorConceptoAsociado.CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
                }
                else
                {
                    importeConceptoAsociado = calculadorConceptoAsociado.CalcularImporte(calculo);
                }

                // Each associated amount is charged once per contribution or tax whose flag it
                // carries, for example 1000 with CC and IRPF flags at 0.05 and 0.10 adds 50 and
                // 100.
                sumaDescuentosContingenciasComunesConceptoAsociados +=
                    GetDescuento(conceptoAsociado.ContigenciasComunesTrabajadorOrCentro, porcentajeCC, importeConceptoAsociado);
                sumaDescuentosContingenciasProfesionalesConceptoAsociados +=
                    GetDescuento(conceptoAsociado.ContingenciasProfesionalesTrabajadorOrCentro, porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa,
                                 importeConceptoAsociado);
                sumaDescuentosIRPFConceptoAsociados +=
                    GetDescuento(conceptoAsociado.TributaIRPFTrabajadorOrCentro, porcentajeIRPF, importeConceptoAsociado);
                sumaDescuentosIRPFEspecieConceptoAsociados +=
                    GetDescuento(conceptoAsociado.TributaIRPFEnEspecieTrabajadorOrCentro, porcentajeIRPFEspecie, importeConceptoAsociado);

                // In-kind payments add their whole amount to the discounts and cancel the in-kind
                // IRPF just charged on them.
                if (conceptoAsociado.PagoEnEspecieTrabajadorOrCentro)
                {
                    importePagoEnEspecie += importeConceptoAsociado;
                    sumaDescuentosIRPFEspecieConceptoAsociados -=
                        GetDescuento(conceptoAsociado.TributaIRPFEnEspecieTrabajadorOrCentro, porcentajeIRPFEspecie, importeConceptoAsociado);
                }

                //31/03/2014 - REC15336 - Si exite el concepto 54 de Rendimientos en especie en la simulacion, restarle su importe a las deducciones IRPF en Especie
                if (conceptoAsociado.ConceptoSalarialMaestro.Codigo == 54)
                {
                    // The associated concept with master code 54 takes the simulated "54" amount
                    // off the in-kind total and sets a flag so the later subtraction is not
                    // repeated.
                    importePagoEnEspecie -= ImporteRendimientosEspecie;
                    tieneConceptoRendimientosTrabajoEspecie = true;
                }

                //Existe concepto de aportaciones a fondo de pensiones a la SS
                if (conceptoAsociado.AportacionesEmpresaFondosPensionesTrabajadorOrCentro)
                {
                    // Any associated pension-fund contribution enables the exempt-base deduction
                    // further down.
                    tieneAportacionesFondosPensiones = true;
                }
            }

            //28/10/2014 - #5368 - Excluir prorrata paga extra y pagas distribuidas en el caso de días 0
            if (tmpcalcBase.AplicaExclusionPagasExtrasDistribuidasBrutoLiquido() == false)
            {
                // This block is skipped entirely when distributed extra pays are excluded for net
                // guarantees. Contributions on proration and distributed pays also need accrued
                // days; for example, proration 100 at 0.05 + 0.02 + 0.01 + 0 gives 8.
                if (tmpcalcBase.DiasDevengados > 0)
                {
                    descuentoProrrata += GetDescuento(true, porcentajeCC + porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa, importeProrrata);
                    descuentoPagasDistribuidas += GetDescuento(true, porcentajeCC + porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa, importePagasDistribuidas);
                }

                // Distributed pays also bear IRPF regardless of accrued days, while proration does
                // not.
                descuentoIRPFPagasDistribuidas += GetDescuento(true, porcentajeIRPF, importePagasDistribuidas);

                // Overtime bases are always charged here at the overtime rates, independently of
                // the non-associated overtime fallback.
                descuentoHorasExtraNormales += GetDescuento(true, calculo.PorcentajeHorasExtraNormalesTrabajador / 100m, BaseHorasExtraNormales);
                descuentoHorasExtraEstructurales += GetDescuento(true, calculo.PorcentajeHorasExtraEstructuralTrabajador / 100m, BaseHorasExtraEstructurales);

                // PRIMER BLOQUE DE PRESTACIONES INCAPACIDAD TEMPORAL
                //06/06/2014 - REC16991 - Se descuentan las bases de las prestaciones y el tipo de Intereses
                if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones) && tmpcalcBase != null && tmpcalcBase.CalculoPrestacionesIT != null)
                {
                    // With the guarantee particularity, CC is charged on the IT base for all days
                    // and the CP rates on the CP IT base.
                    descuentosPrestacionesYVacaciones += GetDescuento(true, porcentajeCC,
                                                                      tmpcalcBase.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias);
                    descuentosPrestacionesYVacaciones += GetDescuento(true, porcentajeDesempleo +
                                                                            porcentajeFormacionProfesional +
                                                                            porcentajeFogasa, tmpcalcBase.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias);
                    // IRPF is charged on the rounded indemnities and guarantees less the
                    // maternity/paternity and pregnancy-risk amounts. For example, (500 - 200) at
                    // 0.10 gives 30.
                    var importeIndemnizacionesYGarantias = calculo.ImporteIndeminizacionesPrestacionesYGarantias.Redondear();

                    //28/10/2014 - #5368 - Se excluye del importe complementado las prestaciones de maternidad y ere
                    if ((calculo as CalculoNominaBase).CalculoPrestacionesIT != null)
                    {
                        importeIndemnizacionesYGarantias -= (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImporteIndemnizacionRiesgoEmbarazo +
                                                            (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImportePrestacionRiesgoEmbarazo +
                                                            (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImporteIndemnizacionMaternidadPaternidad +
                                                            (calculo as CalculoNominaBase).CalculoPrestacionesIT.ImportePrestacionMaternidadPaternidad;
                    }

                    descuentosPrestacionesYVacaciones += GetDescuento(true, porcentajeIRPF, importeIndemnizacionesYGarantias);
                }

                // The holiday amount bears CC, CP and IRPF, so 100 at 0.05, 0.03 and 0.10 adds 18.
                if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones) || ImporteDiasVacaciones > 0)
                {
                    //si tengo vacaciones consolidadas, sumo a la base de cotizacion las vacaciones
                    descuentosPrestacionesYVacaciones += GetDescuento(true, porcentajeCC, ImporteDiasVacaciones);
                    descuentosPrestacionesYVacaciones += GetDescuento(true, porcentajeDesempleo +
                                                                            porcentajeFormacionProfesional +
                                                                            porcentajeFogasa, ImporteDiasVacaciones);
                    descuentosPrestacionesYVacaciones += GetDescuento(true, porcentajeIRPF, ImporteDiasVacaciones);
                }
                // FIN REC16991

                //31/03/2014 - REC15336 - Si exite el concepto 54 de Rendimientos en especie en la simulacion, restarle su importe a las deducciones IRPF en Especie
                if (tieneConceptoRendimientosTrabajoEspecie == false)
                {
                    // When no associated concept has code 54, the simulated "54" amount is still
                    // subtracted once here.
                    importePagoEnEspecie -= ImporteRendimientosEspecie;
                }

                //20/10/2014 - #5368
                if (tieneAportacionesFondosPensiones)
                {
                    // Exempt pension bases lower the IRPF discounts, for example 300 at 0.10 takes
                    // 30 off the total.
                    if (BaseExentaIRPF > 0)
                    {
                        descuentoBaseExentaIRPF = GetDescuento(true, porcentajeIRPF, BaseExentaIRPF);
                    }
                    if (BaseExentaIRPFEspecie > 0)
                    {
                        descuentoBaseExentaIRPFEspecie = GetDescuento(true, porcentajeIRPFEspecie, BaseExentaIRPFEspecie);
                    }
                }
            }

            // Each part is rounded with Redondear before adding, so the total can differ slightly
            // from rounding the plain sum. The exempt pension shares are subtracted.
            descuentosAsociados = sumaDescuentosContingenciasComunesConceptoAsociados.Redondear()
                                  + sumaDescuentosContingenciasProfesionalesConceptoAsociados.Redondear()
                                  + sumaDescuentosIRPFConceptoAsociados.Redondear()
                                  + sumaDescuentosIRPFEspecieConceptoAsociados.Redondear()
                                  + descuentoProrrata.Redondear()
                                  + descuentoPagasDistribuidas.Redondear()
                                  + descuentoIRPFPagasDistribuidas.Redondear()
                                  + descuentoHorasExtraNormales.Redondear()
                                  + descuentoHorasExtraEstructurales.Redondear()
                                  + importePagoEnEspecie.Redondear()
                                  + descuentosPrestacionesYVacaciones.Redondear()
                                  - descuentoBaseExentaIRPF.Redondear()
                                  - descuentoBaseExentaIRPFEspecie.Redondear();

            // Training workers replace the contribution parts with the calculation's own worker
            // CC, unemployment and training fees. The proration, overtime, IT and holiday parts
            // are dropped.
            if (calculo.Trabajador.EsFormacion(calculo.Ficha))
            {
                descuentosAsociados = sumaDescuentosIRPFConceptoAsociados.Redondear()
                                  + sumaDescuentosIRPFEspecieConceptoAsociados.Redondear()
                                  + tmpcalcBase.CuotaTrabajadorCC.Redondear()
                                  + tmpcalcBase.CuotaDesempleoTrabajador.Redondear()
                                  + tmpcalcBase.CuotaFormacionTrabajador.Redondear()
                                  + descuentoIRPFPagasDistribuidas.Redondear()
                                  + importePagoEnEspecie.Redondear()
                                  - descuentoBaseExentaIRPF.Redondear()
                                  - descuentoBaseExentaIRPFEspecie.Redondear();
            }

            //#5545
            if (EsPorCuotaFijaArtistas)
            {
                // For fixed-fee artists, CC and CP are recharged on the worker's BCC and BCP
                // instead of the associated amounts, for example BCCTrabajador 1000 at 0.05 is 50.
                // This formula replaces the training one when both apply.
                sumaDescuentosContingenciasComunesConceptoAsociados = GetDescuento(true, porcentajeCC, tmpcalcBase.BCCTrabajador);
                sumaDescuentosContingenciasProfesionalesConceptoAsociados = GetDescuento(true, porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa, tmpcalcBase.BCPTrabajador);

                descuentosAsociados = sumaDescuentosIRPFConceptoAsociados.Redondear()
                                  + sumaDescuentosIRPFEspecieConceptoAsociados.Redondear()
                                  + sumaDescuentosContingenciasComunesConceptoAsociados.Redondear()
                                  + sumaDescuentosContingenciasProfesionalesConceptoAsociados.Redondear()
                                  + descuentoIRPFPagasDistribuidas.Redondear()
                                  + importePagoEnEspecie.Redondear()
                                  - descuentoBaseExentaIRPF.Redondear()
                                  - descuentoBaseExentaIRPFEspecie.Redondear();
            }

            //Reduccion en base a las nuevas bonificaciones
            decimal importeTotalDescuentos = descuentosAsociados.Redondear() - DescuentosTrabajadorBonificado.Redondear();

            // The bonus discount was subtracted from the rounded total, so the value returned can
            // be below 0 when bonuses exceed the other discounts.
            return importeTotalDescuentos;
        }

        /// <summary>
        /// Discounts for just the concepts returned by
        /// ObtenerConceptosAsociadosNoAfectadosDiasVacaciones, and only when vacaciones is set;
        /// otherwise the empty list gives 0. CC and CP are charged on each amount, and IRPF and
        /// in-kind IRPF are accumulated into one sum that is rounded once.
        /// </summary>
        private decimal GetTotalDescuentosConceptosSalarialesAsociadosNoAfectadosVacaciones(ICalculoNomina calculo, decimal porcentajeCC,
            decimal porcentajeDesempleo, decimal porcentajeFormacionProfesional, decimal porcentajeFogasa, decimal porcentajeIRPF, decimal porcentajeIRPFEspecie, decimal importeProrrata,
            decimal importePagasDistribuidas, bool esCalculoPagaFiniquitos, decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            decimal descuentosAsociados = 0m;
            decimal sumaDescuentosContingenciasComunesConceptoAsociados = 0m;
            decimal sumaDescuentosContingenciasProfesionalesConceptoAsociados = 0m;
            decimal sumaDescuentosIRPFConceptoAsociados = 0m;

            IList<ConceptoSalarialTrabajador> conceptosAsociados = new List<ConceptoSalarialTrabajador>();
            if (vacaciones)
            {
                conceptosAsociados = ObtenerConceptosAsociadosNoAfectadosDiasVacaciones();
            }

            foreach (var conceptoAsociado in conceptosAsociados)
            {
                #region Cálculo del descuento
                decimal importeConceptoAsociado;
                var calculadorConceptoAsociado = ConceptoCalculatorFactory.ObtenerCalculador(conceptoAsociado);

                importeConceptoAsociado = 0m;
                if (esCalculoPagaFiniquitos)
                {
                    importeConceptoAsociado = calculadorConceptoAsociado.CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
                }
                else
                {
                    importeConceptoAsociado = calculadorConceptoAsociado.CalcularImporte(calculo);
                }

                sumaDescuentosContingenciasComunesConceptoAsociados +=
                    GetDescuento(conceptoAsociado.ContigenciasComunesTrabajadorOrCentro,
                    porcentajeCC,
                    importeConceptoAsociado);

                sumaDescuentosContingenciasProfesionalesConceptoAsociados +=
                    GetDescuento(conceptoAsociado.ContingenciasProfesionalesTrabajadorOrCentro, porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa,
                    importeConceptoAsociado);

                sumaDescuentosIRPFConceptoAsociados +=
                    GetDescuento(conceptoAsociado.TributaIRPFTrabajadorOrCentro, porcentajeIRPF, importeConceptoAsociado);

                // The in-kind IRPF charge is added into the same IRPF sum rather than kept apart.
                sumaDescuentosIRPFConceptoAsociados +=
                    GetDescuento(conceptoAsociado.TributaIRPFEnEspecieTrabajadorOrCentro, porcentajeIRPFEspecie, importeConceptoAsociado);
                #endregion Cálculo del descuento
            }

            descuentosAsociados = sumaDescuentosContingenciasComunesConceptoAsociados.Redondear()
                                  + sumaDescuentosContingenciasProfesionalesConceptoAsociados.Redondear()
                                  + sumaDescuentosIRPFConceptoAsociados.Redondear();

            return descuentosAsociados;
        }

        /// <summary>
        /// Obtiene el importe bruto del complemento neto a partir de los descuentos de los conceptos asociados y no asociados al concepto a complementar
        /// </summary>
        /// <param name="calculo">Calculo de nóminas</param>
        /// <param name="porcentajeCC">Porcentaje CC</param>
        /// <param name="porcentajeDesempleo">Porcentaje desempleo</param>
        /// <param name="porcentajeFormacionProfesional">Porcentaje formación profesional</param>
        /// <param name="porcentajeFogasa">Porcentaje Fogasa</param>
        /// <param name="porcentajeIRPF">Porcentaje de IRPF</param>
        /// <param name="porcentajeIRPFEspecie">Porcentaje de IRPF en Especie</param>
        /// <param name="importeProrrata">Importe de la paga extra prorrata</param>
        /// <param name="importePagasDistribuidas">Importe de la paga extra distribuida</param>
        /// <returns></returns>
        private decimal GetImporteBrutoComplementoNeto(ICalculoNomina calculo, decimal baseMinimaCC, decimal baseMinimaCP,
            decimal baseMaximaCC, decimal baseMaximaCP, decimal importeProrrata, decimal importePagasDistribuidas, decimal importeComplementoNeto,
            decimal porcentajeCC, decimal porcentajeDesempleo, decimal porcentajeFormacionProfesional,
            decimal porcentajeFogasa, decimal porcentajeIRPF, decimal porcentajeIRPFEspecie,
            bool esCalculoPagaFiniquitos, decimal? dias, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            // Grosses up the remaining net. If not every associated concept is present, a plain
            // division is used. Otherwise it measures how far the worker's existing CC, CP and
            // IRPF bases are from the minimum and maximum bases and works out the net reached at
            // each limit. It then picks a formula depending on where the net falls: contributions
            // proportional to the gross, fixed at the minimum, or capped at the maximum.
            decimal brutoComplementoNeto = 0;

            //REC14430
            if (!EstanTodosLosConceptosAsociados(calculo))
            {
                //ATENCIÓN!!!
                if (!concepto.ContigenciasComunesTrabajadorOrCentro)
                {
                    // Rates the concept is not subject to are dropped before the plain gross-up.
                    porcentajeCC = 0;
                }
                if (!concepto.ContingenciasProfesionalesTrabajadorOrCentro)
                {
                    porcentajeDesempleo = 0;
                    porcentajeFormacionProfesional = 0;
                    porcentajeFogasa = 0;
                }
                if (!concepto.TributaIRPFTrabajadorOrCentro)
                {
                    porcentajeIRPF = 0;
                }
                if (!concepto.TributaIRPFEnEspecieTrabajadorOrCentro)
                {
                    porcentajeIRPFEspecie = 0;
                }

                // For example, 500 with rates 0.05, 0.02, 0.01, 0, 0.10 and 0 gives 500 / 0.82,
                // about 609.76. The divisor must stay positive, because rates summing to 1 would
                // divide by zero.
                brutoComplementoNeto = importeComplementoNeto / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie);
                return brutoComplementoNeto;
            }
            //REC14430

            //#15336
            var calculoBase = calculo as CalculoNominaBase;
            // In the artists regime the proration is left out of all bases below.
            if (calculoBase.EsCalculoRegimenArtistas)
            {
                importeProrrata = 0;
            }

            #region Cálculos previos comunes
            // The IT bases for all days widen the room up to the CC and CP limits, and are 0 when
            // there is no IT calculation.
            decimal baseITCC = calculoBase.CalculoPrestacionesIT != null ? calculoBase.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias : 0;
            decimal baseITCP = calculoBase.CalculoPrestacionesIT != null ? calculoBase.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias : 0;
            // Indemnities and guarantees less the maternity/paternity and pregnancy-risk amounts
            // widen the IRPF room.
            decimal importeIndemnizacionesYGarantias = calculo.ImporteIndeminizacionesPrestacionesYGarantias.Redondear();
            if (calculoBase.CalculoPrestacionesIT != null)
            {
                importeIndemnizacionesYGarantias -= calculoBase.CalculoPrestacionesIT.ImporteIndemnizacionRiesgoEmbarazo +
                                                    calculoBase.CalculoPrestacionesIT.ImportePrestacionRiesgoEmbarazo +
                                                    calculoBase.CalculoPrestacionesIT.ImporteIndemnizacionMaternidadPaternidad +
                                                    calculoBase.CalculoPrestacionesIT.ImportePrestacionMaternidadPaternidad;
            }

            // Non-associated discounts are computed with the possibly reduced rates and read
            // EsPorCuotaFijaArtistas and the overtime bases set by the entry points.
            decimal descuentosCC = GetDescuentosConceptosNoAsociadosCC(calculo, porcentajeCC, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
            decimal descuentosCP = GetDescuentosConceptosNoAsociadosCP(calculo, porcentajeDesempleo, porcentajeFormacionProfesional,
                                                                       porcentajeFogasa, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
            decimal descuentosHoras = GetDescuentosConceptosNoAsociadosHoras(calculo, porcentajeCC, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);

            // Dividing a discount by its rate recovers the base it was charged on, for example 50
            // / 0.05 = 1000. A zero rate gives 0. That base is removed from the worker's existing
            // base below.
            decimal descuentoConceptosNoAsociadosCC = porcentajeCC > 0 ? descuentosCC / porcentajeCC : 0;
            decimal descuentoConceptosNoAsociadosCP = (porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa) > 0 ? descuentosCP / (porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa) : 0;

            // The worker's CC base is the other CC concepts plus proration and distributed pays,
            // minus the recovered non-associated base. For example, 1500 + 100 + 0 - 1000 = 600.
            decimal importeBaseCCTrabajador = GetTotalConceptosSalarialesCC(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia) + importeProrrata + importePagasDistribuidas - descuentoConceptosNoAsociadosCC;
            decimal importeBaseCPTrabajador = GetTotalConceptosSalarialesCP(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia) + importeProrrata + importePagasDistribuidas - descuentoConceptosNoAsociadosCP;
            // Both overtime bases together reduce each CP-side room.
            decimal baseHorasExtra = BaseHorasExtraNormales + BaseHorasExtraEstructurales;
            decimal importeBaseIRPFCC = GetTotalConceptosSalarialesIRPFCC(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia) + importeProrrata + importePagasDistribuidas;
            decimal importeBaseIRPFCP = GetTotalConceptosSalarialesIRPFCP(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia) + importeProrrata + importePagasDistribuidas;
            decimal sumaConceptosIRPFEspecieCC = GetTotalConceptosSalarialesIRPFEspecieCC(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
            decimal sumaConceptosIRPFEspecieCP = GetTotalConceptosSalarialesIRPFEspecieCP(calculo, esCalculoPagaFiniquitos, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
            #endregion Cálculos previos comunes

            #region Importes hasta las bases mínimas y máximas
            // The room up to each limit is the bound plus the IT base minus what the worker
            // already has. The CP and IRPF-CP rooms also subtract overtime, and the IRPF rooms add
            // indemnities. For example, minimum 1200, IT 0 and an existing CC base of 600 leave
            // 600 of room.
            decimal importeMinimoTrabajadorCC = baseMinimaCC + baseITCC - importeBaseCCTrabajador;
            decimal importeMinimoTrabajadorCP = baseMinimaCP + baseITCP - importeBaseCPTrabajador - baseHorasExtra;
            decimal importeMinimoIRPFTrabajadorCC = baseMinimaCC + importeIndemnizacionesYGarantias - importeBaseIRPFCC;
            decimal importeMinimoIRPFTrabajadorCP = baseMinimaCP + importeIndemnizacionesYGarantias - importeBaseIRPFCP - baseHorasExtra;
            decimal importeMinimoIRPFEspecieTrabajadorCC = baseMinimaCC + importeIndemnizacionesYGarantias - sumaConceptosIRPFEspecieCC;
            decimal importeMinimoIRPFEspecieTrabajadorCP = baseMinimaCP + importeIndemnizacionesYGarantias - sumaConceptosIRPFEspecieCP - baseHorasExtra;
            decimal importeMaximoTrabajadorCC = baseMaximaCC + baseITCC - importeBaseCCTrabajador;
            decimal importeMaximoTrabajadorCP = baseMaximaCP + baseITCP - importeBaseCPTrabajador - baseHorasExtra;
            decimal importeMaximoIRPFTrabajadorCC = baseMaximaCC + importeIndemnizacionesYGarantias - importeBaseIRPFCC;
            decimal importeMaximoIRPFTrabajadorCP = baseMaximaCP + importeIndemnizacionesYGarantias - importeBaseIRPFCP - baseHorasExtra;
            decimal importeMaximoIRPFEspecieTrabajadorCC = baseMaximaCC + importeIndemnizacionesYGarantias - sumaConceptosIRPFEspecieCC;
            decimal importeMaximoIRPFEspecieTrabajadorCP = baseMaximaCP + importeIndemnizacionesYGarantias - sumaConceptosIRPFEspecieCP - baseHorasExtra;
            #endregion Importes hasta las bases mínimas y máximas

            #region Ajuste de último caso para otras variables de entrada, los descuentos de CC y CP las calculamos en esta llamada de negocio
            // With no accrued days, the contribution rooms become the full bounds and the IRPF
            // rooms become indemnities plus distributed pays, ignoring existing bases.
            if (calculoBase.DiasDevengados == 0)
            {
                importeMinimoTrabajadorCC = baseMinimaCC;
                importeMinimoTrabajadorCP = baseMinimaCP;
                importeMaximoTrabajadorCC = baseMaximaCC;
                importeMaximoTrabajadorCP = baseMaximaCP;

                importeMinimoIRPFTrabajadorCC = importeIndemnizacionesYGarantias + importePagasDistribuidas;
                importeMinimoIRPFTrabajadorCP = importeIndemnizacionesYGarantias + importePagasDistribuidas;
                importeMaximoIRPFTrabajadorCC = importeIndemnizacionesYGarantias + importePagasDistribuidas;
                importeMaximoIRPFTrabajadorCP = importeIndemnizacionesYGarantias + importePagasDistribuidas;
            }
            #endregion Ajuste de último caso para otras variables de entrada, los descuentos de CC y CP las calculamos en esta llamada de negocio

            #region Cálculo del bruto en función del importe de las bases mínimas
            // When the concept is not subject to CC but the CC base is under the minimum, the
            // worker's CC on the gap is added to the net to cover. CC then drops out of every
            // formula; for example, a gap of 300 at 0.05 adds 15.
            if (!concepto.ContigenciasComunesTrabajadorOrCentro)
            {
                if (importeBaseCCTrabajador < baseMinimaCC)
                {
                    importeComplementoNeto += importeMinimoTrabajadorCC * porcentajeCC;
                }
                porcentajeCC = 0;
            }

            if (!concepto.ContingenciasProfesionalesTrabajadorOrCentro)
            {
                // The same rule applies to CP: the gap to the CP minimum is charged at the three
                // CP rates before they are zeroed.
                if (importeBaseCPTrabajador < baseMinimaCP)
                {
                    importeComplementoNeto += importeMinimoTrabajadorCP * (porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa);
                }
                porcentajeDesempleo = 0;
                porcentajeFormacionProfesional = 0;
                porcentajeFogasa = 0;
            }
            // IRPF rates the concept is not subject to are dropped so they take no part in the
            // limits or the gross-up.
            if (!concepto.TributaIRPFTrabajadorOrCentro)
            {
                porcentajeIRPF = 0;
            }
            if (!concepto.TributaIRPFEnEspecieTrabajadorOrCentro)
            {
                porcentajeIRPFEspecie = 0;
            }
            #endregion Cálculo del bruto en función del importe de las bases mínimas

            // These are the worker contributions charged if the base is raised exactly to the
            // minimum, for example a room of 600 at 0.05 gives 30.
            decimal brutoCCBase = importeMinimoTrabajadorCC * porcentajeCC;
            decimal brutoCPBase = importeMinimoTrabajadorCP * (porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa);

            //REC15749 - ATENCION!!! Si estoy calcular un salario formativo o de prácticas en la distribución, NO debo calcular las contingencias comunes y profesionales
            //ni tampoco en el caso de estar recalculando el importe bruto al no existir otros conceptos salariales a complementar
            if ((calculo.Trabajador.EsFormacion(calculo.Ficha)) || EsPorCuotaFijaArtistas || garantia || importeComplementoNeto == 0)
            {
                // For training workers, fixed-fee artists, guarantees or a zero net, no
                // contributions are assumed at the minimum.
                brutoCCBase = 0;
                brutoCPBase = 0;
            }

            // IRPF on the room to the minimum, for example 600 at 0.10 gives 60.
            decimal brutoCCIRPFBase = importeMinimoIRPFTrabajadorCC * porcentajeIRPF;
            decimal brutoCPIRPFBase = importeMinimoIRPFTrabajadorCP * porcentajeIRPF;
            decimal brutoCCIRPFEspecieBase = importeMinimoIRPFEspecieTrabajadorCC * porcentajeIRPFEspecie;
            decimal brutoCPIRPFEspecieBase = importeMinimoIRPFEspecieTrabajadorCP * porcentajeIRPFEspecie;

            // This is the net reached when the gross exactly fills the room to the minimum. For
            // example, 600 - 30 - 60 - 0 = 510.
            decimal netoComplementadoCCBase = importeMinimoTrabajadorCC - brutoCCBase - brutoCCIRPFBase - brutoCCIRPFEspecieBase;
            decimal netoComplementadoCPBase = importeMinimoTrabajadorCP - brutoCPBase - brutoCPIRPFBase - brutoCPIRPFEspecieBase;

            // These are the contributions charged when the base reaches the maximum; they are used
            // to tell whether the caps apply.
            decimal brutoCCTotalBase = importeMaximoTrabajadorCC * porcentajeCC;
            decimal brutoCPTotalBase = importeMaximoTrabajadorCP * (porcentajeDesempleo + porcentajeFormacionProfesional + porcentajeFogasa);

            //REC15749 - ATENCION!!! Si estoy calcular un salario formativo o de prácticas en la distribución, NO debo calcular las contingencias comunes y profesionales
            //ni tampoco en el caso de estar recalculando el importe bruto al no existir otros conceptos salariales a complementar
            if ((calculo.Trabajador.EsFormacion(calculo.Ficha)) || EsPorCuotaFijaArtistas || garantia || importeComplementoNeto == 0)
            {
                // The same exceptions drop the maximum-base contributions.
                brutoCCTotalBase = 0;
                brutoCPTotalBase = 0;
            }

            decimal brutoCCIRPFTotalBase = importeMaximoIRPFTrabajadorCC * porcentajeIRPF;
            decimal brutoCPIRPFTotalBase = importeMaximoIRPFTrabajadorCP * porcentajeIRPF;
            decimal brutoCCIRPFEspecieTotalBase = importeMaximoIRPFEspecieTrabajadorCC * porcentajeIRPFEspecie;
            decimal brutoCPIRPFEspecieTotalBase = importeMaximoIRPFEspecieTrabajadorCP * porcentajeIRPFEspecie;
            // This is the net reached when the gross fills the room to the maximum, computed like
            // the minimum net.
            decimal netoComplementadoCCTotal = importeMaximoTrabajadorCC - brutoCCTotalBase - brutoCCIRPFTotalBase - brutoCCIRPFEspecieTotalBase;
            decimal netoComplementadoCPTotal = importeMaximoTrabajadorCP - brutoCPTotalBase - brutoCPIRPFTotalBase - brutoCPIRPFEspecieTotalBase;

            // Overtime discounts are taken off the net before it is compared with the limit nets.
            importeComplementoNeto -= descuentosHoras;

            //#15812 - Caso especial supuesto de que la Base CC sea 0
            if (calculoBase is CalculoNominaRegimenEmpleadosHogar && calculoBase.BCC == 0 || concepto.ConceptosAsociados.Count == 0 && calculo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Count > 1)
            {
                // This special branch runs for a household-employee calculation with BCC 0, or
                // when this concept has no associated concepts and the file has other concepts,
                // because && binds tighter than ||. For artists, a net below both minimum nets, or
                // below them after adding back CC and CP discounts for non-training workers, fixes
                // contributions at the minimum.
                if (calculoBase is CalculoNominaRegimenArtistas)
                {
                    decimal valorPrueba = importeComplementoNeto + descuentosCC + descuentosCP;
                    if (((importeComplementoNeto < netoComplementadoCCBase) && (importeComplementoNeto < netoComplementadoCPBase)) ||
                        ((valorPrueba < netoComplementadoCCBase && valorPrueba < netoComplementadoCPBase) && !calculo.Trabajador.EsFormacion(calculo.Ficha)))
                    {
                        importeComplementoNeto += (descuentosCC + descuentosCP);
                        // Contributions are fixed amounts here, so only IRPF is divided out. For
                        // example, (510 + 30 + 20) / 0.90 is about 622.22.
                        brutoComplementoNeto = (importeComplementoNeto + brutoCCBase + brutoCPBase) / (1 - porcentajeIRPF - porcentajeIRPFEspecie);
                        return brutoComplementoNeto;
                    }
                }

                // At or above the maximum nets, the contributions are capped: the fixed maximum
                // contributions are added and only IRPF is divided out. Otherwise a full
                // proportional gross-up is used.
                if ((importeComplementoNeto >= netoComplementadoCCTotal &&
                     importeComplementoNeto >= netoComplementadoCPTotal) ||
                    ((importeComplementoNeto + brutoCCTotalBase + brutoCPTotalBase >= netoComplementadoCCTotal &&
                      importeComplementoNeto + brutoCCTotalBase + brutoCPTotalBase >= netoComplementadoCPTotal)))
                {
                    importeComplementoNeto += (descuentosCC + descuentosCP);
                    brutoComplementoNeto = (importeComplementoNeto + brutoCCTotalBase + brutoCPTotalBase) / (1 - porcentajeIRPF - porcentajeIRPFEspecie);
                }
                else
                {
                    brutoComplementoNeto = importeComplementoNeto / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie);
                }
            }
            else if (importeComplementoNeto >= netoComplementadoCCBase && importeComplementoNeto + brutoCPBase < netoComplementadoCPBase)
            {
                // The net covers the CC minimum but still falls short of the CP minimum net once
                // the minimum CP contribution is added. Non-associated CP discounts are added back
                // and everything is grossed up proportionally.
                importeComplementoNeto += descuentosCP;
                brutoComplementoNeto = importeComplementoNeto / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie);
            }
            else if ((importeComplementoNeto < netoComplementadoCCBase && importeComplementoNeto >= netoComplementadoCPBase) ||
                     (importeComplementoNeto < netoComplementadoCCBase && importeComplementoNeto + brutoCCBase >= netoComplementadoCPBase))
            {
                // The net is below the CC minimum but reaches the CP one, or reaches it once the
                // minimum CC contribution is added. If a proportional gross would lift both bases
                // above their minimums it is used. Otherwise CC is fixed at its minimum
                // contribution and only the other rates are divided out.
                if (baseMinimaCC < (importeBaseCCTrabajador + importeComplementoNeto / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie)) &&
                    baseMinimaCP < (importeBaseCPTrabajador + importeComplementoNeto / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie)))
                {
                    brutoComplementoNeto = importeComplementoNeto / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie);
                }
                else
                {
                    importeComplementoNeto += descuentosCC;
                    brutoComplementoNeto = (importeComplementoNeto + brutoCCBase) / (1 - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie);
                }
            }
            //#15812
            else if ((importeComplementoNeto < netoComplementadoCCBase && importeComplementoNeto < netoComplementadoCPBase) ||
                 ((importeComplementoNeto + descuentosCC + descuentosCP < netoComplementadoCCBase &&
                   importeComplementoNeto + descuentosCC + descuentosCP < netoComplementadoCPBase) && !calculo.Trabajador.EsFormacion(calculo.Ficha)))
            {
                // The net is below both minimums, or still below after adding back the discounts
                // for non-training workers. Both contributions are fixed at the minimum and only
                // IRPF is divided out.
                importeComplementoNeto += descuentosCC + descuentosCP;
                brutoComplementoNeto = (importeComplementoNeto + brutoCCBase + brutoCPBase) / (1 - porcentajeIRPF - porcentajeIRPFEspecie);
            }
            else if (importeComplementoNeto < netoComplementadoCCTotal && importeComplementoNeto < netoComplementadoCPTotal &&
                     baseMinimaCC < (importeBaseCCTrabajador + importeComplementoNeto / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie)) &&
                     baseMinimaCP < (importeBaseCPTrabajador + importeComplementoNeto / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie)))
            {
                // The net is between the limits and a proportional gross lifts both bases over
                // their minimums, so a plain gross-up is used.
                brutoComplementoNeto = importeComplementoNeto / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie);
            }
            else if ((importeComplementoNeto >= netoComplementadoCCTotal &&
                 importeComplementoNeto >= netoComplementadoCPTotal) ||
                ((importeComplementoNeto + brutoCCTotalBase + brutoCPTotalBase >= netoComplementadoCCTotal &&
                  importeComplementoNeto + brutoCCTotalBase + brutoCPTotalBase >= netoComplementadoCPTotal)))
            {
                // Both contributions are capped at the maximum; for example, (500 + 60 + 30) /
                // 0.90 is about 655.56.
                importeComplementoNeto += descuentosCC + descuentosCP;
                brutoComplementoNeto = (importeComplementoNeto + brutoCCTotalBase + brutoCPTotalBase) / (1 - porcentajeIRPF - porcentajeIRPFEspecie);
            }
            else if (importeComplementoNeto >= netoComplementadoCCTotal && importeComplementoNeto < netoComplementadoCPTotal)
            {
                // Only CC is capped. Its maximum contribution is added while CP and IRPF stay
                // proportional, so for example (500 + 60) / (1 - 0.03 - 0.10) is about 643.68.
                importeComplementoNeto += descuentosCC;
                brutoComplementoNeto = (importeComplementoNeto + brutoCCTotalBase) / (1 - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie);
            }
            else if (importeComplementoNeto < netoComplementadoCCTotal && importeComplementoNeto >= netoComplementadoCPTotal)
            {
                // Only CP is capped. Its maximum contribution is added while CC and IRPF stay
                // proportional.
                importeComplementoNeto += descuentosCP;
                brutoComplementoNeto = (importeComplementoNeto + brutoCPTotalBase) / (1 - porcentajeCC - porcentajeIRPF - porcentajeIRPFEspecie);
            }
            else
            {
                // Any remaining case falls back to a plain proportional gross-up.
                brutoComplementoNeto = importeComplementoNeto / (1 - porcentajeCC - porcentajeDesempleo - porcentajeFormacionProfesional - porcentajeFogasa - porcentajeIRPF - porcentajeIRPFEspecie);
            }

            return brutoComplementoNeto;
        }

        /// <summary>
        /// Obtiene el descuento de un importe en función de si descuenta o no y de su porcentaje de contingencias correspondiente
        /// </summary>
        /// <param name="descuenta">Indica si se debe realizar o no el descuento</param>
        /// <param name="porcentajeContingencias">Porcentaje de contingencias aplicables</param>
        /// <param name="importe">Importe</param>
        /// <returns></returns>
        private decimal GetDescuento(bool descuenta, decimal porcentajeContingencias, decimal importe)
        {
            // Returns rate times amount when descuenta is true and 0 otherwise, for example 0.05 *
            // 1000 = 50. The result is not rounded here; callers round with Redondear.
            decimal resultado = 0;

            if (!descuenta)
            {
                resultado = 0;
            }
            else
            {
                resultado = porcentajeContingencias * importe;
            }

            return resultado;
        }

        /// <summary>
        /// Método necesario para calcular la diferencia del jugo de bases
        /// </summary>
        /// <param name="importeComplementoNeto">Importe del complemento neto inicial para el cálculo del bruto</param>
        /// <param name="calculoBase">Cálculo información base</param>
        /// <param name="pagaExtra">Indica si es calculo de la paga extra</param>
        /// <returns></returns>
        private decimal GetDiferenciaLiquidoRespectoComplementoNeto(decimal importeComplementoNeto, CalculoNominaBase calculoBase, bool pagaExtra = false)
        {
            // Returns 0 unless the calculation is being saved and every associated concept is
            // present. Otherwise it compares the target net with a simulated payroll's net and
            // returns the gap to add to the gross.
            decimal diferencia = 0m;

            if (calculoBase.Guardar && EstanTodosLosConceptosAsociados(calculoBase))
            {
                // The simulation with variations is rebuilt when it is absent, and also every time
                // an IT calculation exists.
                if (calculoBase.NominaSimuladaConVariaciones == null || calculoBase.CalculoPrestacionesIT != null)
                {
                    calculoBase.CalcularNominaSimuladaConVariaciones(calculoBase, true, false, true);
                }


                // For an extra pay, accrued amounts and deductions come from the first extra-pay
                // receipt, or 0 when the list is null, so a non-null list is expected to hold a
                // receipt. Otherwise they come from all payroll lines, each rounded.
                decimal totalDevengos = !pagaExtra ? calculoBase.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.Sum(x => x.Devengo.Redondear())
                 : (calculoBase.NominaSimuladaConVariaciones.Nomina.RecibosPagaExtra != null) ?
                 calculoBase.NominaSimuladaConVariaciones.Nomina.RecibosPagaExtra.FirstOrDefault().ConceptosSalariales.Sum(x => x.Devengo.Redondear()) : 0;

                decimal totalDeducciones = !pagaExtra ? calculoBase.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.Sum(x => x.Deduccion.Redondear())
                : (calculoBase.NominaSimuladaConVariaciones.Nomina.RecibosPagaExtra != null) ?
                    calculoBase.NominaSimuladaConVariaciones.Nomina.RecibosPagaExtra.FirstOrDefault().ConceptosSalariales.Sum(x => x.Deduccion.Redondear()) : 0;

                decimal totalDeudas = calculoBase.NominaSimuladaConVariaciones.Nomina.ImporteDescontadoDeudas;
                // The simulated net is accrued amounts minus deductions plus
                // ImporteDescontadoDeudas.
                var liquido = totalDevengos - totalDeducciones + totalDeudas;
                // For an extra pay, the target is the concept's own Importe instead of the net
                // passed in.
                var diferenciaLiquido = !pagaExtra ? importeComplementoNeto - liquido : concepto.Importe - liquido;
                // A gap of up to 0.20 is always accepted, so a target of 1000 against a simulated
                // net of 999.85 yields a correction of 0.15.
                decimal margenError = 0.2m; // se acepta un margen de error de 20 céntimos
                decimal deduccionesHorasExtra = 0m;

                // Nothing is corrected when the simulated net is not positive or already equals
                // the target.
                if (liquido > 0  && diferenciaLiquido != 0)
                {
                    //25/09/2014 - 12654 - Tocamos la diferencia si hay deducciones
                    if (Math.Abs(diferenciaLiquido) <= margenError ||
                        (calculoBase.NominaSimuladaConVariaciones.ExcesoBCCTramo1 > 0 &&
                         calculoBase.NominaSimuladaConVariaciones.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1 > 0) ||
                        (calculoBase.NominaSimuladaConVariaciones.ExcesoBCCTramo2 > 0 &&
                         calculoBase.NominaSimuladaConVariaciones.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2 > 0) ||
                        (calculoBase.NominaSimuladaConVariaciones.ExcesoBCCTramo3 > 0 &&
                         calculoBase.NominaSimuladaConVariaciones.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3 > 0) || Math.Abs(diferenciaLiquido) > 0 &&
                        calculoBase.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones) && calculoBase.CalculoPrestacionesIT != null)
                    {
                        // The gap is accepted within the margin, when any solidarity tranche has
                        // excess BCC with a worker rate, or, for any non-zero gap, under the
                        // guarantee particularity with an IT calculation. It is then treated as
                        // extra gross: it is added to accrued amounts, and linked deduction lines
                        // are recomputed on their amount plus the gap.
                        diferencia = diferenciaLiquido;
                        totalDevengos += diferenciaLiquido;

                        if (concepto.TributaIRPFTrabajadorOrCentro)
                        {
                            // Line "420" is recharged at the current IRPF rate on its amount plus
                            // the gap, replacing its old deduction. For example, a gap of 5 on
                            // 1000 at 10 percent gives 100.50.
                            var conceptoIRPF = calculoBase.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == "420");

                            if (conceptoIRPF != null)
                            {
                                totalDeducciones -= conceptoIRPF.Deduccion;
                                totalDeducciones += (calculoBase.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100m * (conceptoIRPF.Importe + diferenciaLiquido)).Redondear();
                            }
                        }

                        if (concepto.ContigenciasComunesTrabajadorOrCentro && !pagaExtra)
                        {
                            // CC-side lines use their own Cantidad as a percentage, so Cantidad 5
                            // on 1000 + 5 gives 50.25. None of these lines are touched for an
                            // extra pay.
                            var conceptoCC = calculoBase.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == "400");

                            if (conceptoCC != null)
                            {
                                totalDeducciones -= conceptoCC.Deduccion;
                                totalDeducciones += (conceptoCC.Cantidad / 100m * (conceptoCC.Importe + diferenciaLiquido)).Redondear();
                            }

                            var conceptoExtraPrincipal = calculoBase.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == "430");

                            if (conceptoExtraPrincipal != null)
                            {
                                totalDeducciones -= conceptoExtraPrincipal.Deduccion;
                                totalDeducciones += (conceptoExtraPrincipal.Cantidad / 100m * (conceptoExtraPrincipal.Importe + diferenciaLiquido)).Redondear();
                            }

                            var conceptoExtraSecundario = calculoBase.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == "432");

                            if (conceptoExtraSecundario != null)
                            {
                                // Deductions of lines "432", "433" and "434" are also collected in
                                // deduccionesHorasExtra for the check that decides the second
                                // pass.
                                deduccionesHorasExtra += conceptoExtraSecundario.Deduccion;
                                totalDeducciones -= conceptoExtraSecundario.Deduccion;
                                totalDeducciones += (conceptoExtraSecundario.Cantidad / 100m * (conceptoExtraSecundario.Importe + diferenciaLiquido)).Redondear();
                            }

                            var conceptoExtraPrincipalEstructural = calculoBase.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == "433");

                            if (conceptoExtraPrincipalEstructural != null)
                            {
                                deduccionesHorasExtra += conceptoExtraPrincipalEstructural.Deduccion;
                                totalDeducciones -= conceptoExtraPrincipalEstructural.Deduccion;
                                totalDeducciones += (conceptoExtraPrincipalEstructural.Cantidad / 100m * (conceptoExtraPrincipalEstructural.Importe + diferenciaLiquido)).Redondear();
                            }

                            var conceptoExtraSecundarioEstructural = calculoBase.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == "434");

                            if (conceptoExtraSecundarioEstructural != null)
                            {
                                deduccionesHorasExtra += conceptoExtraSecundarioEstructural.Deduccion;
                                totalDeducciones -= conceptoExtraSecundarioEstructural.Deduccion;
                                totalDeducciones += (conceptoExtraSecundarioEstructural.Cantidad / 100m * (conceptoExtraSecundarioEstructural.Importe + diferenciaLiquido)).Redondear();
                            }
                        }

                        if (concepto.ContingenciasProfesionalesTrabajadorOrCentro && !pagaExtra)
                        {
                            // CP-side lines "402" and "401" are recharged the same way, also only
                            // outside extra pays.
                            var conceptoCP = calculoBase.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == "402");

                            if (conceptoCP != null)
                            {
                                totalDeducciones -= conceptoCP.Deduccion;
                                totalDeducciones += (conceptoCP.Cantidad / 100m * (conceptoCP.Importe + diferenciaLiquido)).Redondear();
                            }

                            var conceptoExtraDesempleo = calculoBase.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == "401");

                            if (conceptoExtraDesempleo != null)
                            {
                                totalDeducciones -= conceptoExtraDesempleo.Deduccion;
                                totalDeducciones += (conceptoExtraDesempleo.Cantidad / 100m * (conceptoExtraDesempleo.Importe + diferenciaLiquido)).Redondear();
                            }
                        }

                        // The second pass runs unless overtime deductions were found and equal the
                        // gap exactly. It recomputes the net with the adjusted deductions, and if
                        // the new gap passes the same test it is added to diferencia.
                        if (deduccionesHorasExtra == 0 || (deduccionesHorasExtra > 0 && diferenciaLiquido != deduccionesHorasExtra))
                        {
                            liquido = totalDevengos - totalDeducciones + totalDeudas;
                            diferenciaLiquido = importeComplementoNeto - liquido;

                            //25/09/2014 - 12654 - Tocamos la diferencia si hay deducciones
                            if (Math.Abs(diferenciaLiquido) <= margenError ||
                                (calculoBase.NominaSimuladaConVariaciones.ExcesoBCCTramo1 > 0 &&
                                 calculoBase.NominaSimuladaConVariaciones.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1 > 0) ||
                                (calculoBase.NominaSimuladaConVariaciones.ExcesoBCCTramo2 > 0 &&
                                 calculoBase.NominaSimuladaConVariaciones.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2 > 0) ||
                                (calculoBase.NominaSimuladaConVariaciones.ExcesoBCCTramo3 > 0 &&
                                 calculoBase.NominaSimuladaConVariaciones.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3 > 0) || Math.Abs(diferenciaLiquido) > 0 &&
                                calculoBase.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones) && calculoBase.CalculoPrestacionesIT != null)
                            {
                                diferencia += diferenciaLiquido;
                            }
                        }

                        //09/10/2014 #5368 - El line de cuadres para complemento pagas extras se ha sobretensado con el valor total de diferencia. Procedemos a hacer una regla de 3, según los días naturales de la paga y la cantidad de días pagados.
                        diferencia = diferencia != 0 && pagaExtra &&
                                     calculoBase.NominaSimuladaConVariaciones.Nomina.RecibosPagaExtra != null &&
                                     calculoBase.NominaSimuladaConVariaciones.Nomina.RecibosPagaExtra.FirstOrDefault().NumeroDias.Safe() > 0
                            ? diferencia / calculoBase.NominaSimuladaConVariaciones.Nomina.RecibosPagaExtra.FirstOrDefault().NumeroDias.Safe()
                            : diferencia;
                    }
                }
            }

            // For an extra pay whose first receipt has a positive NumeroDias, a non-zero
            // diferencia has already been divided by that day count, so for example 3.00 over 30
            // days becomes 0.10.
            return diferencia;
        }

        #endregion
    }
}
