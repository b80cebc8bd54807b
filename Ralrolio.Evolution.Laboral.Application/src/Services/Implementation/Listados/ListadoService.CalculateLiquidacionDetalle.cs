/*
 * Builds the per-centre detail blocks of a payroll listing from settlement (Liquidacion) records
 * and merges them into a dictionary the caller passes in and that this code changes in place.
 * Settlements arrive grouped by company id and are split here by centre code. For each centre a
 * header is built with name, period and concept rows set to zero, using the concept code and
 * description lookups. If the dictionary already holds that company and centre key, the settlement
 * amounts are added to worker rows already stored there by
 * CalcularDatosLiquidacionesDetalleNomina. Otherwise worker rows come from
 * AddTrabajadorDetalleIncluirLiquidacion and the new block is stored, grouping either by worker or
 * by worker record (ficha) when listadoPorFichas is set.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Returns nothing: its result is what it adds to dictionaryListado. The settlement groups
        /// drive the loops, while empresas, Centros and trabajadores are only looked up.
        /// PeriodoInicial and PeriodoFinal feed the header text and the concept lookups, and
        /// fechaInicio and fechaFin go to the amount calculation. Every settlement is cast to
        /// Sueldo, so each item must be a Sueldo at runtime or the cast throws.
        /// </summary>
        private void CalculateLiquidacionDetalle(IEnumerable<EmpresaLaboralListadoDto> empresas, IEnumerable<CentroListadoDto> Centros, IEnumerable<TrabajadorListadoDto> trabajadores, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoImportesDiasEnum? SelectedImportesDiasHoras, TipoSecuencia1Enum? SelectedTipoSecuencia, DateTime PeriodoInicial, DateTime PeriodoFinal, bool listadoPorFichas, DateTime fechaInicio, DateTime fechaFin, string periodo, Dictionary<string, ListadoDetalleNominaDto> dictionaryListado, Dictionary<int, List<Liquidacion>> dictionaryLiquidacionesGroupByEmpresaId, bool incluirbonusCalculado, bool incluirBonusDevengado, bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada, IList<DatosLiquidacion> datosLiquidacion, bool soloAtrasos)
        {
            // Companies are visited in order of the company code of their first settlement. Each
            // group's list must hold at least one item, since FirstOrDefault on an empty list
            // gives null and reading its Empresa throws.
            foreach (var atrasosByEmpresa in dictionaryLiquidacionesGroupByEmpresaId.OrderBy(x => ((Sueldo)x.Value.FirstOrDefault()).Empresa.Codigo))
            {
                // The company DTO is found through the work centre of the first settlement's
                // record. Any company listing that centre matches, and the result may be null,
                // which the branch below handles.
                var empresa = empresas.Where(x => x.Centros.Any(y => y.Id == atrasosByEmpresa.Value.FirstOrDefault().Ficha.DatosIdentificacion.CentroTrabajo.Id)).FirstOrDefault();
                // Settlements are split by centre code and sorted with CustomSort before
                // ToDictionary, so the loop below enumerates the centres in that order.
                Dictionary<string, List<Liquidacion>> liquidacionesGroupByCentro = atrasosByEmpresa.Value.GroupBy(x => ((Sueldo)x).CodigoCentro).OrderBy(x => x.Key, new CustomSort()).ToDictionary(x => x.Key, x => x.ToList());
                foreach (var liquidacionesByCentro in liquidacionesGroupByCentro)
                {
                    // The centre DTO is matched by the work-centre id of the first settlement in
                    // the group. Centros must contain it, since the next lines call members on
                    // centro without a null check.
                    var centro = Centros.Where(x => x.Id == liquidacionesByCentro.Value.FirstOrDefault().Ficha.DatosIdentificacion.CentroTrabajo.Id).FirstOrDefault();

                    var detalle = new ListadoDetalleNominaDto();
                    detalle.NombreCentro = centro.ToString();
                    // The period text is the start and end month, each formatted as two-digit
                    // month, dash, four-digit year, joined by " a ".
                    detalle.Periodo = PeriodoInicial.ToString("MM-yyyy") + " a " + PeriodoFinal.ToString("MM-yyyy");

                    // When no company DTO lists this centre, the name and id come from the centre
                    // DTO itself.
                    if (empresa != null)
                    {
                        detalle.NombreEmpresa = empresa.ToString();
                        detalle.Empresa_Id = empresa.Id;
                    }
                    else
                    {
                        detalle.NombreEmpresa = centro.NombreEmpresa;
                        detalle.Empresa_Id = centro.IdEmpresa;
                    }

                    detalle.Centro_Id = centro.Id;

                    // Same choice as above, kept in a local so the worker filter below uses the
                    // same company id as the header.
                    int idEmpresa = empresa != null ? empresa.Id : centro.IdEmpresa;

                    // Workers are kept only when they belong to this company and centre and at
                    // least one include flag is set. If every flag is false the list is empty.
                    // Duplicates by Id keep only the first occurrence.
                    List<TrabajadorListadoDto> trabajadoresDistinct =
                        trabajadores.Where(t => t.IdEmpresaLaboral == idEmpresa && t.IdCentro == centro.Id && (IncluirNomina || IncluirPagaExtra || IncluirFiniquito || IncluirAtrasoDevengado || IncluirAtrasoCalculado || incluirbonusCalculado || incluirBonusDevengado || incluirLiquidacionCalculada || incluirLiquidacionDevengada)).GroupBy(t => t.Id).Select(t => t.First()).ToList();
                    //Generar el nombre de las fila en la página 1. En función del tipo de conceptos devengo o descuento
                    string[] codigosDevengos = GetCodigosConceptosDevengosDetalleNomina(trabajadoresDistinct, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);
                    string[] codigosDescuentos = GetCodigosConceptosDescuentosDetalleNomina(trabajadoresDistinct, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);

                    
                    // The description arrays are read by the same index as the code arrays in the
                    // loops below. They must be in the same order and at least as long as their
                    // code arrays, or the lookup throws IndexOutOfRangeException.
                    string[] devengosDetalleNomina = DescripcionesConceptosDevengosDetalleNomina(trabajadoresDistinct, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);
                    string[] descuetnosDetalleNomina = DescripcionConceptosDescuentosDetalleNomina(trabajadoresDistinct, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);

                    string[] descripcionDias = new string[] {"Días cotizados","Días devengados","Días trabajados L-V","Días trabajados L-S"
                    ,"Días sanción","Días abstención","Días huelga parcial","Días huelga total","Días vacaciones disfrutadas periodo"
                    ,"Días vacaciones no disfrutadas","Días asuntos propios","Días expediente regulación empleo","Días permiso no retribuido","Días paga extra","Días jornadas reales",
                    "Días inactividad",
                    "Horas cotizadas","Horas devengadas","Horas extra normales tipo 1","Horas extra normales tipo 2"
                    ,"Horas extra estructurales tipo 1","Horas extra estructurales tipo 2"
                    ,"Horas noturnas festivas",
                    "Horas formación presencial","Horas formación a distancia","Horas complementarias","Horas de tutoria",
                    "Número semanas"};


                    // Rows go into ListaCSEmpresa in a fixed sequence: earnings concepts, the
                    // optional Atrasos row, gross total, deduction concepts, then the summary and
                    // cost rows. All amounts start at zero.
                    int index = 0;
                    // lo primero son los devengos
                    foreach (var codigoDevengo in codigosDevengos)
                    {
                        string codigoConcepto = codigoDevengo;
                        ConceptoDetalleNomina con = new ConceptoDetalleNomina(devengosDetalleNomina[index], 0, codigoConcepto);
                        detalle.ListaCSEmpresa.Add(con);
                        index++;
                    }
                    // The Atrasos row is added only when the listing is not restricted to arrears.
                    // It carries a fixed code, while the total and summary rows carry an empty
                    // code.
                    if (!soloAtrasos)
                    {
                        ConceptoDetalleNomina atra2 = new ConceptoDetalleNomina("Atrasos", 0, "123456789");
                        detalle.ListaCSEmpresa.Add(atra2);
                    }
                    ConceptoDetalleNomina total = new ConceptoDetalleNomina("TOTAL BRUTO", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(total);

                    // The index restarts so that deduction descriptions pair with deduction codes
                    // from position zero.
                    index = 0;
                    foreach (var codigoDescuento in codigosDescuentos)
                    {
                        string codigoConcepto = codigoDescuento;
                        ConceptoDetalleNomina con = new ConceptoDetalleNomina(descuetnosDetalleNomina[index], 0, codigoConcepto);
                        detalle.ListaCSEmpresa.Add(con);
                        index++;
                    }
                    // These summary rows have no concept code. They are label rows with amount
                    // zero, in the order the listing shows them.
                    ConceptoDetalleNomina totalDescuentoSS = new ConceptoDetalleNomina("TOTAL DESCUENTO S.S.", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(totalDescuentoSS);
                    ConceptoDetalleNomina total1 = new ConceptoDetalleNomina("TOTAL DESCUENTO", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(total1);
                    ConceptoDetalleNomina neto = new ConceptoDetalleNomina("TOTAL NETO", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(neto);
                    ConceptoDetalleNomina COTNORM = new ConceptoDetalleNomina("BASE S.S. NORMALIZADA", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(COTNORM);
                    ConceptoDetalleNomina AT = new ConceptoDetalleNomina("BASE A.T. NORMALIZADA", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(AT);
                    ConceptoDetalleNomina HEBASE = new ConceptoDetalleNomina("BASE HORAS EXTRA", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(HEBASE);
                    ConceptoDetalleNomina HEBASEE = new ConceptoDetalleNomina("BASE HORAS EXTRA EXTR", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(HEBASEE);
                    ConceptoDetalleNomina PRORRATAPAGASEXTRAS = new ConceptoDetalleNomina("PRORRATA PAGAS EXTRAS   ", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(PRORRATAPAGASEXTRAS);
                    ConceptoDetalleNomina IRPFBASE = new ConceptoDetalleNomina("BASE I.R.P.F.", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(IRPFBASE);
                    ConceptoDetalleNomina IRPFPORCENTAJE = new ConceptoDetalleNomina("PORCENTAJE I.R.P.F.", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(IRPFPORCENTAJE);
                    ConceptoDetalleNomina SEGURIDADSOCIALEMPRESA = new ConceptoDetalleNomina("Seg. Social Empresa", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(SEGURIDADSOCIALEMPRESA);
                    ConceptoDetalleNomina CONSTRUCCION = new ConceptoDetalleNomina("Coste FLC Construcción", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(CONSTRUCCION);
                    ConceptoDetalleNomina boniughf = new ConceptoDetalleNomina("Bonif. y Reducc. de la Seg. Social", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(boniughf);
                    ConceptoDetalleNomina BONIFICACIONES = new ConceptoDetalleNomina("Bonif. Garantía Juvenil", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(BONIFICACIONES);
                    ConceptoDetalleNomina REDUCCION = new ConceptoDetalleNomina("Reduccion SEA", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(REDUCCION);
                    ConceptoDetalleNomina BASEERE = new ConceptoDetalleNomina("Base ERE", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(BASEERE);
                    ConceptoDetalleNomina EXONERACIONERE = new ConceptoDetalleNomina("Exoneración ERE", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(EXONERACIONERE);
                    ConceptoDetalleNomina FORMACION = new ConceptoDetalleNomina("Formación Presencial", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(FORMACION);
                    ConceptoDetalleNomina FORMACIONDISTANCIA = new ConceptoDetalleNomina("Formación a Distancia", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(FORMACIONDISTANCIA);
                    ConceptoDetalleNomina FORMACIONTUTORIA = new ConceptoDetalleNomina("Formación Tutoría", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(FORMACIONTUTORIA);
                    ConceptoDetalleNomina FORMACIONCONTINUA = new ConceptoDetalleNomina("Formación Continua", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(FORMACIONCONTINUA);
                    ConceptoDetalleNomina TC1 = new ConceptoDetalleNomina("Coste TC1", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(TC1);
                    ConceptoDetalleNomina RECARGO = new ConceptoDetalleNomina("Recargo", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(RECARGO);
                    ConceptoDetalleNomina TOTAL = new ConceptoDetalleNomina("TOTAL COSTE EMPRESA", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(TOTAL);
                    ConceptoDetalleNomina COSTE = new ConceptoDetalleNomina("Coste Diario", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(COSTE);
                    ConceptoDetalleNomina COSTERAZ = new ConceptoDetalleNomina("Coste Hora Devengada", 0, string.Empty);
                    detalle.ListaCSEmpresa.Add(COSTERAZ);

                    // The key joins the company id and the centre code. For example, company 7 and
                    // centre code "03" give "7_03". The same key decides below whether this centre
                    // is already in dictionaryListado.
                    string idCentroKey = atrasosByEmpresa.Key.ToString() + "_" + liquidacionesByCentro.Key.ToString();
                    // Settlements of the centre are grouped per worker id, and each group becomes
                    // one worker entry or, with listadoPorFichas, several record entries.
                    Dictionary<int, List<Liquidacion>> liquidacionesByEmpresaAndTrabajador = liquidacionesByCentro.Value.GroupBy(x => ((Sueldo)x).Trabajador.Id).ToDictionary(x => x.Key, x => x.ToList());

                    // Ahora hacer lo mismo con los atrasos

                    if (dictionaryListado.ContainsKey(idCentroKey))
                    {


                        // In this branch amounts are added to rows already stored under the key.
                        // The header built above is not stored again.
                        if (dictionaryListado.ContainsKey(idCentroKey))
                        {

                            foreach (var trabajadorBttasos in liquidacionesByEmpresaAndTrabajador)
                            {

                                // With listadoPorFichas each worker's settlements are split by
                                // record id, so a worker with two records gets two separate
                                // entries.
                                if (listadoPorFichas)
                                {
                                    // Record groups are sorted by record id before ToDictionary,
                                    // and the loop enumerates them in that order.
                                    Dictionary<int, List<Liquidacion>> liquidacionesPorFicha = trabajadorBttasos.Value.GroupBy(x => ((Sueldo)x).Ficha.Id).OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.ToList());
                                    foreach (var liquidacionesByFicha in liquidacionesPorFicha)
                                    {
                                        // The worker is matched by the id the settlements are
                                        // grouped by. If no TrabajadorListadoDto has it,
                                        // trabajadorListado is null and building the name throws.
                                        var trabajadorListado = trabajadores.Where(x => x.Id == trabajadorBttasos.Key).FirstOrDefault();
                                        // Falls back to record number 0 when the first settlement
                                        // or its record is null.
                                        int nFicha = liquidacionesByFicha.Value.FirstOrDefault() == null || ((Sueldo)liquidacionesByFicha.Value.FirstOrDefault()).Ficha == null ? 0 : ((Sueldo)liquidacionesByFicha.Value.FirstOrDefault()).Ficha.Numero;
                                        string trabajador;
                                        // The label is built as for the record's row, which is
                                        // then found by the record id it carries when listing by
                                        // records.
                                        if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador)
                                            trabajador = trabajadorListado.NombreCompleto;
                                        else if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
                                            trabajador = trabajadorListado.NifCif + "-" + trabajadorListado.NombreCompleto;
                                        else
                                            trabajador = trabajadorListado.CodigoTrabajador + "." + nFicha + "-" + trabajadorListado.NombreCompleto;

                                        // CodigoTrabajador_NifTrabajador goes through the last else first and is
                                        // then overwritten here.
                                        if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                                            trabajador = trabajadorListado.CodigoTrabajador + "." + nFicha + "-" + trabajadorListado.NifCif + "-" + trabajadorListado.NombreCompleto;
                                        // The row object is built from the worker DTO, with amount
                                        // zero and the worker's id, code and tax id.
                                        var tra = new ListadoTrabajadoresDetalleNominaDto(trabajador, trabajadorListado.Apellido, trabajadorListado.SegundoApellido, 0, trabajadorListado.Id, trabajadorListado.CodigoTrabajador, trabajadorListado.NifCif);
                                        if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
                                        {
                                            // If no existing row has the record's id, trabajadorDe
                                            // is null and is still passed on.
                                            var trabajadorDe = dictionaryListado[idCentroKey].Trabajadores.Where(x => x.IdTrabajador == liquidacionesByFicha.Key).FirstOrDefault();

                                            // Adds this record's settlements into the existing
                                            // row, using the same code arrays as the header so
                                            // amounts land on matching concepts.
                                            CalcularDatosLiquidacionesDetalleNomina(trabajadorDe, liquidacionesByFicha.Value.ToList(), fechaInicio, fechaFin, codigosDevengos, codigosDescuentos, datosLiquidacion);
                                        }
                                        else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
                                        {
                                            // In DiasHoras mode the record is skipped
                                            // and no amounts are added.
                                            continue;
                                        }
                                        else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                                        {
                                            // Same as the Importes case: both modes that include
                                            // amounts accumulate into the stored row. A null
                                            // SelectedImportesDiasHoras matches no branch, so
                                            // nothing is added.
                                            var trabajadorDe = dictionaryListado[idCentroKey].Trabajadores.Where(x => x.IdTrabajador == liquidacionesByFicha.Key).FirstOrDefault();

                                            CalcularDatosLiquidacionesDetalleNomina(trabajadorDe, liquidacionesByFicha.Value.ToList(), fechaInicio, fechaFin, codigosDevengos, codigosDescuentos, datosLiquidacion);
                                        }
                                    }
                                }

                                else
                                {
                                    //Generar El nombre del trabajador. En función de la ordenación elegida: Apellidos,Nombre / Nif,Apellidos + Nombre/Código
                                    var trabajadorListado = trabajadores.Where(x => x.Id == trabajadorBttasos.Key).FirstOrDefault();
                                    // Without records the label has no record number. For example,
                                    // worker code 15 gives "15-" followed by the full name.
                                    string trabajador;
                                    if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador)
                                        trabajador = trabajadorListado.NombreCompleto;
                                    else if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
                                        trabajador = trabajadorListado.NifCif + "-" + trabajadorListado.NombreCompleto;
                                    else
                                        trabajador = trabajadorListado.CodigoTrabajador + "-" + trabajadorListado.NombreCompleto;

                                    // As in the record branch, this mode first takes the last else
                                    // above and then replaces the label with code, tax id and
                                    // name.
                                    if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                                        trabajador = trabajadorListado.CodigoTrabajador + "-" + trabajadorListado.NifCif + "-" + trabajadorListado.NombreCompleto;
                                    var tra = new ListadoTrabajadoresDetalleNominaDto(trabajador, trabajadorListado.Apellido, trabajadorListado.SegundoApellido, 0, trabajadorListado.Id, trabajadorListado.CodigoTrabajador, trabajadorListado.NifCif);
                                    // Here the stored row is matched by the worker id taken from
                                    // the DTO, not by a record id as in the listing by records.
                                    if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
                                    {
                                        var trabajadorDe = dictionaryListado[idCentroKey].Trabajadores.Where(x => x.IdTrabajador == tra.IdTrabajador).FirstOrDefault();

                                        // Passes all of the worker's settlements at once, across
                                        // all of their records.
                                        CalcularDatosLiquidacionesDetalleNomina(trabajadorDe, trabajadorBttasos.Value.ToList(), fechaInicio, fechaFin, codigosDevengos, codigosDescuentos, datosLiquidacion);
                                    }
                                    else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
                                    {
                                        // In DiasHoras mode the worker's settlements add no
                                        // amounts, and the loop moves to the next worker.
                                        continue;
                                    }
                                    else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                                    {
                                        var trabajadorDe = dictionaryListado[idCentroKey].Trabajadores.Where(x => x.IdTrabajador == tra.IdTrabajador).FirstOrDefault();

                                        // Same accumulation as the Importes case, for the mode
                                        // that shows both amounts and days or hours.
                                        CalcularDatosLiquidacionesDetalleNomina(trabajadorDe, trabajadorBttasos.Value.ToList(), fechaInicio, fechaFin, codigosDevengos, codigosDescuentos, datosLiquidacion);
                                    }
                                }

                            }
                        }

                    }
                    else    //En este caso no existe el centro que estamos creando por tanto estamos en el primer trabajador y debemos de añadirle el centro. Luego ya le añadiré la línea del concepto
                    {
                        // This object gets the summary description lists and the centre, company,
                        // period and ids, with Empresa_Id taken from the group key.
                        var detalleNomina = new ListadoDetalleNominaDto();
                        CrearListaDescripcionesResumenNomina(detalleNomina);
                        CrearListaDescripcionesImporteResumenNomina(detalleNomina);
                        detalleNomina.NombreCentro = centro.ToString();
                        detalleNomina.NombreEmpresa = centro.NombreEmpresa;
                        detalleNomina.Periodo = periodo;
                        detalleNomina.Empresa_Id = atrasosByEmpresa.Key;
                        detalleNomina.Centro_Id = centro.Id;

                        // Worker rows are created with AddTrabajadorDetalleIncluirLiquidacion and
                        // attached to detalle, the header built above with its concept rows.
                        foreach (var trabajadorBttasos in liquidacionesByEmpresaAndTrabajador)
                        {

                            if (listadoPorFichas)
                            {
                                // Same record split and order as in the branch that adds to
                                // existing rows.
                                Dictionary<int, List<Liquidacion>> liquidacionesPorFicha = trabajadorBttasos.Value.GroupBy(x => ((Sueldo)x).Ficha.Id).OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.ToList());
                                foreach (var liquidacionesByFicha in liquidacionesPorFicha)
                                {
                                    // The record group, keyed by record id, is passed in the same
                                    // way as a worker group in the else below. The call receives
                                    // listadoPorFichas so it can tell the two apart.
                                    var trabajador = AddTrabajadorDetalleIncluirLiquidacion(trabajadores, empresas, SelectedImportesDiasHoras, SelectedTipoSecuencia, fechaInicio, fechaFin, detalle, liquidacionesByFicha, listadoPorFichas, codigosDevengos, codigosDescuentos, datosLiquidacion);
                                    detalle.Trabajadores.Add(trabajador);
                                }
                            }
                            else
                            {
                                // The worker group, keyed by worker id, is passed whole, so one
                                // row covers all of the worker's settlements in this centre.
                                var trabajador = AddTrabajadorDetalleIncluirLiquidacion(trabajadores, empresas, SelectedImportesDiasHoras, SelectedTipoSecuencia, fechaInicio, fechaFin, detalle, trabajadorBttasos, listadoPorFichas, codigosDevengos, codigosDescuentos, datosLiquidacion);
                                detalle.Trabajadores.Add(trabajador);
                            }
                        }
                        // The centre is stored only if at least one worker row was added. Because
                        // this runs only when the key was absent, Add cannot meet a duplicate key
                        // here, and later groups for the same key take the accumulating branch.
                        if (detalle.Trabajadores != null && detalle.Trabajadores.Count > 0)
                            dictionaryListado.Add(idCentroKey, detalle);
                    }

                }
            }
        }
    }
}
