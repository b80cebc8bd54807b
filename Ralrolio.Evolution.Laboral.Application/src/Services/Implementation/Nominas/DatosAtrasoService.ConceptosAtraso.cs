/*
 * Works out the salary lines and amounts of a payroll arrear by comparing a simulated payroll
 * calculation with the payslip already calculated. GetConceptosSalarialNominaAtraso builds the
 * per-concept differences, folding extra-payment receipts under a single arrear code.
 * DescontarConceptosAtrasosAnteriores then lowers those lines in place by the amounts of arrears
 * already produced. The other helpers add up devengo minus deducción over payslips or arrears,
 * keeping the lines that contribute to common or professional contingencies or are taxed in IRPF,
 * plus the prorata where it applies. GetConceptosIncluidosExcluidos turns include and exclude
 * settings from DTOs into master concept entities.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
         #region "Métodos Privados

        private decimal GetBrutoCotizableAtrasoCP(CalculoNominaBase calculoSimulado, IList<ConceptoSalarialNomina> conceptosAtraso, decimal importePagasDistribuidas, decimal importeProrrata)
        {
            decimal resultado;
            // This query runs again for every arrear line inside Any. The master code is compared
            // as a string against the line code.
            var conceptos = calculoSimulado.ConceptosSalariales.Where(x => x.ContigenciasComunesTrabajadorOrCentro);

            // Arrear lines whose code matches no flagged concept are ignored, so an empty or
            // unmatched list yields 0 before the extras are added.
            resultado = conceptosAtraso.Where(x => conceptos.Any(c => c.ConceptoSalarialMaestro.Codigo.ToString() == x.Codigo)).Sum(x => x.Devengo);
            resultado -= conceptosAtraso.Where(x => conceptos.Any(c => c.ConceptoSalarialMaestro.Codigo.ToString() == x.Codigo)).Sum(x => x.Deduccion);
            // Sumamos  el importe de las Pagas Distribuidas que también se tiene en cuenta en el bruto ya que no siempre va a venir dado en el Concepto Salarial
            // Aunque el trabajador no recibió toda la trancha llevó a cabo el trabajo por valor de esta paga, por eso le suponemos el 100% de la distribución
            if (importePagasDistribuidas > 0)
                resultado += importePagasDistribuidas;

            // Sumamos el importe de la Prórrata ya que aunque no venga calculada en el Concepto Salarial el trabajador prestó su trabajo por valor de esta paga, por eso le suponemos el 100% del importe de la prórrata
            if (importeProrrata > 0)
                resultado += importeProrrata;

            return resultado;
        }
        /// <summary>
        /// For each payslip or arrear, adds devengo minus deducción of the ConceptoSalarialNomina
        /// lines that the Sueldo itself reports as contributing to common contingencies. Items of
        /// other types and a null Conceptos are skipped. The prorata is added at the end.
        /// </summary>
        private static decimal GetImporteBrutoContingenciasComunes<TSueldo>(IList<TSueldo> sueldos)
            where TSueldo : Sueldo
        {
            decimal result = 0;
            decimal importeEspecie = 0;
            decimal importeProrrata = 0;
            foreach (TSueldo sueldo in sueldos)
            {
                if (sueldo.Conceptos != null)
                {
                    foreach (ConceptoSalarialNomina conceptoSalarial in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
                    {
                        var cotizaConceptoSalarial = sueldo.CotizaContigenciasComunes(conceptoSalarial);
                        if (cotizaConceptoSalarial)
                        {
                            result += (conceptoSalarial.Devengo - conceptoSalarial.Deduccion);
                        }
                    }
                }
                // The prorata depends on the type argument, not on the runtime type. Nomina adds
                // ImporteProrrata, Atraso adds ImporteProrrataAtraso, and any other Sueldo type
                // adds nothing. So a call with IList<Sueldo> holding Nomina objects adds no
                // prorata.
                if (typeof(TSueldo) == typeof(Nomina))
                {
                    var nomina = sueldo as Nomina;
                    importeProrrata += nomina.ImporteProrrata;
                }
                else if (typeof(TSueldo) == typeof(Atraso))
                {
                    var nomina = sueldo as Atraso;
                    importeProrrata += nomina.ImporteProrrataAtraso;
                }

            }
            result += importeEspecie + importeProrrata;
            return result;
        }
        /// <summary>
        /// Same loop as the common-contingencies sum but tested with
        /// CotizaContigenciasProfesionales. Example: two payslips, each with a contributing line of
        /// 1000 devengo and 50 deducción and a prorata of 100, give 2 × 950 + 200 = 2100.
        /// </summary>
        private static decimal GetImporteBrutoContingenciasProfesionales<TSueldo>(IList<TSueldo> sueldos)
            where TSueldo : Sueldo
        {
            decimal result = 0;
            decimal importeEspecie = 0;
            decimal importeProrrata = 0;
            foreach (TSueldo sueldo in sueldos)
            {
                if (sueldo.Conceptos != null)
                {
                    foreach (ConceptoSalarialNomina conceptoSalarial in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
                    {
                        var cotizaConceptoSalarial = sueldo.CotizaContigenciasProfesionales(conceptoSalarial);
                        if (cotizaConceptoSalarial)
                        {
                            result += (conceptoSalarial.Devengo - conceptoSalarial.Deduccion);
                        }
                    }
                }
                if (typeof(TSueldo) == typeof(Nomina))
                {
                    var nomina = sueldo as Nomina;
                    importeProrrata += nomina.ImporteProrrata;
                }
                else if (typeof(TSueldo) == typeof(Atraso))
                {
                    var nomina = sueldo as Atraso;
                    importeProrrata += nomina.ImporteProrrataAtraso;
                }
            }
            result += importeEspecie + importeProrrata;
            return result;
        }
        /// <summary>
        /// Sums the net of the lines the Sueldo reports as taxed in IRPF in kind. No prorata is
        /// added, and an empty list or lines with null Conceptos give 0.
        /// </summary>
        private decimal GetBaseRetribucionesEnEspecie<TSueldo>(IList<TSueldo> sueldos)
            where TSueldo : Sueldo
        {
            decimal baeEnEspecie = 0;
            foreach (TSueldo sueldo in sueldos)
            {
                if (sueldo.Conceptos != null)
                {
                    foreach (ConceptoSalarialNomina conceptoSalarial in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
                    {
                        var tributaIRPFEnEspecie = sueldo.TributaIRPFEnEspecie(conceptoSalarial);
                        if (tributaIRPFEnEspecie)
                        {
                            baeEnEspecie += conceptoSalarial.Devengo - conceptoSalarial.Deduccion;
                        }
                    }
                }
            }
            return baeEnEspecie;
        }
        /// <summary>
        /// Same loop with the TributaIRPF test. Its result is worked out separately from the
        /// in-kind base, since each applies its own per-line check.
        /// </summary>
        private decimal GetBaseRetribuciones<TSueldo>(IList<TSueldo> sueldos)
            where TSueldo : Sueldo
        {
            decimal baseRetribuciones = 0;
            foreach (TSueldo sueldo in sueldos)
            {
                if (sueldo.Conceptos != null)
                {
                    foreach (ConceptoSalarialNomina conceptoSalarial in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
                    {
                        var tributaIRPF = sueldo.TributaIRPF(conceptoSalarial);
                        if (tributaIRPF)
                        {
                            baseRetribuciones += (conceptoSalarial.Devengo - conceptoSalarial.Deduccion);
                        }
                    }
                }
            }
            return baseRetribuciones;
        }

        /// <summary>
        /// Returns the arrear lines as simulated amount minus calculated amount per concept code,
        /// first for payslip lines and then for extra-payment receipts. The result is a new list.
        /// The tratarImportesNegativos flag controls both the handling of decreases and the final
        /// net check on payslip lines.
        /// </summary>
        private IList<ConceptoSalarialNomina> GetConceptosSalarialNominaAtraso(CalculoNominaBase calculoSimulado, Nomina nominaCalculada, bool tratarImportesNegativos = true)
        {
            IList<ConceptoSalarialNomina> conceptosSalarialNominaAtraso = new List<ConceptoSalarialNomina>();

            #region Conceptos salariales de la Nómina

            // Walks the simulated payslip. HorasEfectivas and the deductions the arrear works out
            // again are skipped, so they never appear as differences.
            foreach (var conceptoSalarialNomina in calculoSimulado.Nomina.ConceptosSalariales)
            {
                // The withholdings the arrear works out itself on its own bases (contributions and
                // IRPF: GetDtoCC, GetDtoCP, GetDtoHorasExtra..., GetDtoIRPF...) are not copied.
                if (conceptoSalarialNomina.Codigo != ((int)ConceptosNominaEnum.HorasEfectivas).ToString() && !EsDeduccionDelAtraso(conceptoSalarialNomina))
                {
                    // A code absent from the calculated payslip is compared against 0, so the
                    // whole simulated amount becomes arrear. If a code repeats, the first line
                    // with it is used.
                    var conceptoNominaCalculada = nominaCalculada.ConceptosSalariales.Where(x => x.Codigo == conceptoSalarialNomina.Codigo).FirstOrDefault();
                    // Looks the simulated line up again by its own code in the same collection.
                    // Every occurrence of a repeated code therefore takes the first line's
                    // amounts, and the lookup finds at least the current line.
                    var conceptoSalarialNominaSimulada = calculoSimulado.Nomina.ConceptosSalariales.Where(x => x.Codigo == conceptoSalarialNomina.Codigo).FirstOrDefault();

                    if (conceptoSalarialNominaSimulada != null)
                    {
                        // Only Devengo and Deduccion of the clone are overwritten with the
                        // differences; its other data comes from the simulated line.
                        var conceptoSalarialNominaAtraso = (conceptoSalarialNominaSimulada).Clone();
                        // Example: simulated 1200 against calculated 1000 gives 200; against
                        // calculated 1300 it gives -100.
                        conceptoSalarialNominaAtraso.Devengo = (conceptoSalarialNominaSimulada.Devengo - (conceptoNominaCalculada != null ? conceptoNominaCalculada.Devengo : 0));
                        conceptoSalarialNominaAtraso.Deduccion = (conceptoSalarialNominaSimulada.Deduccion - (conceptoNominaCalculada != null ? conceptoNominaCalculada.Deduccion : 0));

                        // A negative devengo is passed to ConvertirEnDescuento only when the flag
                        // is set. Both amounts are clamped right after, so anything still negative
                        // becomes 0.
                        if (tratarImportesNegativos && conceptoSalarialNominaAtraso.Devengo < 0)
                            conceptoSalarialNominaAtraso.ConvertirEnDescuento();

                        // Clamping means a concept that went down never produces a negative arrear
                        // amount.
                        conceptoSalarialNominaAtraso.Devengo = conceptoSalarialNominaAtraso.Devengo > 0 ? conceptoSalarialNominaAtraso.Devengo : 0;
                        conceptoSalarialNominaAtraso.Deduccion = conceptoSalarialNominaAtraso.Deduccion > 0 ? conceptoSalarialNominaAtraso.Deduccion : 0;
                        if (conceptoSalarialNominaAtraso.Devengo >= 0 || conceptoSalarialNominaAtraso.Deduccion >= 0)
                        {
                            conceptosSalarialNominaAtraso.Add(conceptoSalarialNominaAtraso);
                        }
                    }
                }
            }
            if (tratarImportesNegativos && conceptosSalarialNominaAtraso != null && conceptosSalarialNominaAtraso.Count > 0 &&
                conceptosSalarialNominaAtraso.Sum(x => x.Devengo - x.Deduccion) <= 0)
                conceptosSalarialNominaAtraso.Clear();

            #endregion

            #region Pagas Extra

            // Both payslips need extra-payment receipts; otherwise no extra-payment arrear is
            // produced.
            if (nominaCalculada.RecibosPagaExtra != null && calculoSimulado.Nomina.RecibosPagaExtra != null)
            {
                foreach (var pagaExtra in calculoSimulado.Nomina.RecibosPagaExtra)
                {
                    foreach (var conceptoSalarialPagaExtra in pagaExtra.ConceptosSalariales)
                    {
                        // The auxiliary extra-payment codes the other scheme skipped have no
                        // counterpart among this version's concept codes: every line is compared.
                        {
                            // Receipts are matched by TipoLiquidacion, taking the first match.
                            // With no matching receipt, the simulated amounts are compared against
                            // 0.
                            var conceptoPagaExtraNominaCalculada = nominaCalculada.RecibosPagaExtra.Where(x => x.TipoLiquidacion == pagaExtra.TipoLiquidacion).FirstOrDefault();
                            ConceptoSalarialNomina conceptoSalarialPagaExtraNominaCalculada = null;
                            if (conceptoPagaExtraNominaCalculada != null)
                                conceptoSalarialPagaExtraNominaCalculada = conceptoPagaExtraNominaCalculada.ConceptosSalariales.Where(x => x.Codigo == conceptoSalarialPagaExtra.Codigo).FirstOrDefault();
                            var conceptoSalarialPagaExtraSimulado = pagaExtra.ConceptosSalariales.Where(x => x.Codigo == conceptoSalarialPagaExtra.Codigo).FirstOrDefault();

                            if (conceptoSalarialPagaExtraSimulado != null)
                            {
                                var conceptoSalarialNominaAtraso = (conceptoSalarialPagaExtraSimulado).Clone();
                                // Same difference and clamping as for payslip lines, but
                                // ConvertirEnDescuento is never applied here, whatever the flag.
                                conceptoSalarialNominaAtraso.Devengo = (conceptoSalarialPagaExtraSimulado.Devengo - (conceptoSalarialPagaExtraNominaCalculada != null ? conceptoSalarialPagaExtraNominaCalculada.Devengo : 0));
                                conceptoSalarialNominaAtraso.Deduccion = (conceptoSalarialPagaExtraSimulado.Deduccion - (conceptoSalarialPagaExtraNominaCalculada != null ? conceptoSalarialPagaExtraNominaCalculada.Deduccion : 0));

                                conceptoSalarialNominaAtraso.Devengo = conceptoSalarialNominaAtraso.Devengo > 0 ? conceptoSalarialNominaAtraso.Devengo : 0;
                                conceptoSalarialNominaAtraso.Deduccion = conceptoSalarialNominaAtraso.Deduccion > 0 ? conceptoSalarialNominaAtraso.Deduccion : 0;
                                if (conceptoSalarialNominaAtraso.Devengo >= 0 || conceptoSalarialNominaAtraso.Deduccion >= 0)
                                {
                                    // Each extra-payment difference becomes a new line under the
                                    // AtrasoPagas code with fixed text. Several extra-payment
                                    // concepts therefore give several lines sharing that code
                                    // instead of keeping their own codes.
                                    var conceptoAtrasosPagasExtra = NominasFactory.CrearConceptoSalarialNomina(
                                        ((int)ConceptosNominaEnum.AtrasoPagas).ToString(), "Atraso de pagas extra",
                                        1, 0,
                                        conceptoSalarialNominaAtraso.Devengo, conceptoSalarialNominaAtraso.Deduccion,
                                        false, false) as ConceptoSalarialNomina;


                                    conceptosSalarialNominaAtraso.Add(conceptoAtrasosPagasExtra);
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            // Returns a new list built from the collected lines.
            return conceptosSalarialNominaAtraso.ToList();
        }

        /// <summary>
        /// A payslip line that the arrear writes again on its own bases: the worker's common,
        /// unemployment, training, wage-guarantee and overtime contributions and the IRPF.
        /// </summary>
        private static bool EsDeduccionDelAtraso(ConceptoSalarialNomina concepto)
        {
            // The IRPF flag is checked first. Otherwise the code string is compared with the
            // integer value of each of the seven listed enum members.
            return concepto.EsIrpf || new[] { ConceptosNominaEnum.DeduccionBCCTrabajador, ConceptosNominaEnum.DeduccionDesempleoTrabajador, ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador,
                ConceptosNominaEnum.DeduccionFogasaTrabajador, ConceptosNominaEnum.DeduccionHorasExtraNormalesTrabajador, ConceptosNominaEnum.DeduccionHorasExtraEstructuralesTrabajador,
                ConceptosNominaEnum.DeduccionTrabajadorMEI }
                .Any(c => concepto.Codigo == ((int)c).ToString());
        }

        /// <summary>
        /// Modifies the given arrear lines in place and returns nothing. When the flag is false,
        /// the list of previous arrears is not read.
        /// </summary>
        private static void DescontarConceptosAtrasosAnteriores(bool descontarAtrasosAnteriores, IList<Atraso> atrasosAnteriores, IList<ConceptoSalarialNomina> conceptosSalarialesAtraso)
        {
            if (descontarAtrasosAnteriores && atrasosAnteriores.Count > 0)
            {
                // Lines of all previous arrears are flattened, so several previous lines with the
                // same code subtract one after another. Example: current 300 with previous 100 and
                // 250 gives 200, then -50, clamped to 0.
                IList<ConceptoSalarialNomina> conceptosSalarialesAtrasoAnteriores = atrasosAnteriores.SelectMany(x => x.ConceptosSalariales).ToList();
                foreach (var conceptoSalarialNominaAtraso in conceptosSalarialesAtrasoAnteriores)
                {
                    // Only the first current line with the code is reduced, and previous codes
                    // missing from the current lines are ignored. As extra-payment lines share the
                    // AtrasoPagas code, only the first of them is lowered.
                    var conceptoSalarialAtraso = (conceptosSalarialesAtraso.Where(x => x.Codigo == conceptoSalarialNominaAtraso.Codigo).FirstOrDefault());
                    if (conceptoSalarialAtraso != null)
                    {
                        conceptoSalarialAtraso.Devengo = (conceptoSalarialAtraso.Devengo - conceptoSalarialNominaAtraso.Devengo);
                        conceptoSalarialAtraso.Deduccion = (conceptoSalarialAtraso.Deduccion - conceptoSalarialNominaAtraso.Deduccion);
                        conceptoSalarialAtraso.Devengo = conceptoSalarialAtraso.Devengo > 0 ? conceptoSalarialAtraso.Devengo : 0;
                        conceptoSalarialAtraso.Deduccion = conceptoSalarialAtraso.Deduccion > 0 ? conceptoSalarialAtraso.Deduccion : 0;
                    }
                }
            }
        }

        /// <summary>
        /// Creates one master concept per DTO, in input order, copying code, include and exclude
        /// flags, increment percentage, agreement account and absorption. Repeated codes are kept,
        /// and an empty input gives an empty list.
        /// </summary>
        private IList<Domain.Entities.Maestros.ConceptoSalarial> GetConceptosIncluidosExcluidos(Nomina nominaCalculada, System.Collections.ObjectModel.ObservableCollection<Application.Dto.Maestros.ConceptoSalarialDto> conceptosIncluirExculir)
        {
            var conceptosIncluidosExcluidos = new List<Domain.Entities.Maestros.ConceptoSalarial>();
            foreach (var concepto in conceptosIncluirExculir)
            {
                var conceptoSalarial = Domain.Factories.Maestros.ConceptoSalarialFactory.CreateConceptoSalarial();
                conceptoSalarial.Codigo = concepto.Codigo;
                conceptoSalarial.Setincluir(concepto.Incluir);
                conceptoSalarial.SetExcluir(concepto.Excluir);
                conceptoSalarial.SetPorcentajeIncremento(concepto.PorcentajeIncremento);
                conceptoSalarial.SetCuentaConvenio(concepto.CuentaConvenio);
                conceptoSalarial.SetAbsorcion(concepto.Absorcion);
                conceptosIncluidosExcluidos.Add(conceptoSalarial);
            }
            return conceptosIncluidosExcluidos;
        }

        #endregion
    }
}
