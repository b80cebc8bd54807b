/*
 * Builds, for each company and work centre, the rows of a payroll detail listing from settlement
 * receipts, storing them in dictionaryListado under the key "companyId_centreCode". Companies are
 * walked in order of the company code on their first receipt, and centres in the order given by
 * CustomSort. Each centre gets a ListadoDetalleNominaDto with a fixed concept layout: earning
 * codes, an optional arrears row, gross total, deduction codes, then totals, bases and company
 * cost rows. When the key is already in dictionaryListado, the receipts are added to the stored
 * worker rows, matched by display label, through CalcularDatosFiniquitoDetalleNomina. Otherwise
 * new worker rows come from AddTrabajadorDetalleIncluirFiniquito, and the DTO is stored only if it
 * has at least one worker.
 */
#region Pragma directives

#pragma warning disable 1591
#pragma warning disable 0169
#pragma warning disable 1998

#endregion

#region using derective

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.XtraReports.UI;
using File = System.IO.File;


#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// The Incluir* and incluir* flags, together with the two period bounds, only feed the four
        /// helpers that choose concept codes and descriptions. SelectedImportesDiasHoras decides
        /// whether amounts are merged into existing rows. SelectedTipoSecuencia chooses the worker
        /// label format, and listadoPorFichas splits each worker's receipts by ficha. soloAtrasos
        /// removes the Atrasos row, and dictionaryListado is both read and written.
        /// </summary>
        private void CalculateFiniquitosDetalle(IEnumerable<EmpresaLaboralListadoDto> empresas, IEnumerable<CentroListadoDto> Centros,
                           IEnumerable<TrabajadorListadoDto> trabajadores, bool IncluirNomina, bool IncluirPagaExtra,
                           bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoImportesDiasEnum? SelectedImportesDiasHoras,
                           TipoSecuencia1Enum? SelectedTipoSecuencia, DateTime PeriodoInicial, DateTime PeriodoFinal, bool listadoPorFichas,
                           DateTime fechaInicio, DateTime fechaFin, string periodo, Dictionary<string, ListadoDetalleNominaDto> dictionaryListado,
                           Dictionary<int, List<ReciboFiniquito>> dictionaryFiniquitosGroupByEmpresaId, bool incluirbonusCalculado = false,
                           bool incluirBonusDevengado = false, bool incluirLiquidacionCalculada = false, bool incluirLiquidacionDevengada = false, bool soloAtrasos = false)
        {
            // The sort key is the company code on the first receipt of each group. An empty
            // receipt list makes FirstOrDefault return null and the Empresa access throw, so every
            // group must hold at least one receipt.
            foreach (var finiquitosByEmpresa in dictionaryFiniquitosGroupByEmpresaId.OrderBy(x => x.Value.FirstOrDefault().Empresa.Codigo))
            {
                // The company id is the dictionary key. When no EmpresaLaboralListadoDto has that
                // id, empresa is null and the company data is taken from the centre further down.
                var empresa = empresas.Where(e => e.Id == finiquitosByEmpresa.Key).FirstOrDefault();
                // Receipts are grouped by their raw CodigoCentro, so each centre code appears once
                // per company. Those codes later form the second half of the dictionary key.
                var finiquitosGroupByCentro = finiquitosByEmpresa.Value.GroupBy(x => x.CodigoCentro)
                                                       .OrderBy(x => x.Key, new CustomSort())
                                                       .ToDictionary(x => x.Key, x => x.ToList()); ;
                foreach (var finiquitosByCentro in finiquitosGroupByCentro)
                {
                    // Both codes are left-padded to three characters with zeros before comparing,
                    // so "7" matches "007", while codes of three or more characters are compared
                    // as they are. The first match is taken, and centro is then used without a
                    // null check, so a matching centre must exist in Centros.
                    var centro = Centros.Where(c => c.CodigoCentro.PadLeft(3, '0') == finiquitosByCentro.Key.PadLeft(3, '0')).FirstOrDefault();
                    // Holds this company and centre's concept layout (its ListaCSEmpresa list) and
                    // worker rows (Trabajadores). The new-entry path stores it in
                    // dictionaryListado.
                    var ListaCSEmpresa = new ListadoDetalleNominaDto();
                    ListaCSEmpresa.NombreCentro = centro.ToString();
                    // Both bounds are formatted as "MM-yyyy" and joined with " a ", for example a
                    // first-month start and third-month end of one year give "01-<year> a
                    // 03-<year>".
                    ListaCSEmpresa.Periodo = PeriodoInicial.ToString("MM-yyyy") + " a " +
                                                PeriodoFinal.ToString("MM-yyyy");

                    // Company name and id come from the company DTO when it was found. Otherwise
                    // they come from the centre's own company fields.
                    if (empresa != null)
                    {
                        ListaCSEmpresa.NombreEmpresa = empresa.ToString();
                        ListaCSEmpresa.Empresa_Id = empresa.Id;
                    }
                    else
                    {
                        ListaCSEmpresa.NombreEmpresa = centro.NombreEmpresa;
                        ListaCSEmpresa.Empresa_Id = centro.IdEmpresa;
                    }

                    ListaCSEmpresa.Centro_Id = centro.Id;

                    // The same fallback as above picks the company id used to filter workers. The
                    // trabajadores filter needs both the company and the centre to match.
                    var empresaId = empresa != null ? empresa.Id : centro.IdEmpresa;

                    // Keeps only workers of this company and centre. Workers sharing an Id are
                    // collapsed to the first occurrence, so each worker counts once when the
                    // concept helpers collect codes.
                    var filtroTrabajadoresGroupByCentro =
                        trabajadores.Where(tr => tr.IdEmpresaLaboral == empresaId && tr.IdCentro == centro.Id)
                                    .GroupBy(t => t.Id)
                                    .Select(t => t.First())
                                    .ToList();

                    // All four helpers get the same filtered workers and flags. Codes and
                    // descriptions are paired by position below, so each description list must
                    // follow its code list's order and be at least as long.
                    var codigosConceptosDevengos = GetCodigosConceptosDevengosDetalleNomina(filtroTrabajadoresGroupByCentro,
                                                    IncluirNomina, IncluirPagaExtra,
                                                    IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);

                    var codigosConceptosDescuentos = GetCodigosConceptosDescuentosDetalleNomina(filtroTrabajadoresGroupByCentro,
                                                    IncluirNomina, IncluirPagaExtra,
                                                    IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);

                    var descripcionesConceptosDevengos = DescripcionesConceptosDevengosDetalleNomina(filtroTrabajadoresGroupByCentro,
                                                    IncluirNomina, IncluirPagaExtra,
                                                    IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);

                    var descripcionesConceptosDescuentos = DescripcionConceptosDescuentosDetalleNomina(filtroTrabajadoresGroupByCentro,
                                                    IncluirNomina, IncluirPagaExtra,
                                                    IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);

                    var listadoConceptosResumenNomina = new String[] {"Días cotizados",
                                                                   "Días devengados",
                                                                   "Días trabajados L-V",
                                                                   "Días trabajados L-S",
                                                                   "Días sanción",
                                                                   "Días abstención",
                                                                   "Días huelga parcial",
                                                                   "Días huelga total",
                                                                   "Días vacaciones disfrutadas periodo",
                                                                   "Días vacaciones no disfrutadas",
                                                                   "Días asuntos propios",
                                                                   "Días expediente regulación empleo",
                                                                   "Días permiso no retribuido",
                                                                   "Días paga extra",
                                                                   "Días jornadas reales",
                                                                   "Días inactividad",
                                                                   "Horas cotizadas",
                                                                   "Horas devengadas",
                                                                   "Horas extra normales tipo 1",
                                                                   "Horas extra normales tipo 2",
                                                                   "Horas extra estructurales tipo 1",
                                                                   "Horas extra estructurales tipo 2",
                                                                   "Horas noturnas festivas",
                                                                   "Horas formación presencial",
                                                                   "Horas formación a distancia",
                                                                   "Horas complementarias",
                                                                   "Horas de tutoria",
                                                                   "Número semanas"};
                    // count walks descripcionesConceptosDevengos in step with the codes. For the
                    // third code, count is 2 and the third description is used; a shorter
                    // description list would throw here.
                    int count = 0;
                    foreach (var codigo in codigosConceptosDevengos)
                    {
                        var descripcionConcepto = codigo;
                        // Each earning concept is added with its description, a starting value of
                        // 0 and its concept code as the third argument.
                        var concepto = new
                            ConceptoDetalleNomina(descripcionesConceptosDevengos[count], 0, descripcionConcepto);
                        ListaCSEmpresa.ListaCSEmpresa.Add(concepto);
                        count++;
                    }


                    // The Atrasos row is appended after the earning codes unless soloAtrasos is
                    // set. It carries a fixed literal as its code instead of one from the code
                    // lists.
                    if (!soloAtrasos)
                    {
                        var atrasos = new
                            ConceptoDetalleNomina("Atrasos", 0, "123456789");
                        ListaCSEmpresa.ListaCSEmpresa.Add(atrasos);
                    }

                    // The order of Add calls is the order of ListaCSEmpresa: earnings, Atrasos,
                    // TOTAL BRUTO, deductions, deduction and net totals, bases, then company cost
                    // rows. TOTAL BRUTO and every row after it, except the deduction concepts,
                    // have an empty code and start at 0.
                    var conceptoTotalBruto = new
                        ConceptoDetalleNomina("TOTAL BRUTO", 0, string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoTotalBruto);

                    // count is reset so the deduction descriptions are indexed from the start,
                    // following the same position pairing as the earnings.
                    count = 0;
                    foreach (var item in codigosConceptosDescuentos)
                    {
                        var descripcionConcepto = item;
                        var concepto = new ConceptoDetalleNomina(descripcionesConceptosDescuentos[count], 0, descripcionConcepto);
                        ListaCSEmpresa.ListaCSEmpresa.Add(concepto);
                        count++;
                    }

                    // The Social Security deduction total is placed before the overall deduction
                    // total and the net total. This method sets no value in these rows; they stay
                    // at 0 here.
                    var conceptoTotalDescuentoSS =
                        new ConceptoDetalleNomina("TOTAL DESCUENTO S.S.", 0, string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoTotalDescuentoSS);

                    var conceptoTotalDescuento =
                        new ConceptoDetalleNomina("TOTAL DESCUENTO", 0, string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoTotalDescuento);

                    var conceptoTotalNeto = new ConceptoDetalleNomina("TOTAL NETO", 0, string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoTotalNeto);

                    // The normalised contribution bases, overtime bases, prorated extra pay and
                    // IRPF base and percentage follow the totals, each as a zero-valued row with
                    // no code.
                    var conceptoBaseSeguridadSocialNormalizada =
                        new ConceptoDetalleNomina("BASE S.S. NORMALIZADA", 0, string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoBaseSeguridadSocialNormalizada);

                    var conceptoBaseATNormalizada = new ConceptoDetalleNomina("BASE A.T. NORMALIZADA", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoBaseATNormalizada);

                    var conceptoBaseHorasExtra = new ConceptoDetalleNomina("BASE HORAS EXTRA", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoBaseHorasExtra);

                    var conceptoBaseHorasExtraExtr = new ConceptoDetalleNomina("BASE HORAS EXTRA EXTR", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoBaseHorasExtraExtr);

                    // The label keeps its trailing spaces exactly as written, so any match on this
                    // label text has to include them.
                    var conceptoProrrataPagasExtras = new ConceptoDetalleNomina("PRORRATA PAGAS EXTRAS   ", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoProrrataPagasExtras);

                    var conceptoBaseIRPF = new ConceptoDetalleNomina("BASE I.R.P.F.", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoBaseIRPF);

                    var conceptoPorcentajeIRPF = new ConceptoDetalleNomina("PORCENTAJE I.R.P.F.", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoPorcentajeIRPF);

                    // Company Social Security cost and the construction, bonus, reduction, ERE and
                    // training rows follow, each starting at 0 with an empty code.
                    var conceptoSegSocialEmpresa = new ConceptoDetalleNomina("Seg. Social Empresa", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(conceptoSegSocialEmpresa);

                    var CosteFLCConstruccion = new ConceptoDetalleNomina("Coste FLC Construcción", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(CosteFLCConstruccion);

                    var BonifyRedSegSOcia = new ConceptoDetalleNomina("Bonif. y Reducc. de la Seg. Social", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(BonifyRedSegSOcia);

                    var BonifGarantiaJuvenil = new ConceptoDetalleNomina("Bonif. Garantía Juvenil", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(BonifGarantiaJuvenil);

                    var reduccionSEA = new ConceptoDetalleNomina("Reduccion SEA", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(reduccionSEA);

                    var BaseERE = new ConceptoDetalleNomina("Base ERE", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(BaseERE);

                    var ExoneracionERE = new ConceptoDetalleNomina("Exoneración ERE", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(ExoneracionERE);

                    var FormacionPresencial = new ConceptoDetalleNomina("Formación Presencial", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(FormacionPresencial);

                    var FormacionDistancia = new ConceptoDetalleNomina("Formación a Distancia", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(FormacionDistancia);

                    var FormacionTutoria = new ConceptoDetalleNomina("Formación Tutoría", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(FormacionTutoria);

                    var FormacionContinua = new ConceptoDetalleNomina("Formación Continua", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(FormacionContinua);

                    // TC1 cost and surcharge come just before the company total cost, daily cost
                    // and cost per accrued hour, which close the list.
                    var CosteTC1 = new ConceptoDetalleNomina("Coste TC1", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(CosteTC1);

                    var Recargo = new ConceptoDetalleNomina("Recargo", 0,
                        string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(Recargo);

                    var totalCosteEmpresa =
                        new ConceptoDetalleNomina("TOTAL COSTE EMPRESA", 0, string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(totalCosteEmpresa);

                    var costeDiario =
                        new ConceptoDetalleNomina("Coste Diario", 0, string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(costeDiario);

                    var costeHoraDevengada =
                        new ConceptoDetalleNomina("Coste Hora Devengada", 0, string.Empty);
                    ListaCSEmpresa.ListaCSEmpresa.Add(costeHoraDevengada);

                    // The key joins the company id and the raw centre code with an underscore, for
                    // example company 12 and centre "003" give "12_003". Because the code is not
                    // padded here, "3" and "003" would give different keys.
                    var idEmpresaCentro = finiquitosByEmpresa.Key + "_" + finiquitosByCentro.Key;

                    // Receipts of this centre grouped by worker id. Each group becomes one worker
                    // row, or one row per ficha when listing by ficha.
                    var finiquitosByTrabajador = finiquitosByCentro.Value.GroupBy(x => x.Trabajador.Id)
                                                       .ToDictionary(x => x.Key, x => x.ToList()); ;
                    // Merge path: an entry for this company and centre already exists, so amounts
                    // are added to its stored worker rows. The ListaCSEmpresa built above is not
                    // stored in this branch.
                    if (dictionaryListado.ContainsKey(idEmpresaCentro))
                    {
                        if (dictionaryListado.ContainsKey(idEmpresaCentro))

                            foreach (var finqutisoByEmpresaAndTrabajador in finiquitosByTrabajador)
                            {
                                // In ficha mode each worker's receipts are split by Ficha.Id in
                                // ascending order, and each ficha is labelled and handled on its
                                // own.
                                if (listadoPorFichas)
                                {
                                    var finiqutisoByFicha = finqutisoByEmpresaAndTrabajador.Value
                                                                                   .GroupBy(x => x.Ficha.Id)
                                                                                   .OrderBy(x => x.Key)
                                                                                   .ToDictionary(x => x.Key, x => x.ToList());
                                    foreach (var finqutisoByFicha in finiqutisoByFicha)
                                    {
                                        // The worker is looked up by id in the full trabajadores
                                        // list rather than the centre-filtered one. Its name, NIF
                                        // and code fields are then used without a null check.
                                        var filtroTrabajadro = trabajadores.Where(t => t.Id == finqutisoByEmpresaAndTrabajador.Key).FirstOrDefault();

                                        // numeroFicha falls back to 0 when the group has no first
                                        // receipt or that receipt has no Ficha. The value is used
                                        // only inside the worker label.
                                        int numeroFicha = finqutisoByFicha.Value.FirstOrDefault() != null && finqutisoByFicha.Value.FirstOrDefault().Ficha != null ? finqutisoByFicha.Value.FirstOrDefault().Ficha.Numero : 0;

                                        // Label formats: name only, "NIF-name", or by default
                                        // "code.ficha-name", so worker code 15 on ficha 2 gives
                                        // "15.2-name". A null SelectedTipoSecuencia also falls to
                                        // the default form.
                                        var empleado = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ?
                                                            filtroTrabajadro.NombreCompleto :
                                                          SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ?
                                                            $"{filtroTrabajadro.NifCif}-{filtroTrabajadro.NombreCompleto}" :
                                                          $"{filtroTrabajadro.CodigoTrabajador}.{numeroFicha}-{filtroTrabajadro.NombreCompleto}";
                                        // The code-and-NIF option overrides the label set just
                                        // above, so code 15 on ficha 2 becomes "15.2-NIF-name".
                                        empleado = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ?
                                                            $"{filtroTrabajadro.CodigoTrabajador}.{numeroFicha}-{filtroTrabajadro.NifCif}-{filtroTrabajadro.NombreCompleto}" :
                                                            empleado;

                                        // With amounts selected, the stored row is found by
                                        // comparing trimmed labels. The label must be built
                                        // exactly as it was when the row was created for a match,
                                        // and the first match wins. Only this ficha's receipts are
                                        // passed.
                                        if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
                                        {
                                            var filaAnterior = dictionaryListado[idEmpresaCentro].Trabajadores
                                                                                                    .Where(e => e.NombreTrabajador.Trim() == empleado.Trim())
                                                                                                    .FirstOrDefault();
                                            CalcularDatosFiniquitoDetalleNomina(filaAnterior, finqutisoByFicha.Value,
                                                                 fechaInicio, fechaFin, codigosConceptosDevengos, codigosConceptosDescuentos);

                                        }
                                        else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
                                        {
                                            // In days/hours mode no amounts are merged for this
                                            // ficha, and the loop moves to the next ficha.
                                            continue;
                                        }
                                        else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                                        {
                                            // Combined amounts and days/hours mode uses the same
                                            // label lookup as the amounts case.
                                            var filaAnterior = dictionaryListado[idEmpresaCentro].Trabajadores
                                                                                                    .Where(e => e.NombreTrabajador.Trim() == empleado.Trim())
                                                                                                    .FirstOrDefault();
                                            // Unlike the amounts case, this call passes all of the
                                            // worker's receipts rather than only this ficha's.
                                            CalcularDatosFiniquitoDetalleNomina(filaAnterior, finqutisoByEmpresaAndTrabajador.Value,
                                                                  fechaInicio, fechaFin, codigosConceptosDevengos, codigosConceptosDescuentos);
                                        }
                                    }
                                }
                                else
                                {
                                    // Without fichas, each worker is handled once with all their
                                    // receipts. The label has no ficha number, for example
                                    // "15-name".
                                    var filtroTrabajadro = trabajadores.Where(t => t.Id == finqutisoByEmpresaAndTrabajador.Key).FirstOrDefault();

                                    var empleado = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ?
                                                    filtroTrabajadro.NombreCompleto :
                                                    SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ?
                                                    filtroTrabajadro.NifCif + "-" + filtroTrabajadro.NombreCompleto :
                                                    filtroTrabajadro.CodigoTrabajador + "-" + filtroTrabajadro.NombreCompleto;
                                    // The code-and-NIF option gives "code-NIF-name", again
                                    // replacing the label chosen above.
                                    empleado = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ?
                                                    filtroTrabajadro.CodigoTrabajador + "-" + filtroTrabajadro.NifCif + "-" +
                                                    filtroTrabajadro.NombreCompleto :
                                                    empleado;

                                    var filtroTrabajadroResume = new ListadoTrabajadoresDetalleNominaDto(empleado, filtroTrabajadro.Apellido, filtroTrabajadro.SegundoApellido, 0, filtroTrabajadro.Id, filtroTrabajadro.CodigoTrabajador, filtroTrabajadro.NifCif);

                                    if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
                                    {
                                        // The stored row is matched by the trimmed label, and all
                                        // of this worker's receipts are merged into it with the
                                        // period dates and both code lists.
                                        var filaAnterior = dictionaryListado[idEmpresaCentro].Trabajadores
                                                                                                .Where(e => e.NombreTrabajador.Trim() == empleado.Trim())
                                                                                                .FirstOrDefault();

                                        CalcularDatosFiniquitoDetalleNomina(filaAnterior, finqutisoByEmpresaAndTrabajador.Value, fechaInicio, fechaFin, codigosConceptosDevengos, codigosConceptosDescuentos);

                                    }
                                    else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
                                    {
                                        // Skips to the next worker without merging, as in the
                                        // ficha branch.
                                        continue;
                                    }
                                    else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                                    {

                                        // Combined mode repeats the amounts-mode lookup and merge
                                        // for this worker.
                                        var filaAnterior = dictionaryListado[idEmpresaCentro].Trabajadores
                                                                                                .Where(e => e.NombreTrabajador.Trim() == empleado.Trim())
                                                                                                .FirstOrDefault();
                                        CalcularDatosFiniquitoDetalleNomina(filaAnterior, finqutisoByEmpresaAndTrabajador.Value, fechaInicio, fechaFin, codigosConceptosDevengos, codigosConceptosDescuentos);
                                    }
                                }
                            }

                    }
                    else
                    {

                        // New-entry path. listadoResumen receives the description lists and the
                        // periodo string, and takes its company id from the receipts' dictionary
                        // key rather than from the looked-up company.
                        var listadoResumen = new ListadoDetalleNominaDto();

                        CrearListaDescripcionesResumenNomina(listadoResumen);
                        CrearListaDescripcionesImporteResumenNomina(listadoResumen);

                        listadoResumen.NombreCentro = centro.ToString();
                        listadoResumen.NombreEmpresa = centro.NombreEmpresa;
                        listadoResumen.Periodo = periodo;
                        listadoResumen.Empresa_Id = finiquitosByEmpresa.Key;
                        listadoResumen.Centro_Id = centro.Id;

                        // Each worker, or each of their fichas, becomes one row built by
                        // AddTrabajadorDetalleIncluirFiniquito. That helper receives
                        // ListaCSEmpresa and both code lists along with the receipt group.
                        foreach (var finqutisoByEmpresaAndTrabajador in finiquitosByTrabajador)
                        {
                            if (listadoPorFichas)
                            {
                                // Here the ficha groups are not sorted by id, unlike the merge
                                // path. Their order follows the first appearance of each ficha in
                                // the worker's receipts.
                                var finiqutisoByFicha = finqutisoByEmpresaAndTrabajador.Value
                                                                                       .GroupBy(x => x.Ficha.Id)
                                                                                       .ToDictionary(x => x.Key, x => x.ToList()); ;
                                foreach (var finqutisoByFicha in finiqutisoByFicha)
                                {
                                    var filtroTrabajadroResume = AddTrabajadorDetalleIncluirFiniquito(
                                                                        trabajadores, empresas,
                                                                        SelectedImportesDiasHoras, SelectedTipoSecuencia,
                                                                        fechaInicio, fechaFin, ListaCSEmpresa, finqutisoByFicha,
                                                                        listadoPorFichas, codigosConceptosDevengos, codigosConceptosDescuentos);

                                    // The returned row is appended to the worker rows of this
                                    // company and centre.
                                    ListaCSEmpresa.Trabajadores.Add(filtroTrabajadroResume);
                                }
                            }
                            else
                            {
                                var filtroTrabajadroResume = AddTrabajadorDetalleIncluirFiniquito(
                                                                        trabajadores, empresas,
                                                                        SelectedImportesDiasHoras, SelectedTipoSecuencia,
                                                                        fechaInicio, fechaFin, ListaCSEmpresa, finqutisoByEmpresaAndTrabajador,
                                                                        listadoPorFichas, codigosConceptosDevengos, codigosConceptosDescuentos);

                                // Without fichas, one row is appended per worker, covering all of
                                // that worker's receipts.
                                ListaCSEmpresa.Trabajadores.Add(filtroTrabajadroResume);
                            }
                        }

                        // The DTO is stored only when it has workers, so centres without rows
                        // leave no key. The key was checked to be absent above, and centre codes
                        // are unique within a company, so Add does not meet a duplicate key here.
                        if (ListaCSEmpresa.Trabajadores != null && ListaCSEmpresa.Trabajadores.Count > 0)
                            dictionaryListado.Add(idEmpresaCentro, ListaCSEmpresa);
                    }
                }
            }
        }
    }
}
