/*
 * Builds the per-center payroll detail listing from extra-pay receipts (ReciboPagaExtra). Receipts
 * are grouped first by company, ordered by company code, and then by center code. For each center
 * it builds a ListadoDetalleNominaDto whose concept rows are earnings, an optional arrears row,
 * gross total, deductions, and then fixed totals and cost rows. Each center's entry is stored in a
 * shared dictionary under the key "companyId_centerCode". The first time a key is seen, worker
 * rows are created through AddTrabajadorDetalleIncluirPaga; when the key already exists, this
 * call's receipts are added into the existing worker rows through CalcularDatosPagasDetalleNomina.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService
    {
        #region listado detalle Nomina


        /// <summary>
        /// Fills dictionaryListado with one entry per company and center found in
        /// dictionaryPagasGroupByEmpresaId, which maps a company id to its receipts. The dictionary
        /// is read and written in place, so calling this method again with the same dictionary adds
        /// to entries it already holds. listadoPorFichas decides whether a worker row stands for a
        /// worker or for one of the worker's records (fichas). SelectedImportesDiasHoras decides
        /// how an existing worker row is matched, or whether it is skipped.
        /// </summary>
        private void CalculatePagasDetalle(IEnumerable<EmpresaLaboralListadoDto> empresas,
            IEnumerable<CentroListadoDto> Centros,
            IEnumerable<TrabajadorListadoDto> trabajadores,
            bool IncluirNomina,
            bool IncluirPagaExtra,
            bool IncluirFiniquito,
            bool IncluirAtrasoDevengado,
            bool IncluirAtrasoCalculado,
            TipoImportesDiasEnum? SelectedImportesDiasHoras,
            TipoSecuencia1Enum? SelectedTipoSecuencia,
            DateTime PeriodoInicial,
            DateTime PeriodoFinal,
            bool listadoPorFichas,
            DateTime fechaInicio,
            DateTime fechaFin,
            String periodo,
            Dictionary<string, ListadoDetalleNominaDto> dictionaryListado,
            Dictionary<int, List<ReciboPagaExtra>> dictionaryPagasGroupByEmpresaId,
            Boolean incluirbonusCalculado,
            Boolean incluirBonusDevengado,
            bool incluirLiquidacionCalculada,
            bool incluirLiquidacionDevengada,
            Boolean soloAtrasos)
        {
            // Companies are visited in the order of the Empresa.Codigo on each group's first
            // receipt. Every list must therefore hold at least one receipt that has Empresa set.
            // The dictionary key is the company id.
            foreach (KeyValuePair<int, List<ReciboPagaExtra>> pagasByEmpresa in dictionaryPagasGroupByEmpresaId.OrderBy(x => x.Value.FirstOrDefault().Empresa.Codigo))
            {
                // This is null when the company id is not in empresas; in that case the company
                // name and id are taken from the matched center below.
                var empresa = empresas.Where(e => e.Id == pagasByEmpresa.Key).FirstOrDefault();

                // A company's receipts are split by CodigoCentro, so each distinct center code
                // yields one listing entry.
                Dictionary<string, List<ReciboPagaExtra>> pagasGroupByCentro = pagasByEmpresa.Value.GroupBy(p => p.CodigoCentro).
                    ToDictionary(x => x.Key, x => x.ToList());

                foreach (KeyValuePair<string, List<ReciboPagaExtra>> pagasByCentro in pagasGroupByCentro)
                {
                    // The center is matched on both the receipts' company id and center code,
                    // because center codes can repeat across companies; it is found even when the
                    // company is not in the empresas list.
                    var centro = Centros.Where(ct => ct.IdEmpresa == pagasByEmpresa.Key && ct.CodigoCentro == pagasByCentro.Key).FirstOrDefault();

                    // This is a fresh entry for the center. It is stored in dictionaryListado only
                    // in the branch where the key is new; when the key already exists, the stored
                    // entry is updated instead.
                    ListadoDetalleNominaDto detalleCentro = new ListadoDetalleNominaDto();

                    // When the company is missing from empresas, the center supplies its data, so
                    // centro must have been found here.
                    if (empresa != null)
                    {
                        detalleCentro.NombreEmpresa = empresa.ToString();
                        detalleCentro.Empresa_Id = empresa.Id;
                    }
                    else
                    {
                        detalleCentro.NombreEmpresa = centro.NombreEmpresa;
                        detalleCentro.Empresa_Id = centro.IdEmpresa;
                    }

                    // centro is dereferenced whatever the company lookup gave, so a matching
                    // center is required for every receipt group.
                    detalleCentro.NombreCentro = centro.ToString();
                    // Joins the two periods in month-year form with " a ". Both ends are formatted
                    // with "MM-yyyy", so the day part is dropped.
                    detalleCentro.Periodo = PeriodoInicial.ToString("MM-yyyy") + " a " + PeriodoFinal.ToString("MM-yyyy");
                    detalleCentro.Centro_Id = centro.Id;

                    // Both sources hold the same value as pagasByEmpresa.Key, because empresa was
                    // looked up by that id and centro was matched on it.
                    int idEmpresa = (empresa != null ? empresa.Id : centro.IdEmpresa);

                    // Takes the workers of this company and keeps only the first entry for each
                    // worker Id. The four helpers below derive the concept codes and descriptions
                    // from this deduplicated list.
                    List<TrabajadorListadoDto> trabajadoresListados = trabajadores.Where(t => t.IdEmpresa == idEmpresa)
                              .GroupBy(t => t.Id).Select(t => t.First()).ToList();
                    // These earning codes decide the earning rows and are passed on to the
                    // per-worker amount calculations, so the column layout and the worker amounts
                    // use the same code set.
                    string[] codigosConceptosDevengos = GetCodigosConceptosDevengosDetalleNomina(trabajadoresListados,
                        IncluirNomina,
                        IncluirPagaExtra,
                        IncluirFiniquito,
                        IncluirAtrasoDevengado,
                        IncluirAtrasoCalculado,
                        PeriodoInicial,
                        PeriodoFinal,
                        incluirbonusCalculado,
                        incluirBonusDevengado,
                        incluirLiquidacionCalculada,
                        incluirLiquidacionDevengada);

                    // These deduction codes play the same role for the deduction rows that sit
                    // after TOTAL BRUTO.
                    string[] codigosConceptosDescuentos = GetCodigosConceptosDescuentosDetalleNomina(trabajadoresListados,
                        IncluirNomina,
                        IncluirPagaExtra,
                        IncluirFiniquito,
                        IncluirAtrasoDevengado,
                        IncluirAtrasoCalculado,
                        PeriodoInicial,
                        PeriodoFinal,
                        incluirbonusCalculado,
                        incluirBonusDevengado,
                        incluirLiquidacionCalculada,
                        incluirLiquidacionDevengada);

                    // These descriptions are read by position alongside codigosConceptosDevengos.
                    // Each array needs at least as many descriptions as there are codes, or the
                    // indexing below throws.
                    string[] DescripcionesConceptosDevengos = DescripcionesConceptosDevengosDetalleNomina(trabajadoresListados,
                        IncluirNomina,
                        IncluirPagaExtra,
                        IncluirFiniquito,
                        IncluirAtrasoDevengado,
                        IncluirAtrasoCalculado,
                        PeriodoInicial,
                        PeriodoFinal,
                        incluirbonusCalculado,
                        incluirBonusDevengado,
                        incluirLiquidacionCalculada,
                        incluirLiquidacionDevengada);

                    // These descriptions line up by position with codigosConceptosDescuentos in
                    // the same way.
                    string[] DescripcionesConceptosDescuentos = DescripcionConceptosDescuentosDetalleNomina(trabajadoresListados,
                        IncluirNomina,
                        IncluirPagaExtra,
                        IncluirFiniquito,
                        IncluirAtrasoDevengado,
                        IncluirAtrasoCalculado,
                        PeriodoInicial,
                        PeriodoFinal,
                        incluirbonusCalculado,
                        incluirBonusDevengado,
                        incluirLiquidacionCalculada,
                        incluirLiquidacionDevengada);

                    string[] lista = new string[]
                    {
                    "Días cotizados", "Días devengados", "Días trabajados L-V", "Días trabajados L-S",
                    "Días sanción", "Días abstención", "Días huelga parcial", "Días huelga total",
                    "Días vacaciones disfrutadas periodo" ,"Días vacaciones no disfrutadas", "Días asuntos propios", "Días expediente regulación empleo",
                    "Días permiso no retribuido", "Días paga extra", "Días jornadas reales", "Días inactividad",
                    "Horas cotizadas", "Horas devengadas", "Horas extra normales tipo 1", "Horas extra normales tipo 2",
                    "Horas extra estructurales tipo 1", "Horas extra estructurales tipo 2", "Horas noturnas festivas", "Horas formación presencial",
                    "Horas formación a distancia", "Horas complementarias", "Horas de tutoria", "Número semanas"
                    };

                    // part is the shared index that pairs each code with the description at the
                    // same position.
                    int part = 0;
                    // Each earning concept becomes a row with amount 0 and its code. For example,
                    // codes [A, B] with descriptions [dA, dB] add the rows dA/A and then dB/B.
                    foreach (string codigoDevengo in codigosConceptosDevengos)
                    {
                        String codigo = codigoDevengo;

                        ConceptoDetalleNomina concepto = new ConceptoDetalleNomina(DescripcionesConceptosDevengos[part], 0, codigo);
                        detalleCentro.ListaCSEmpresa.Add(concepto);
                        part++;

                    }
                    // The arrears row is added only when soloAtrasos is false. It sits between the
                    // earning rows and TOTAL BRUTO, and its code is the fixed string shown.
                    if (!soloAtrasos)
                    {
                        ConceptoDetalleNomina conceptoAtrasos = new ConceptoDetalleNomina("Atrasos", 0, "123456789");
                        detalleCentro.ListaCSEmpresa.Add(conceptoAtrasos);
                    }
                    //TOTAL BRUTO
                    ConceptoDetalleNomina conceptoTotalBruto = new ConceptoDetalleNomina("TOTAL BRUTO", 0, string.Empty);
                    // The order of these Add calls fixes the row order in ListaCSEmpresa:
                    // earnings, the optional Atrasos row, TOTAL BRUTO, deductions, and then the
                    // fixed rows below.
                    detalleCentro.ListaCSEmpresa.Add(conceptoTotalBruto);


                    // part is reset so the deduction descriptions start at index 0.
                    part = 0;
                    foreach (string codigoDescuento in codigosConceptosDescuentos)
                    {
                        String codigo = codigoDescuento;

                        ConceptoDetalleNomina concepto1 = new ConceptoDetalleNomina(DescripcionesConceptosDescuentos[part], 0, codigo);
                        detalleCentro.ListaCSEmpresa.Add(concepto1);
                        part++;

                    }

                    // From here on every row is a named total, base or cost with amount 0 and an
                    // empty code, added in a fixed order after the deductions.
                    ConceptoDetalleNomina conceptoTotalDescSS = new ConceptoDetalleNomina("TOTAL DESCUENTO S.S.", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoTotalDescSS);

                    ConceptoDetalleNomina conceptoTotalDesc = new ConceptoDetalleNomina("TOTAL DESCUENTO", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoTotalDesc);

                    ConceptoDetalleNomina conceptoTotalNeto = new ConceptoDetalleNomina("TOTAL NETO", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoTotalNeto);

                    ConceptoDetalleNomina conceptoBaseSS = new ConceptoDetalleNomina("BASE S.S. NORMALIZADA", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoBaseSS);

                    ConceptoDetalleNomina conceptoBaseAT = new ConceptoDetalleNomina("BASE A.T. NORMALIZADA", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoBaseAT);

                    ConceptoDetalleNomina conceptoBaseExtra = new ConceptoDetalleNomina("BASE HORAS EXTRA", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoBaseExtra);

                    ConceptoDetalleNomina conceptoBaseExtraExtr = new ConceptoDetalleNomina("BASE HORAS EXTRA EXTR", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoBaseExtraExtr);

                    ConceptoDetalleNomina conceptoProrrataPagasExtras = new ConceptoDetalleNomina("PRORRATA PAGAS EXTRAS   ", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoProrrataPagasExtras);

                    ConceptoDetalleNomina conceptoBaseIRPF = new ConceptoDetalleNomina("BASE I.R.P.F.", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoBaseIRPF);

                    ConceptoDetalleNomina conceptoPorcentajeIRPF = new ConceptoDetalleNomina("PORCENTAJE I.R.P.F.", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoPorcentajeIRPF);

                    // The company-cost rows follow the IRPF rows and run from social security cost
                    // through the training costs to Coste TC1 and Recargo.
                    ConceptoDetalleNomina costeSSEmpresa = new ConceptoDetalleNomina("Seg. Social Empresa", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(costeSSEmpresa);

                    ConceptoDetalleNomina costeFLC = new ConceptoDetalleNomina("Coste FLC Construcción", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(costeFLC);

                    ConceptoDetalleNomina costeBonificacionesYReducciones = new ConceptoDetalleNomina("Bonif. y Reducc. de la Seg. Social", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(costeBonificacionesYReducciones);

                    ConceptoDetalleNomina bonifGarantiaJuvenil = new ConceptoDetalleNomina("Bonif. Garantía Juvenil", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(bonifGarantiaJuvenil);

                    ConceptoDetalleNomina costeReduccionSEA = new ConceptoDetalleNomina("Reduccion SEA", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(costeReduccionSEA);

                    ConceptoDetalleNomina costeBaseERE = new ConceptoDetalleNomina("Base ERE", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(costeBaseERE);

                    ConceptoDetalleNomina costeExoneracionERE = new ConceptoDetalleNomina("Exoneración ERE", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(costeExoneracionERE);

                    ConceptoDetalleNomina costeSEAFormacionPresencial = new ConceptoDetalleNomina("Formación Presencial", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(costeSEAFormacionPresencial);

                    ConceptoDetalleNomina costeSEAFormacionDistancia = new ConceptoDetalleNomina("Formación a Distancia", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(costeSEAFormacionDistancia);

                    ConceptoDetalleNomina costeSEAFormacionTutoria = new ConceptoDetalleNomina("Formación Tutoría", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(costeSEAFormacionTutoria);

                    ConceptoDetalleNomina costeFormacionContinuaFormacion40SS = new ConceptoDetalleNomina("Formación Continua", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(costeFormacionContinuaFormacion40SS);

                    ConceptoDetalleNomina conceptoCoste = new ConceptoDetalleNomina("Coste TC1", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoCoste);

                    ConceptoDetalleNomina conceptoRecargo = new ConceptoDetalleNomina("Recargo", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoRecargo);

                    // The company total and the two per-unit cost rows close the list, so they are
                    // always the last three entries in ListaCSEmpresa.
                    ConceptoDetalleNomina conceptoCosteEmpresa = new ConceptoDetalleNomina("TOTAL COSTE EMPRESA", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoCosteEmpresa);

                    ConceptoDetalleNomina conceptoCosteDiario = new ConceptoDetalleNomina("Coste Diario", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoCosteDiario);

                    ConceptoDetalleNomina conceptoCosteHoraDevengada = new ConceptoDetalleNomina("Coste Hora Devengada", 0, string.Empty);
                    detalleCentro.ListaCSEmpresa.Add(conceptoCosteHoraDevengada);

                    // This is the dictionary key for the center. For example, company id 7 and
                    // center code "03" give "7_03".
                    string row = pagasByEmpresa.Key.ToString() + "_" + pagasByCentro.Key.ToString();

                    // Receipts of the center are grouped by worker id, so each group holds every
                    // receipt of one worker in this center.
                    Dictionary<int, List<ReciboPagaExtra>> pagasGroupByTrabajador = pagasByCentro.Value.GroupBy(x => x.Trabajador.Id).
                    ToDictionary(x => x.Key, x => x.ToList());

                    ListadoTrabajadoresDetalleNominaDto trabajadorDetalle;

                    // When the key exists, an earlier pass already created the worker rows. This
                    // pass only adds amounts into them and adds no new rows to the stored entry.
                    if (dictionaryListado.ContainsKey(row))
                    {

                        if (dictionaryListado.ContainsKey(row))
                        {

                            // Each worker group is handled either record by record or as a whole,
                            // depending on listadoPorFichas.
                            foreach (KeyValuePair<int, List<ReciboPagaExtra>> pagasByEmpresaAndTrabajador in pagasGroupByTrabajador)
                            {
                                // In per-record mode each record (Ficha) of the worker is matched
                                // to its own existing row.
                                if (listadoPorFichas)
                                {
                                    // The worker's receipts are split by Ficha.Id, which requires
                                    // every receipt to have a Ficha set.
                                    Dictionary<int, List<ReciboPagaExtra>> pagasGroupByFicha = pagasByEmpresaAndTrabajador.Value.GroupBy(x => x.Ficha.Id).
                                     ToDictionary(x => x.Key, x => x.ToList());

                                    foreach (KeyValuePair<int, List<ReciboPagaExtra>> pagasByFicha in pagasGroupByFicha)
                                    {
                                        // The worker is looked up in the full trabajadores list by
                                        // the first receipt's worker id, and the first match is
                                        // used.
                                        var trabajador = trabajadores.Where(t => t.Id == pagasByFicha.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();
                                        // The visible record number comes from the first receipt's
                                        // Ficha.Numero and falls back to 0. Note that this is the
                                        // record number, whereas the group key is the Ficha.Id.
                                        int idFicha = ((pagasByFicha.Value.FirstOrDefault()) != null && pagasByFicha.Value.FirstOrDefault().Ficha != null) ?
                                                pagasByFicha.Value.FirstOrDefault().Ficha.Numero : 0;

                                        // The display name follows the selected sequence type. For
                                        // example, worker code 15 with record number 2 falls to
                                        // the default "15.2-" followed by the full name.
                                        string Nombre = (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador)
                                          ? trabajador.NombreCompleto
                                          : SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
                                              ? trabajador.NifCif + "-" + trabajador.NombreCompleto
                                              : trabajador.CodigoTrabajador + "." + idFicha + "-" + trabajador.NombreCompleto;

                                        // The code-plus-NIF sequence overrides the name built
                                        // above. With the same example it gives "15.2-", then the
                                        // NIF, "-" and the full name.
                                        Nombre = (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                                           ? trabajador.CodigoTrabajador + "." + idFicha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto
                                           : Nombre;



                                        // Amounts-only mode finds the existing row by the record
                                        // group's Ficha.Id together with the worker code and NIF.
                                        if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
                                        {
                                            // The row found, the record's receipts, the date range
                                            // and both code arrays go to
                                            // CalcularDatosPagasDetalleNomina, which adds the
                                            // amounts into that row.
                                            ListadoTrabajadoresDetalleNominaDto trabajadorDetalleexistente = dictionaryListado[row].Trabajadores.Where(x => x.IdTrabajador == pagasByFicha.Key && x.CodigoTrabajador == trabajador.CodigoTrabajador && x.NifCif == trabajador.NifCif).FirstOrDefault();
                                            CalcularDatosPagasDetalleNomina(trabajadorDetalleexistente, pagasByFicha.Value.ToList(),
                                           fechaInicio,
                                           fechaFin,
                                           codigosConceptosDevengos,
                                           codigosConceptosDescuentos);
                                        }
                                        else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
                                        {
                                            // In days/hours mode this record is skipped, so
                                            // nothing is added for it on an existing key.
                                            continue;

                                        }
                                        else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                                        {
                                            // Combined mode matches on the display name built
                                            // above instead of the NIF, so the name format must
                                            // equal the one used when the row was created.
                                            ListadoTrabajadoresDetalleNominaDto trabajadorDetalleexistente = dictionaryListado[row].Trabajadores.Where(x => x.IdTrabajador == pagasByFicha.Key && x.CodigoTrabajador == trabajador.CodigoTrabajador && x.NombreTrabajador == Nombre).FirstOrDefault();
                                            CalcularDatosPagasDetalleNomina(trabajadorDetalleexistente, pagasByFicha.Value.ToList(),
                                            fechaInicio,
                                            fechaFin, codigosConceptosDevengos, codigosConceptosDescuentos);

                                        }
                                    }




                                }

                                else
                                {

                                    // In per-worker mode one row covers all of the worker's
                                    // receipts in this center, and the worker is looked up by the
                                    // first receipt's worker id.
                                    var trabajador = trabajadores.Where(t => t.Id == pagasByEmpresaAndTrabajador.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();

                                    // Without records the name has no record number and uses "-"
                                    // as separator. For example, worker code 15 gives "15-"
                                    // followed by the full name.
                                    string Nombre = (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador)
                                            ? trabajador.NombreCompleto
                                            : SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
                                                ? trabajador.NifCif + "-" + trabajador.NombreCompleto
                                                : trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto;

                                    // The code-plus-NIF sequence again overrides the earlier
                                    // choice and gives code, NIF and full name joined by "-".
                                    Nombre = (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                                       ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto
                                       : Nombre;

                                    trabajadorDetalle = new ListadoTrabajadoresDetalleNominaDto(Nombre, trabajador.Apellido, trabajador.SegundoApellido, 0,
                                          trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);


                                    // Amounts-only mode matches the existing row by worker Id,
                                    // code and NIF, and adds all of the worker's receipts to it.
                                    if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
                                    {
                                        ListadoTrabajadoresDetalleNominaDto trabajadorDetalleexistente = dictionaryListado[row].Trabajadores.Where(x => x.IdTrabajador == trabajador.Id && x.CodigoTrabajador == trabajador.CodigoTrabajador && x.NifCif == trabajador.NifCif).FirstOrDefault();
                                        CalcularDatosPagasDetalleNomina(trabajadorDetalleexistente, pagasByEmpresaAndTrabajador.Value.ToList(),
                                       fechaInicio,
                                       fechaFin,
                                       codigosConceptosDevengos,
                                       codigosConceptosDescuentos);

                                    }
                                    else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
                                    {
                                        // In days/hours mode the worker is skipped and the loop
                                        // goes on to the next worker.
                                        continue;
                                    }
                                    else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                                    {
                                        // Combined mode matches by worker Id, code and display
                                        // name, so the name must equal the stored
                                        // NombreTrabajador.
                                        ListadoTrabajadoresDetalleNominaDto trabajadorDetalleexistente = dictionaryListado[row].Trabajadores.Where(x => x.IdTrabajador == trabajador.Id && x.CodigoTrabajador == trabajador.CodigoTrabajador && x.NombreTrabajador == Nombre).FirstOrDefault();
                                        CalcularDatosPagasDetalleNomina(trabajadorDetalleexistente, pagasByEmpresaAndTrabajador.Value.ToList(),
                                        fechaInicio,
                                        fechaFin,
                                        codigosConceptosDevengos,
                                        codigosConceptosDescuentos);

                                    }



                                }

                            }

                        }



                    }
                    else
                    {
                        ListadoDetalleNominaDto detalleException;

                        detalleException = new ListadoDetalleNominaDto();
                        CrearListaDescripcionesResumenNomina(detalleException);
                        CrearListaDescripcionesImporteResumenNomina(detalleException);

                        detalleException.NombreCentro = centro.ToString();
                        detalleException.NombreEmpresa = centro.NombreEmpresa;
                        detalleException.Periodo = periodo;
                        detalleException.Empresa_Id = pagasByEmpresa.Key;
                        detalleException.Centro_Id = centro.Id;

                        // On a new key, a worker row is built for every worker group (or for every
                        // record of it) and added to detalleCentro.
                        foreach (KeyValuePair<int, List<ReciboPagaExtra>> item in pagasGroupByTrabajador)
                        {
                            if (listadoPorFichas)
                            {
                                // Receipts are split by record id, so each record becomes its own
                                // worker row. The grouping assumes every receipt has a
                                // record set.
                                Dictionary<int, List<ReciboPagaExtra>> pagasGroupByFicha = item.Value.GroupBy(x => x.Ficha.Id).
                                 ToDictionary(x => x.Key, x => x.ToList());

                                foreach (KeyValuePair<int, List<ReciboPagaExtra>> item1 in pagasGroupByFicha)
                                {
                                    // The helper receives the record's receipts, detalleCentro and
                                    // both code arrays, and returns the row to add.
                                    trabajadorDetalle = AddTrabajadorDetalleIncluirPaga(trabajadores,
                                             empresas,
                                             SelectedImportesDiasHoras,
                                             SelectedTipoSecuencia,
                                             fechaInicio,
                                             fechaFin,
                                             detalleCentro,
                                             item1,
                                             listadoPorFichas, codigosConceptosDevengos, codigosConceptosDescuentos);
                                    detalleCentro.Trabajadores.Add(trabajadorDetalle);
                                }

                            }
                            else
                            {
                                // In per-worker mode the helper receives all of the worker's
                                // receipts in this center.
                                trabajadorDetalle = AddTrabajadorDetalleIncluirPaga(trabajadores,
                                        empresas,
                                        SelectedImportesDiasHoras,
                                        SelectedTipoSecuencia,
                                        fechaInicio,
                                        fechaFin,
                                        detalleCentro,
                                        item,
                                        listadoPorFichas, codigosConceptosDevengos, codigosConceptosDescuentos);
                                detalleCentro.Trabajadores.Add(trabajadorDetalle);

                            }


                        }

                        // The entry is stored only when at least one worker row was added. A
                        // center with no rows therefore stays absent, and a later call for it
                        // takes the new-key branch again.
                        if (detalleCentro.Trabajadores != null && detalleCentro.Trabajadores.Count > 0)
                            dictionaryListado.Add(row, detalleCentro);
                    }



                }
            }
        }
        #endregion
    }
}
