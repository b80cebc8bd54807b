/*
 * Lays out a per-centre arrears detail listing from arrears records already grouped by company id.
 * Companies are walked in the order of their first record's company code, and within each company
 * the centres follow the CustomSort order of their centre code. For each centre a
 * ListadoDetalleNominaDto gets header data and a fixed sequence of concept rows, with earning and
 * deduction codes taken from the deduplicated workers of that company. The shared
 * dictionaryListado, keyed by company id and centre code, then picks the path. If the key is
 * present, per-worker or per-file amounts are computed through CalcularDatosAtrasosDetalleNomina;
 * otherwise worker rows are built through AddTrabajadorDetalleIncluirAtraso and the new entry is
 * stored under the key. The code lists are fetched before any row is built, because both the
 * concept rows and the later calculation calls receive them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Exceptions;
using System.Collections.Concurrent;
using Ralrolio.Evolution.Laboral.Domain.Enums;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, IDbContextScoped
    {
    	/// <summary>
    	/// Returns nothing and adds to dictionaryListado only when a centre's key is absent. Most
    	/// Incluir flags go straight to the four code and description helpers. listadoPorFichas,
    	/// SelectedImportesDiasHoras and SelectedTipoSecuencia choose the per-worker path.
    	/// soloAtrasos drops the "Atrasos" row and is also forwarded to the helpers.
    	/// </summary>
    	private void CalculateAtrasoDetalle(IEnumerable<EmpresaLaboralListadoDto> empresas, IEnumerable<CentroListadoDto> Centros, IEnumerable<TrabajadorListadoDto> trabajadores, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoImportesDiasEnum? SelectedImportesDiasHoras, TipoSecuencia1Enum? SelectedTipoSecuencia, DateTime PeriodoInicial, DateTime PeriodoFinal, bool listadoPorFichas, DateTime fechaInicio, DateTime fechaFin, string periodo, Dictionary<string, ListadoDetalleNominaDto> dictionaryListado, Dictionary<int, List<Atraso>> dictionaryAtrasosGroupByEmpresaId, bool incluirbonusCalculado, bool incluirBonusDevengado, bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada, IList<DatosAtraso> datosAtraso, bool soloAtrasos, bool isBonus = false)
	    {
	        // Each company's list must hold at least one record, because the sort key reads the
	        // Empresa of its first element and FirstOrDefault on an empty list yields null.
	        foreach(KeyValuePair<int, List<Atraso>> atrasosByEmpresa in dictionaryAtrasosGroupByEmpresaId.OrderBy(x=> x.Value.FirstOrDefault().Empresa.Codigo))
	        {	        	
	        	// The company DTO may be missing from empresas; the header then falls back to the
	        	// centre's own company name and id below.
	        	EmpresaLaboralListadoDto empresa = empresas.Where(x => x.Id == atrasosByEmpresa.Key).FirstOrDefault();
	        	
	        	// Groups are taken in CustomSort order of CodigoCentro. Grouping keys are
	        	// distinct, so each centre code occurs once per company, and the key built later
	        	// from company id and centre code is unique within this call.
	        	Dictionary<string, List<Atraso>> atrasosGroupByCentro = atrasosByEmpresa.Value.GroupBy(x => x.CodigoCentro).OrderBy(x => x.Key, new CustomSort()).ToDictionary(x => x.Key, x => x.ToList());
	        	
				foreach(KeyValuePair<string, List<Atraso>> atrasosByCentro in atrasosGroupByCentro)
				{	
                	// A matching centre must exist, because centro is dereferenced just below.
                	CentroListadoDto centro = Centros.Where(x => x.CodigoCentro == atrasosByCentro.Key).FirstOrDefault();
                    // Built fresh for every centre: it collects the concept rows, receives the
                    // worker rows in the new-key path and is handed to every calculation call for
                    // this centre.
                    ListadoDetalleNominaDto listaTotalAtrasos = new ListadoDetalleNominaDto();
                    listaTotalAtrasos.NombreCentro = centro.ToString();
                    // The month and four-digit year of both bounds are joined by " a ", so a range
                    // from March to May of one year prints as "03-YYYY a 05-YYYY".
                    listaTotalAtrasos.Periodo = PeriodoInicial.ToString("MM-yyyy") + " a " + PeriodoFinal.ToString("MM-yyyy");
                    if (empresa != null)
                    {
                        listaTotalAtrasos.NombreEmpresa = empresa.ToString();
                        listaTotalAtrasos.Empresa_Id = empresa.Id;
                    }
                    else
                    {
                        listaTotalAtrasos.NombreEmpresa = centro.NombreEmpresa;
                        listaTotalAtrasos.Empresa_Id = centro.IdEmpresa;
                    }
                    listaTotalAtrasos.Centro_Id = centro.Id;
                    // Same fallback as the header: the company DTO's id when found, otherwise the
                    // centre's IdEmpresa. Workers are filtered only by this id, so a centre's code
                    // lists come from every worker of its company, not only from workers of that
                    // centre.
                    int idEmpresa = (empresa != null) ? empresa.Id : centro.IdEmpresa;

                    //Obtenemos los trabajadores únicos para que no aparezcan repetidos
                    List<TrabajadorListadoDto> listaTrabajadoresSinRepetir = trabajadores
                                                                                .Where(t => t.IdEmpresa == idEmpresa)
                                                                                .GroupBy(t => t.Id)
                                                                                .Select(t => t.First())
                                                                                .ToList();

                    // Earning codes and, two lines below, their descriptions come from separate
                    // helpers given the same worker list and flags. The loops below pair them by
                    // position, so devengos must have at least as many entries as Codigos, and
                    // descuentos at least as many as CodigosDescuento.
                    string[] Codigos = GetCodigosConceptosDevengosDetalleNomina(listaTrabajadoresSinRepetir, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);
                    string[] CodigosDescuento = GetCodigosConceptosDescuentosDetalleNomina(listaTrabajadoresSinRepetir, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);
                    string[] devengos = DescripcionesConceptosDevengosDetalleNomina(listaTrabajadoresSinRepetir, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);
                    string[] descuentos = DescripcionConceptosDescuentosDetalleNomina(listaTrabajadoresSinRepetir, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada);
                    string[] listasuperTotales = new[] { "Días cotizados", "Días devengados", "Días trabajados L-V", "Días trabajados L-S", "Días sanción","Días abstención","Días huelga parcial",  "Días huelga total", "Días vacaciones disfrutadas periodo", "Días vacaciones no disfrutadas","Días asuntos propios", "Días expediente regulación empleo",  "Días permiso no retribuido", "Días paga extra" , "Días jornadas reales" , "Días inactividad" , "Horas cotizadas", "Horas devengadas", "Horas extra normales tipo 1", "Horas extra normales tipo 2", "Horas extra estructurales tipo 1", "Horas extra estructurales tipo 2", "Horas noturnas festivas", "Horas formación presencial", "Horas formación a distancia", "Horas complementarias", "Horas de tutoria", "Número semanas" };

                    int index = 0;
                    // One row per earning code, in the order the helper returned them, holding the
                    // description at the same index, 0, and the code itself.
                    foreach (string codigo in Codigos)
                    {
                        string descripcionconcepto = codigo;
                        ConceptoDetalleNomina adddetalle = new ConceptoDetalleNomina(devengos[index], 0, descripcionconcepto);
                        listaTotalAtrasos.ListaCSEmpresa.Add(adddetalle);
                        index++;
                    }
                    // The "Atrasos" row sits between the earning rows and TOTAL BRUTO and is left
                    // out when soloAtrasos is set.
                    if (!soloAtrasos)
                    {
                        ConceptoDetalleNomina addAtraso = new ConceptoDetalleNomina("Atrasos",0, "123456789");
                        listaTotalAtrasos.ListaCSEmpresa.Add(addAtraso);
                    }
           			// Rows are appended in a fixed sequence: earnings, the optional arrears row,
           			// TOTAL BRUTO, deductions, then totals, bases, company costs and cost-per-unit
           			// rows. Inserting or moving one row shifts the position of every row after it.
           			ConceptoDetalleNomina addTotalBruto = new ConceptoDetalleNomina("TOTAL BRUTO", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addTotalBruto);

                    // The index is reset so deduction codes pair with descuentos from position 0;
                    // with three earning codes, leaving it at 3 would start reading descuentos at
                    // its fourth entry.
                    index = 0;
                    foreach (string codigo in CodigosDescuento)
                    {
                        string descripcionconcepto = codigo;
                        ConceptoDetalleNomina adddetalle = new ConceptoDetalleNomina(descuentos[index], 0, descripcionconcepto);
                        listaTotalAtrasos.ListaCSEmpresa.Add(adddetalle);
                        index++;
                    }

           			// From here on every row has an empty code, so these summary rows differ only
           			// by their description text and position.
           			ConceptoDetalleNomina addTotalDescuentoSS = new ConceptoDetalleNomina("TOTAL DESCUENTO S.S.", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addTotalDescuentoSS);

           			ConceptoDetalleNomina addTotalDescuento = new ConceptoDetalleNomina("TOTAL DESCUENTO", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addTotalDescuento);

           			ConceptoDetalleNomina addTotalNeto = new ConceptoDetalleNomina("TOTAL NETO", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addTotalNeto);

           			ConceptoDetalleNomina addBaseSocial = new ConceptoDetalleNomina("BASE S.S. NORMALIZADA", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addBaseSocial);

           			ConceptoDetalleNomina addBaseAccidenteTrabajo = new ConceptoDetalleNomina("BASE A.T. NORMALIZADA", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addBaseAccidenteTrabajo);

           			ConceptoDetalleNomina addBaseHorasExtra = new ConceptoDetalleNomina("BASE HORAS EXTRA", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addBaseHorasExtra);

           			ConceptoDetalleNomina addBaseHorasExtraTres = new ConceptoDetalleNomina("BASE HORAS EXTRA EXTR", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addBaseHorasExtraTres);

           			ConceptoDetalleNomina addProrata = new ConceptoDetalleNomina("PRORRATA PAGAS EXTRAS   ", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addProrata);

           			ConceptoDetalleNomina addBaseIrpf = new ConceptoDetalleNomina("BASE I.R.P.F.", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addBaseIrpf);

           			ConceptoDetalleNomina addPorcentajeIrpf = new ConceptoDetalleNomina("PORCENTAJE I.R.P.F.", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addPorcentajeIrpf);

           			// Company cost block: social security, construction FLC, bonuses and
           			// reductions, ERE, training and TC1 rows, plus a surcharge row, closed by
           			// TOTAL COSTE EMPRESA.
           			ConceptoDetalleNomina addSSEmpresa = new ConceptoDetalleNomina("Seg. Social Empresa", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addSSEmpresa);

           			ConceptoDetalleNomina addCosteFlc = new ConceptoDetalleNomina("Coste FLC Construcción", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addCosteFlc);

           			ConceptoDetalleNomina addBonifRedcSS = new ConceptoDetalleNomina("Bonif. y Reducc. de la Seg. Social", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addBonifRedcSS);

           			ConceptoDetalleNomina addBoniGarantiaJuvenil = new ConceptoDetalleNomina("Bonif. Garantía Juvenil", 0, string.Empty);
                    listaTotalAtrasos.ListaCSEmpresa.Add(addBoniGarantiaJuvenil);

           			ConceptoDetalleNomina addReducSEA = new ConceptoDetalleNomina("Reduccion SEA", 0, string.Empty);
                    listaTotalAtrasos.ListaCSEmpresa.Add(addReducSEA);

           			ConceptoDetalleNomina addBaseERE = new ConceptoDetalleNomina("Base ERE", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addBaseERE);

           			ConceptoDetalleNomina addExoneracionERE = new ConceptoDetalleNomina("Exoneración ERE", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addExoneracionERE);

           			ConceptoDetalleNomina addFormacionPresencial = new ConceptoDetalleNomina("Formación Presencial", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addFormacionPresencial);

           			ConceptoDetalleNomina addFormacionDistancia = new ConceptoDetalleNomina("Formación a Distancia", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addFormacionDistancia);

           			ConceptoDetalleNomina addFormacionTutoria = new ConceptoDetalleNomina("Formación Tutoría", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addFormacionTutoria);

           			ConceptoDetalleNomina addFormacionContinua = new ConceptoDetalleNomina("Formación Continua", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addFormacionContinua);

           			ConceptoDetalleNomina addCosteTC1 = new ConceptoDetalleNomina("Coste TC1", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addCosteTC1);

           			ConceptoDetalleNomina addRecargo = new ConceptoDetalleNomina("Recargo", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addRecargo);

           			ConceptoDetalleNomina addTotalCosteEmpresa = new ConceptoDetalleNomina("TOTAL COSTE EMPRESA", 0, string.Empty);

                    listaTotalAtrasos.ListaCSEmpresa.Add(addTotalCosteEmpresa);

           			ConceptoDetalleNomina addCosteDiario = new ConceptoDetalleNomina("Coste Diario", 0, string.Empty);
                    listaTotalAtrasos.ListaCSEmpresa.Add(addCosteDiario);

           			ConceptoDetalleNomina addCosteHoraDevengada = new ConceptoDetalleNomina("Coste Hora Devengada", 0, string.Empty);
                    listaTotalAtrasos.ListaCSEmpresa.Add(addCosteHoraDevengada);

           			// Key of the centre in dictionaryListado: the company id from the outer
           			// dictionary (not the fallback idEmpresa) and the centre code, joined by an
           			// underscore. Company 12 with centre "003" gives "12_003".
           			string arg = atrasosByEmpresa.Key.ToString() + "_" + atrasosByCentro.Key.ToString();

                    // The centre's records grouped by worker id; every record needs a Trabajador,
                    // since its Id is read for the key.
                    Dictionary<int, List<Atraso>> AtrasosFicha = atrasosByCentro.Value.GroupBy(x => x.Trabajador.Id).ToDictionary(x => x.Key, x => x.ToList());
                        
                    // A present key means an entry for this centre is already registered, so
                    // amounts are calculated against that entry's worker rows. An absent key
                    // builds a new entry and registers it.
                    if (dictionaryListado.ContainsKey(arg))
                    {
                    	 if (dictionaryListado.ContainsKey(arg))
                    	 {
	                    	 // One pass per worker of this centre; with listadoPorFichas the
	                    	 // worker's records are split further by file, and each file is
	                    	 // calculated separately.
	                    	 foreach (KeyValuePair<int, List<Atraso>> pagasByEmpresaAndTrabajador in AtrasosFicha)
				             {
				             	
				                if (listadoPorFichas)
				                {
				                    // Every record needs a non-null Ficha, because its Id is the
				                    // grouping key; files are taken in ascending Ficha.Id order.
				                    Dictionary<int, List<Atraso>> atrasosGroupByFicha = pagasByEmpresaAndTrabajador.Value.GroupBy(x => x.Ficha.Id).OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.ToList());
				                    
				                    foreach (KeyValuePair<int, List<Atraso>> finiqutisoByFicha in atrasosGroupByFicha)
				                    {
				                        // Ids are compared as strings, which for integer ids
				                        // matches comparing the numbers. The worker must be
				                        // present in trabajadores, because its fields are read
				                        // below without a null check.
				                        TrabajadorListadoDto trabajador = trabajadores.Where(t => t.Id.ToString().Equals(pagasByEmpresaAndTrabajador.Key.ToString())).FirstOrDefault();
				                        // File number shown in the label: Numero of the first
				                        // record's Ficha, or 0 when that record or its Ficha is
				                        // null.
				                        int numeroficha = finiqutisoByFicha.Value.FirstOrDefault() != null && finiqutisoByFicha.Value.FirstOrDefault().Ficha != null ? finiqutisoByFicha.Value.FirstOrDefault().Ficha.Numero : 0;
				                        // The label depends on the sequence type: name only; NIF,
				                        // hyphen and name; or else worker code, dot, file number,
				                        // hyphen and name. Code 15 on file 2 reads "15.2-"
				                        // followed by the full name.
				                        var descripcion = (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador) ? trabajador.NombreCompleto : (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador) ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "." + numeroficha + "-" + trabajador.NombreCompleto;
				                        // The code-and-NIF sequence replaces the label above and
				                        // adds the NIF after the file number, giving "15.2-" plus
				                        // NIF, hyphen and name.
				                        descripcion = (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador) ? trabajador.CodigoTrabajador + "." + numeroficha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : descripcion;
				                        ListadoTrabajadoresDetalleNominaDto total = new ListadoTrabajadoresDetalleNominaDto(descripcion, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);
				                        // Importes and Importes_DiasHoras run the same
				                        // calculation, DiasHoras skips to the next file, and a
				                        // null or any other value calculates nothing for this
				                        // file.
				                        if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
				                        {
				                            // The worker row passed in is the first entry of the
				                            // registered listing whose IdTrabajador, as a string,
				                            // equals this group's key, or null when none matches.
				                            // The current file's records, both code lists and
				                            // listaTotalAtrasos are passed with it.
				                            CalcularDatosAtrasosDetalleNomina(dictionaryListado[arg].Trabajadores.Where(x => x.IdTrabajador.ToString().Equals(finiqutisoByFicha.Key.ToString())).FirstOrDefault(), finiqutisoByFicha.Value.ToList(),  fechaInicio, fechaFin, Codigos, CodigosDescuento, datosAtraso, soloAtrasos, listaTotalAtrasos, isBonus);
				                        }
				                        else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
				                        {
				                            // Only amounts are calculated in this method, so the
				                            // days-and-hours choice leaves the registered entry as
				                            // it is for this file.
				                            continue;
				                        }
				                        else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
				                        {
				                            CalcularDatosAtrasosDetalleNomina(dictionaryListado[arg].Trabajadores.Where(x => x.IdTrabajador.ToString().Equals(finiqutisoByFicha.Key.ToString())).FirstOrDefault(), finiqutisoByFicha.Value.ToList(),  fechaInicio, fechaFin, Codigos, CodigosDescuento, datosAtraso, soloAtrasos, listaTotalAtrasos, isBonus);
				                        }
				                    }

				                }
				                else
				                {

				                    // Without files there is one lookup, label and calculation per
				                    // worker, using all of that worker's records in the centre.
				                    TrabajadorListadoDto trabajador = trabajadores.Where(t => t.Id.ToString().Equals(pagasByEmpresaAndTrabajador.Key.ToString())).FirstOrDefault();
				                    // Same label choices as the per-file case but without the file
				                    // number, for example "15-" followed by the full name.
				                    var descripcion = (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador) ? trabajador.NombreCompleto : (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador) ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto;
				                    descripcion = (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador) ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : descripcion;
				                    ListadoTrabajadoresDetalleNominaDto total = new ListadoTrabajadoresDetalleNominaDto(descripcion, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);

				                    // Here the worker row is matched on the worker id, and the
				                    // same three-way choice as in the per-file branch applies.
				                    if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
				                    {
				                        CalcularDatosAtrasosDetalleNomina(dictionaryListado[arg].Trabajadores.Where(x => x.IdTrabajador.ToString().Equals(pagasByEmpresaAndTrabajador.Key.ToString())).FirstOrDefault(), pagasByEmpresaAndTrabajador.Value.ToList(),  fechaInicio, fechaFin, Codigos, CodigosDescuento, datosAtraso, soloAtrasos, listaTotalAtrasos, isBonus);
				                    }
				                    else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
				                    {

				                        continue;
				                    }
				                    else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
				                    {

				                        CalcularDatosAtrasosDetalleNomina(dictionaryListado[arg].Trabajadores.Where(x => x.IdTrabajador.ToString().Equals(pagasByEmpresaAndTrabajador.Key.ToString())).FirstOrDefault(), pagasByEmpresaAndTrabajador.Value.ToList(),  fechaInicio, fechaFin, Codigos, CodigosDescuento, datosAtraso, soloAtrasos, listaTotalAtrasos, isBonus);

				                    }

				                }
				             }
				         }

				     }
				     else
                    {
                        // dnomina receives the summary descriptions and this centre's header data.
                        // Its period comes from the periodo argument rather than from the range
                        // format used for listaTotalAtrasos.
                        ListadoDetalleNominaDto dnomina = new ListadoDetalleNominaDto();
	                    CrearListaDescripcionesResumenNomina(dnomina);
	                    CrearListaDescripcionesImporteResumenNomina(dnomina);
	                    dnomina.NombreCentro = centro.ToString() ;
	                    dnomina.NombreEmpresa = centro.NombreEmpresa;
	                    dnomina.Periodo = periodo;
	                    // The company id comes from the outer dictionary key even when the company
	                    // DTO was not found.
	                    dnomina.Empresa_Id = atrasosByEmpresa.Key;
	                    dnomina.Centro_Id = centro.Id;

	                    // Each worker, or each file of a worker when listadoPorFichas is set,
	                    // yields one row from AddTrabajadorDetalleIncluirAtraso, which is appended
	                    // to listaTotalAtrasos.Trabajadores. There is no days-and-hours branch
	                    // here because SelectedImportesDiasHoras is passed to that helper.
	                    foreach (KeyValuePair<int, List<Atraso>> pagasByEmpresaAndTrabajador in AtrasosFicha)
                    	{
                    		if (listadoPorFichas)
                    		 {
                    		 	// Files are ordered by ascending Ficha.Id, so the worker's rows
                    		 	// are appended in that order.
                    		 	Dictionary<int, List<Atraso>> atrasosGroupByFicha = pagasByEmpresaAndTrabajador.Value.GroupBy(x => x.Ficha.Id).OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.ToList());

                    		 	foreach (KeyValuePair<int, List<Atraso>> finiqutisoByFicha in atrasosGroupByFicha)
                    		 	{
                    		 		ListadoTrabajadoresDetalleNominaDto trabajadordetalle = AddTrabajadorDetalleIncluirAtraso( trabajadores, empresas, SelectedImportesDiasHoras, SelectedTipoSecuencia, fechaInicio, fechaFin, listaTotalAtrasos, finiqutisoByFicha, listadoPorFichas, Codigos, CodigosDescuento, soloAtrasos, isBonus);	
                    		 		listaTotalAtrasos.Trabajadores.Add(trabajadordetalle);
                    		 	}
                    		 } 
                    		 else
                    		 {   
                    		 	ListadoTrabajadoresDetalleNominaDto trabajadordetalle = AddTrabajadorDetalleIncluirAtraso( trabajadores, empresas, SelectedImportesDiasHoras, SelectedTipoSecuencia, fechaInicio, fechaFin, listaTotalAtrasos, pagasByEmpresaAndTrabajador, listadoPorFichas, Codigos, CodigosDescuento, soloAtrasos, isBonus);	
                    		 	listaTotalAtrasos.Trabajadores.Add(trabajadordetalle);
                    		 }
                    		
                    	}

                        // The entry is registered only when it received at least one worker row.
                        // Add cannot meet an existing key here, because this branch runs only when
                        // arg is absent and arg is unique per company and centre within this call.
                        if (listaTotalAtrasos.Trabajadores != null && listaTotalAtrasos.Trabajadores.Count > 0)
                            dictionaryListado.Add(arg, listaTotalAtrasos);
                    }
	        	
		        }
			}
	    }
    }
}
