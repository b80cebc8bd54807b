/*
 * Builds the severance (finiquito) receipt for a payroll calculation and adds pension-plan salary
 * concepts and reductions. CalcularYAnyadirFiniquito makes sure the shared CalculoFiniquito result
 * exists, creating it through CrearFiniquito when needed. It then builds a receipt and fills it
 * through AnyadirConceptosFiniquito, whose shown helpers read their amounts from that stored
 * result. It attaches the receipt to Nomina, adds contribution tramos when bases apply, and
 * records the calculation in the payroll history. The pension-plan helpers run on their own: one
 * adds missing plan concepts to ConceptosSalariales, and the other turns each plan's reduction
 * into a bonus on a Sueldo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Domain.Business;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        #region Métodos

        /// <summary>
        /// Método que nos calcula los conceptos para el finiquito.
        /// </summary>
        private void CalcularYAnyadirFiniquito()
        {
            // An existing CalculoFiniquito is reused as it is, so the settlement amounts are
            // computed only when nothing has been stored yet.
            if (CalculoFiniquito == null)
            {
                CrearFiniquito();
            }

            // By this point CalculoFiniquito is set, which matters because the concept helpers
            // called next read their amounts from it.
            ReciboFiniquito fin = NominasFactory.CrearReciboFiniquito(this, Ficha.DatosContrato);
            AnyadirConceptosFiniquito(fin);
            Nomina.WithReciboFiniquito(fin);

            // Tramos are added only when contribution bases apply. A null result from
            // GenerarTramos is skipped rather than treated as an error.
            if (AplicaBasesCotizacion())
            {
                IEnumerable<Tramo> tramos = CalculoFiniquito.GenerarTramos();
                if (tramos != null)
                {
                    foreach (Tramo tramo in tramos)
                    {
                        Nomina.AnyadirTramo(tramo);
                    }
                }
            }

            // Without DatosCalculoNomina the history entry is skipped and no error is raised.
            if (Nomina.DatosCalculoNomina != null)
            {
                Nomina.DatosCalculoNomina.AnyadirHistoricoCalculoFiniquitos(CalculoFiniquito);
            }
        }

        private void CrearFiniquito()
        {
            // Concept 36 is fetched first but checked for null last, so a missing 53 or 213 is
            // reported before a missing 36.
            var conceptoSalarial36 = ObtenerConceptoSalarialPorCodigo(36);

            ConceptoSalarial conceptoSalarialAdvertenciaDespido = null;
            // When both notice flags are set, 53 must still exist, but the lookup for 213 below
            // replaces it. Only the worker's notice concept then reaches CalculoFiniquitos.
            if (Ficha.DatosContrato.DatosBaja.EsEmpresaFaltaPreaviso)
            {
                conceptoSalarialAdvertenciaDespido = ObtenerConceptoSalarialPorCodigo(53);

                if (conceptoSalarialAdvertenciaDespido == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoExisteConcepto53CalcularFiniquito"));
                }
            }
            if (Ficha.DatosContrato.DatosBaja.EsTrabajadorFaltaPreaviso)
            {
                conceptoSalarialAdvertenciaDespido = ObtenerConceptoSalarialPorCodigo(213);

                if (conceptoSalarialAdvertenciaDespido == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoExisteConcepto213CalcularFiniquito"));
                }
            }

            if (conceptoSalarial36 == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoExisteConcepto36CalcularFiniquito"));
            }



            // conceptoSalarialAdvertenciaDespido stays null when neither notice flag is set. The
            // result of CalcularImportes becomes the shared state for every helper below.
            this.CalculoFiniquito = new CalculoFiniquitos(this, conceptoSalarial36, conceptoSalarialAdvertenciaDespido).CalcularImportes();
        }

        private void AnyadirConceptosFiniquito(Sueldo sueldo)
        {
            // Earnings and deductions are added first. The IRPF base is set after them, and the
            // variations run last so they act on concepts that are already on the receipt.
            AnyadirConceptosVacacionesNoDistrutadas(sueldo);
            AnyadirConceptosPPE(sueldo);
            AnyadirConceptosPagasExtraPorFiniquito(sueldo);
            AnyadirConceptosIndeminizacionFiniquito(sueldo);
            AnyadirConceptosFaltaPreaviso(sueldo);
            AnyadirConceptoExcesoVacacionesDisfrutadas(sueldo);
            // Deducciones generales
            AnyadirIRPF(sueldo);

            AplicarVariacionesImporteConceptosCalculados(sueldo);
            AplicarVariacionesConceptoIRPF(sueldo);
        }

        private void AnyadirIRPF(Sueldo finiquito)
        {
            // BaseIrpf is overwritten with the settlement's IRPF amount rather than added to any
            // earlier value.
            finiquito.BaseIrpf = this.CalculoFiniquito.ImporteIRPF;
        }

        private void AnyadirConceptosIndeminizacionFiniquito(Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo finiquito)
        {
            // With no settlement result, nothing is added.
            if (this.CalculoFiniquito == null)
            {
                return;
            }

            // If concept 41 is missing from the lookup, the method returns before concept 42 and
            // the IRPF deduction are considered.
            ConceptoSalarial conceptoSalarial41 = ObtenerConceptoSalarialPorCodigo(41);
            if (conceptoSalarial41 == null)
            {
                return;
            }

            Concepto concepto41 = ConceptoCalculatorFactory.ObtenerCalculadorPorCodigo(conceptoSalarial41).CrearConcepto(this);
            AnyadirConceptoSeguridadSocial(concepto41, finiquito);

            // Concept 42 applies when there is a taxable indemnity, an unpaid-vacation concept, or
            // a special salary concept with code 42.
            if (this.CalculoFiniquito.HasIndemnizacionTributable || this.CalculoFiniquito.ConceptoVacacionesNoDisfrutadas != null || (HasConceptosSalarialesEspeciales && ConceptosSalarialesEspeciales.Any(x => x.Concepto.Codigo == 42)))
            {
                ConceptoSalarial conceptoSalarial42 = ObtenerConceptoSalarialPorCodigo(42);

                if (conceptoSalarial42 == null)
                {
                    // A missing concept 42 also skips the IRPF deduction below.
                    return;
                }

                Concepto concepto42 = ConceptoCalculatorFactory.ObtenerCalculadorPorCodigo(conceptoSalarial42).CrearConcepto(this);
                AnyadirConceptoSeguridadSocial(concepto42, finiquito);

                ConceptoSalarial conceptoDeduccionIRPF = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionIRPFFiniquito);
                // The deduction uses the settlement IRPF percentage on
                // ImporteIRPFSinPagasExtrasPendiente. Pending extra payments get their own
                // deductions, each on its own Importe, in AnyadirConceptosPagasExtraPorFiniquito.
                AnyadirConceptoDeduccionSeguridadSocial(conceptoDeduccionIRPF.Descripcion, conceptoDeduccionIRPF.Codigo.ToString(), GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFFiniquito.GetIntValue()), this.CalculoFiniquito.ImporteIRPFSinPagasExtrasPendiente, false, TipoConceptoEnum.PorcentajeIRPF, finiquito, true);
            }
        }

        /// <summary>
        /// Concepto de pagas extra por finiquito
        /// </summary>
        private void AnyadirConceptosPagasExtraPorFiniquito(Sueldo finiquito)
        {
            if (this.CalculoFiniquito == null)
            {
                return;
            }

            if (this.CalculoFiniquito.PagasExtrasNoDistribuidasPendientePago == null)
            {
                return;
            }

            // Each pending extra payment produces an earnings concept and a matching IRPF
            // deduction on the same amount. For example, a paga named Verano with Importe 800
            // yields an 800 concept and a "DCTO IRPF Verano" deduction on a base of 800. The
            // deduction code comes from ReciboPagaExtra for that paga's code.
            foreach (ImportePendientePagaExtra pagaExtraPendiente in this.CalculoFiniquito.PagasExtrasNoDistribuidasPendientePago)
            {
                Concepto conceptoPagaExtra = CrearConceptoPagaExtra(pagaExtraPendiente.PagaExtra, pagaExtraPendiente.Importe, DistribucionPagasExtra.AbonarEnSuPeriodo);
                AnyadirConceptoSeguridadSocial(conceptoPagaExtra, finiquito);

                string codigoConceptoDtoIRPF = ReciboPagaExtra.GetCodigoConceptoDtoIRPF(pagaExtraPendiente.PagaExtra.Codigo);
                AnyadirConceptoDeduccionSeguridadSocial(
                                string.Format("DCTO IRPF {0}", pagaExtraPendiente.PagaExtra.Nombre),
                                codigoConceptoDtoIRPF,
                                GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFFiniquito.GetIntValue()), pagaExtraPendiente.Importe, false, TipoConceptoEnum.PorcentajeIRPF, finiquito, true);
            }
        }

        public virtual void AnyadirConceptosVacacionesNoDistrutadas(Sueldo finiquito)
        {
            #region Conceptos vacaciones

            // Nothing is added unless the settlement produced an unpaid-vacation concept.
            if (this.CalculoFiniquito.ConceptoVacacionesNoDisfrutadas != null)
            {
                // The unit price is the amount divided by the days, rounded. For example, 450 over
                // 15 days gives 30. Zero or negative days give 0, which avoids dividing by zero.
                decimal importeUnitario = this.DiasVacacionesNoDisfrutadas > decimal.Zero ? (this.ImporteVacacionesNoDisfrutadas / this.DiasVacacionesNoDisfrutadas).Redondear() : 0;
                Concepto conceptoVacaciones = CrearConcepto(36.ToString(), "Vacaciones No Disfrutadas", this.DiasVacacionesNoDisfrutadas, importeUnitario, this.ImporteVacacionesNoDisfrutadas, 0, false, false);
                AnyadirConceptoSeguridadSocial(conceptoVacaciones, finiquito);

                decimal importeBaseCC = 0;
                decimal importeBasePP = 0;
                // With fewer than one unpaid vacation day, both bases stay 0, and the contribution
                // hook below receives zero bases.
                if (CalculoFiniquito.VacacionesNoDisfrutadas >= 1)
                {
                    // The pension-plan branch runs only when the worker has at least one plan.
                    if (this.PlanesPension != null && this.PlanesPension.Count > 0)
                    {
                        importeBaseCC = CalculoFiniquito.ImporteVacacionesNormalizadoCCSinPPE;
                        importeBasePP = CalculoFiniquito.ImporteVacacionesNormalizadoCP;
                        // Selects the worker's pension-plan salary concepts whose code matches a
                        // worker-contribution concept of a plan whose managing entity is
                        // T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE.
                        IEnumerable<ConceptoSalarialTrabajador> ppeVacaciones = this.ConceptosSalariales.Where(x=>x.ConceptoSalarialMaestro.PlanPensiones && (this.PlanesPension.Where(plan => plan.PlanPensionEmpresa.PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE).Any(y => y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Trabajador && z.ConceptoSalarial.Codigo == x.ConceptoSalarialMaestro.Codigo))));
                        decimal totalPPEVacaciones = 0;
                        foreach (ConceptoSalarialTrabajador  conceptoPtrabajador in ppeVacaciones)
                        {
                            if (conceptoPtrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.PG)
                            {
                                // Only PG concepts count, and their Importe is used as a
                                // percentage of the base. For example, 2 on a base of 1500 adds 30
                                // to the quota.
                                totalPPEVacaciones += (conceptoPtrabajador.Importe * importeBaseCC / 100).Redondear();
                            }
                        }
                        this.CalculoFiniquito.CuotaPPEVacacionesNoDisfrutadas = totalPPEVacaciones;
                        // BCCSinPPE keeps the base without the plan contribution, because
                        // importeBaseCC is replaced right after this.
                        finiquito.BCCSinPPE = importeBaseCC;
                    }
                    // Whether or not there are plans, the base passed on becomes
                    // ImporteVacacionesNormalizadoCC. The plan-free value survives only in
                    // BCCSinPPE and in the quota computed above.
                    importeBaseCC = CalculoFiniquito.ImporteVacacionesNormalizadoCC;
                    importeBasePP = CalculoFiniquito.ImporteVacacionesNormalizadoCP;
                }

                // The hook runs whenever the vacation concept exists, including when both bases
                // are zero.
                OnAplicarPorcentajesDeCotizacionVacacionesNoDisfrutadas(finiquito, importeBaseCC, importeBasePP);
            }
            #endregion
        }

        /// <summary>
        /// Adds to ConceptosSalariales every concept of the worker's plans that the worker does not
        /// already have, taking the master concept from the collective agreement. Plans without
        /// PlanPensionEmpresa, PlanPension or a concept list are skipped.
        /// </summary>
        private void AnyadirConceptosSalarialTrabajadorPlanesPension()
        {
            if (HasPlanesPension)
            {
                foreach (PlanPensionTrabajador planPrincipal in this.PlanesPension)
                {
                    if (planPrincipal.PlanPensionEmpresa != null &&
                        planPrincipal.PlanPensionEmpresa.PlanPension != null)
                    {
                        IList<ConceptoSalarialPlanPension> conceptosPlanesPension = planPrincipal.PlanPensionEmpresa.PlanPension.Conceptos;

                        if (conceptosPlanesPension != null)
                        {
                            foreach (var conceptoPlan in conceptosPlanesPension)
                            {
                                // The check runs against the live list, so a concept code shared
                                // by several plans is added only once.
                                if (!this.ConceptosSalariales.Any(x => x.ConceptoSalarialMaestro.Codigo == conceptoPlan.ConceptoSalarial.Codigo))
                                {
                                    ConceptoSalarial conceptoP = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.FirstOrDefault(x => x.Codigo == conceptoPlan.ConceptoSalarial.Codigo);
                                    if (conceptoP != null)
                                    {
                                        decimal? porcentajeReduccionCC = Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios;
                                        decimal? importeReducido = null;
                                        // A reduced amount is computed only when the salary
                                        // reduction percentage is positive and the calculation key
                                        // is none of the excluded ones. For example, an Importe of
                                        // 200 with a 10 percent reduction gives 20. In all other
                                        // cases importeReducido stays null.
                                        if (porcentajeReduccionCC != null && porcentajeReduccionCC.Value > 0 && conceptoPlan.ClaveCalculo != ClaveCalculoConceptoSalarial.P && conceptoPlan.ClaveCalculo != ClaveCalculoConceptoSalarial.H &&
                                            conceptoPlan.ClaveCalculo != ClaveCalculoConceptoSalarial.L && conceptoPlan.ClaveCalculo != ClaveCalculoConceptoSalarial.LF &&
                                            conceptoPlan.ClaveCalculo != ClaveCalculoConceptoSalarial.LFN && conceptoPlan.ClaveCalculo != ClaveCalculoConceptoSalarial.PG && conceptoPlan.ClaveCalculo != ClaveCalculoConceptoSalarial.HM && conceptoPlan.ClaveCalculo != ClaveCalculoConceptoSalarial.EX)
                                        {
                                            importeReducido = (conceptoPlan.Importe * (porcentajeReduccionCC.Value / 100)).Redondear();
                                        }
                                        ConceptoSalarialTrabajador conceptoTrabajador = Factories.Trabajadores.TrabajadorFactory.CreateConceptoSalarialTrabajador(conceptoP, conceptoPlan.ClaveCalculo, conceptoPlan.Importe, importeReducido, conceptoPlan.Formula);
                                        // Each associated concept is copied from the worker's
                                        // existing concept with the same code. Associated codes
                                        // the worker lacks are skipped.
                                        if ((conceptoPlan.ConceptosAsociados != null) && (conceptoPlan.ConceptosAsociados.Count > 0))
                                        {
                                            foreach (var conceptoAsociadoPlan in conceptoPlan.ConceptosAsociados)
                                            {
                                                ConceptoSalarialTrabajador tempCon = this.ConceptosSalariales.FirstOrDefault(x => x.ConceptoSalarialMaestro.Codigo == conceptoAsociadoPlan.ConceptoSalarial.Codigo);
                                                if (tempCon != null)
                                                {
                                                    ConceptoSalarialTrabajador newTempCon = Factories.Trabajadores.TrabajadorFactory.CreateConceptoSalarialTrabajador(tempCon.ConceptoSalarialMaestro, tempCon.ClaveCalculo, tempCon.ImporteInformado, tempCon.ImporteReducido, tempCon.Formula);
                                                    conceptoTrabajador.AddConceptoAsociado(newTempCon);
                                                }
                                            }
                                        }
                                        // The new concept is added before
                                        // AnyadirConceptosEnEspecie, which receives the updated
                                        // list.
                                        ConceptosSalariales.Add(conceptoTrabajador);
                                        AnyadirConceptosEnEspecie(conceptoTrabajador, this.ConceptosSalariales);
                                    }
                                    else
                                    {
                                        // A plan concept that is missing from the collective
                                        // agreement stops the whole process with an error.
                                        throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("ConceptoXPlanPensionesNoDefinidoConvenioEmpresa"), conceptoPlan.ConceptoSalarial.Codigo, conceptoPlan.ConceptoSalarial.Descripcion));
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

        public void CalcularReduccionPlanesPension(Sueldo sueldo)
        {
            // Calcular reducción de los planes de pensiones
            foreach (PlanPensionTrabajador planTrabajador in this.PlanesPension)
            {
                // A calculator is obtained for each plan and applied in the order of
                // PlanesPension.
                IPlanPensionCalculator planPensionCalculator = PlanPensionCalculatorFactory.ObtenerCalculador(planTrabajador);

                // Calcular reducción plan de pensiones
                CalcularReduccionPlanPension(planPensionCalculator, sueldo);
            }
        }

        protected void CalcularReduccionPlanPension(IPlanPensionCalculator calculator, Sueldo sueldo)
        {
            // Guards against a factory that returns no calculator for a plan.
            if (calculator == null)
            {
                throw new ArgumentNullException("calculator (Bonificación)");
            }

            if (calculator.Aplica(this, sueldo))
            {
                BonificacionNomina reduccionPlanPension=calculator.CalcularReduccionPlanPension(this);
                // Only reductions with a positive amount become bonuses. They are added against
                // the payroll's current tramos, so the tramos should already exist when this runs.
                if (reduccionPlanPension != null && reduccionPlanPension.Importe > 0)
                {
                    sueldo.AnyadirBonificacion(reduccionPlanPension, Nomina.Tramos, this);
                }
            }
        }

        #endregion
    }
}
