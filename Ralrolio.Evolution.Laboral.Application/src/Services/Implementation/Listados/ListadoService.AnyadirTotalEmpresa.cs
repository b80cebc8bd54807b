/*
 * Builds the company-level totals of a payroll listing. AnyadirTotalEmpresa groups the per-centre
 * rows by Empresa_Id and, for each company, passes its rows through to the output and then appends
 * a summary row. That row's "TOTAL EMPRESA" line adds up the concepts of the centre total lines,
 * matched by CodigoCS. Its concept template comes from the description helpers chosen by tipo, so
 * a concept missing from the template is not totalled. In "Departamento/Categoria" mode, the row
 * emitted instead carries one total line per category followed by the company total line.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    /// <summary>
    /// Implementación del Servicio de Aplicación ListadoService
    /// </summary>
    /// <remarks>
    /// ListadoService
    /// </remarks>
    public partial class ListadoService : IListadoService
    {
        #region Métodos privados

        /// <summary>
        /// Returns a new list, but the input rows are placed in it and may be modified in place, so
        /// the caller's objects change too. A concept template is built only when tipo is
        /// "Resumen", "Detalle" or "Departamento/Categoria". The Incluir flags, periods and
        /// soloAtrasos are only forwarded to CrearDescripcionesTotalDetalle.
        /// </summary>
        private IList<ListadoDetalleNominaDto> AnyadirTotalEmpresa(List<ListadoDetalleNominaDto> listadoByCentros, string tipo, IList<TrabajadorListadoDto> listaTrabajadores, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, DateTime PeriodoInicial, DateTime PeriodoFinal, bool imprimirSoloTotales, bool IncluirBonusCalculado, bool IncluirBonusDevengado, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool soloAtrasos)
        {
            var listado = new List<ListadoDetalleNominaDto>();

            // GroupBy keeps the order in which each Empresa_Id first appears, so companies come
            // out in input order, each with its rows followed by its total.
            var listadoCondenominaciones = listadoByCentros.GroupBy(x => (x.Empresa_Id));

            foreach (var listaPorEmpresa in listadoCondenominaciones)
            {
                // nuevoResumen collects the company-wide total, and nuevoDetalle the per-category
                // lines that are only emitted in Departamento/Categoria mode.
                var nuevoResumen = new ListadoDetalleNominaDto();
                var nuevoDetalle = new ListadoDetalleNominaDto();

                if (tipo == "Resumen")
                {
                    CrearListaDescripcionesResumenNomina(nuevoResumen);

                    CrearListaDescripcionesImporteResumenNomina(nuevoResumen);
                }
                else
                { 
                    if (tipo == "Detalle" || tipo == "Departamento/Categoria")
                    {
                        // Builds the same template into each of the two objects from identical
                        // arguments.
                        CrearDescripcionesTotalDetalle(listaTrabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito,
                                                        IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal,
                                                        IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado,
                                                        IncluirLiquidacionDevengado, listaPorEmpresa, nuevoResumen, soloAtrasos);

                        CrearDescripcionesTotalDetalle(listaTrabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito,
                                                        IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal,
                                                        IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado,
                                                        IncluirLiquidacionDevengado, listaPorEmpresa, nuevoDetalle, soloAtrasos);
                    }
                }


                // Seeds the company total line with a copy of every template concept, starting
                // from the template's Importe. The loop below reads it as Trabajadores[0], so it
                // must be the first line of nuevoResumen.
                var totalTrabajadorEmpresa = new ListadoTrabajadoresDetalleNominaDto("TOTAL EMPRESA");
                foreach (var listaConceptos in nuevoResumen.ListaCSEmpresa)
                {
                    var conceptoAux = listaConceptos;
                    var lineaConceptoTrabajador = new ConceptoDetalleNomina(conceptoAux.NombreCS, conceptoAux.Importe, conceptoAux.CodigoCS);
                    totalTrabajadorEmpresa.ListaCSTrabajador.Add(lineaConceptoTrabajador);
                }

                nuevoResumen.Trabajadores.Add(totalTrabajadorEmpresa);

                

                var costesDiariosEmpresa = new List<ConceptoDetalleNomina>();
                // Names and Periodo are overwritten on every pass, so the last row of the company
                // decides the Periodo shown on its totals.
                foreach (var item in listaPorEmpresa.ToList())
                {
                    nuevoResumen.NombreEmpresa = item.NombreEmpresa;
                    nuevoDetalle.NombreEmpresa = item.NombreEmpresa;
                    nuevoResumen.NombreCentro = "TOTAL EMPRESA";
                    nuevoDetalle.NombreCentro = "TOTAL EMPRESA";
                    nuevoDetalle.NombreCategoriaDepartamento = "TOD@S";

                    if (tipo == "Departamento/Categoria")
                    {
                        // This writes back into the caller's row, and the result is used below to
                        // name the category line.
                        item.NombreCategoriaDepartamento = item.NombreCategoriaDepartamento.Safe();
                    }
                    nuevoResumen.Periodo = item.Periodo;
					nuevoDetalle.Periodo = item.Periodo;

                    // With imprimirSoloTotales the row is instead added further down, after being
                    // trimmed.
                    if (!imprimirSoloTotales)
                        listado.Add(item);

                    // Only the centre total lines feed the company total, and in
                    // Departamento/Categoria mode the lines named "TOTAL" are used instead.
                    var listaTrabajador = item.Trabajadores.Where(x => x.NombreTrabajador == "TOTAL CENTRO").ToList();

                    if (tipo == "Departamento/Categoria") 
                    {
                        listaTrabajador = item.Trabajadores.Where(x => x.NombreTrabajador == "TOTAL").ToList();
                    }

                    foreach (var trabajador in listaTrabajador)
                    {

                        if (tipo == "Departamento/Categoria")
                        {
                            // Each category total becomes a new line named "TOTAL" plus the
                            // category name, seeded from nuevoResumen's template. It then receives
                            // this total line's amounts by CodigoCS, and codes absent from the
                            // template are dropped.
                            var trabajadorAsignandoCategoria = new ListadoTrabajadoresDetalleNominaDto(trabajador.NombreTrabajador + " " + item.NombreCategoriaDepartamento);
                            foreach (var listaConceptos in nuevoResumen.ListaCSEmpresa)
                            {
                                var conceptoAux = listaConceptos;
                                var lineaConceptoTrabajador = new ConceptoDetalleNomina(conceptoAux.NombreCS, conceptoAux.Importe, conceptoAux.CodigoCS);
                                trabajadorAsignandoCategoria.ListaCSTrabajador.Add(lineaConceptoTrabajador);
                            }

                            nuevoDetalle.Trabajadores.Add(trabajadorAsignandoCategoria);
                            foreach (var concepto in trabajador.ListaCSTrabajador)
                            {
                                // The target is always the line appended just above, at the last
                                // index.
                                if (nuevoDetalle.Trabajadores[nuevoDetalle.Trabajadores.Count - 1].ListaCSTrabajador.Any(x => x.CodigoCS == concepto.CodigoCS))
                                {
                                    nuevoDetalle.Trabajadores[nuevoDetalle.Trabajadores.Count - 1].ListaCSTrabajador.Where(x => x.CodigoCS == concepto.CodigoCS).
                                        FirstOrDefault().Importe += concepto.Importe;
                                }
                            }
                        }

                        foreach (var concepto in trabajador.ListaCSTrabajador)
                        {
                            // Adds each concept into the company total by CodigoCS, into the first
                            // match only. For example, centre totals of 100 and 250 for one code,
                            // with a template Importe of 0, leave 350 on TOTAL EMPRESA.
                            if (nuevoResumen.Trabajadores[0].ListaCSTrabajador.Any(x => x.CodigoCS == concepto.CodigoCS))
                            {
                                nuevoResumen.Trabajadores[0].ListaCSTrabajador.Where(x => x.CodigoCS == concepto.CodigoCS).
                                    FirstOrDefault().Importe += concepto.Importe;
                            }
                        }                        
                    }

                    // Coste Diario is not summed like the other concepts. After the loop above has
                    // added it in, it is overwritten with the mean of the Coste Diario values on
                    // the selected total lines of all of this company's rows so far. For example,
                    // 40 and 60 give 50. It is set
                    // only when both the company line and at least one selected line carry that
                    // concept.
                    costesDiariosEmpresa.AddRange(listaTrabajador.SelectMany(x => x.ListaCSTrabajador.Where(y => y.NombreCS == "Coste Diario")));
                    if (nuevoResumen.Trabajadores[0].ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault() != null && costesDiariosEmpresa.Count > 0)
                    {
                        nuevoResumen.Trabajadores[0].ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Importe =
                            costesDiariosEmpresa.Select(z => z.Importe).Average();
                    }

                    if (imprimirSoloTotales) 
                    {
                        // listaTotales is the same object as item, so this filter trims the
                        // caller's row to its "TOTAL CENTRO" lines. It runs after listaTrabajador
                        // was taken, so the sums above are unaffected.
                        var listaTotales = item;
                        listaTotales.Trabajadores = listaTotales.Trabajadores.Where(x => x.NombreTrabajador == "TOTAL CENTRO").ToList();
                        listado.Add(listaTotales);
                    }

                }

                // Called only after every row of the company has been added into the total.
                nuevoResumen.EliminarLineasVacias();

                if (tipo == "Departamento/Categoria")
                {
                    // The company total line goes after all category lines, so the category block
                    // ends with TOTAL EMPRESA.
                    nuevoDetalle.Trabajadores.Add((nuevoResumen.Trabajadores.FirstOrDefault()));
                    nuevoDetalle.EliminarLineasVacias();
                    listado.Add(nuevoDetalle);
                }
                else 
                {
                    // A company with a single row gets no extra summary row.
                    if (listaPorEmpresa.Count() > 1)
                        listado.Add(nuevoResumen);
                }

            }


            // Empty input gives an empty list.
            return listado;

        }

        #endregion

    }

}
