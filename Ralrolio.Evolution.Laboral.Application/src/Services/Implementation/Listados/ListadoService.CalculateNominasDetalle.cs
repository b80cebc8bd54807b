/*
 * Builds payroll detail listings, one per company and centre, from payrolls already grouped by
 * company id. Companies are visited in the order of the company code on their first payroll. Each
 * company's payrolls are split by centre, then by worker, and by card when listing by cards. For
 * each centre, RellenarListaConceptosPadre first creates the listing and the alternative concept
 * arrays, and AddTrabajadorDetalleIncluirNomina then builds every worker row from them. A centre's
 * listing goes into dictionaryListado only if it ends up with at least one worker row.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        private void CalculateNominasDetalle(IEnumerable<EmpresaLaboralListadoDto> empresas, IEnumerable<CentroListadoDto> Centros, IEnumerable<TrabajadorListadoDto> trabajadores,
            bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoImportesDiasEnum? SelectedImportesDiasHoras, TipoSecuencia1Enum? SelectedTipoSecuencia, 
            DateTime PeriodoInicial, DateTime PeriodoFinal, bool listadoPorFichas, DateTime fechaInicio, DateTime fechaFin, string periodo, Dictionary<string,ListadoDetalleNominaDto> dictionaryListado,
            Dictionary<int, List<Nomina>> dictionaryNominasGroupByEmpresaId,bool incluirbonusCalculado,  bool incluirBonusDevengado , bool incluirLiquidacionCalculada , bool incluirLiquidacionDevengada , bool soloAtrasos )
        {
            // Sorting looks only at the first payroll of each list, cast to Sueldo, so every list
            // must hold at least one entry and the entries must be Sueldo instances.
            foreach (var nominasByEmpresa in dictionaryNominasGroupByEmpresaId.OrderBy(x => ((Sueldo)x.Value.FirstOrDefault()).Empresa.Codigo))
            {
                // If no company DTO has this id, empresa is null and is passed on to
                // RellenarListaConceptosPadre as it is.
                var empresa = empresas.Where(x => x.Id == nominasByEmpresa.Key).FirstOrDefault();
                // Centre groups are ordered by code with CustomSort before they become a
                // dictionary, and each group keeps its payrolls as a list.
                var centrosNominasDictionary = nominasByEmpresa.Value.GroupBy(x => ((Sueldo)x).CodigoCentro).OrderBy(x => x.Key, new CustomSort()).ToDictionary(x => x.Key, x => x.ToList());

                foreach (var nominasByCentro in centrosNominasDictionary)
                {
                    // The centre is found by its code, as the settlements' detail finds it.
                    var centroEntity = Centros.Where(x => x.CodigoCentro.PadLeft(3, '0') == nominasByCentro.Key.PadLeft(3, '0')).FirstOrDefault();
                    // Company id and centre code joined by an underscore, e.g. company 5 and
                    // centre "01" give "5_01"; the later Add throws if dictionaryListado already
                    // holds that key.
                    var key = nominasByEmpresa.Key.ToString() + "_" + nominasByCentro.Key.ToString();

                    ListadoDetalleNominaDto listadoDetalle;
                    string[] listaCSYLiquidacionAlt;
                    string[] listaCSYFiniquitoAlt;
                    // Each centre gets a new listing and new concept arrays through the out
                    // parameters, so concepts and workers never carry over from one centre to the
                    // next.
                    RellenarListaConceptosPadre(trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, empresa, centroEntity, out listadoDetalle, out listaCSYLiquidacionAlt, out listaCSYFiniquitoAlt, incluirbonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada,  soloAtrasos);

                   
                    // Worker groups are not sorted, so rows follow the grouping order of the
                    // centre's payrolls.
                    var trabajadoresNominasDictionary = nominasByCentro.Value.GroupBy(x => ((Sueldo)x).Trabajador.Id).ToDictionary(x => x.Key, x => x.ToList());

                    foreach (var trabajadorNominas in trabajadoresNominasDictionary)
                    {
                        // When listing by cards, each card gets its own row, ordered by card id.
                        // Otherwise one row covers all of the worker's payrolls in this centre.
                        if (listadoPorFichas)
                        {
                            var fichasNominasDictionary = trabajadorNominas.Value.GroupBy(x => ((Sueldo)x).Ficha.Id).OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.ToList());

                            foreach (var fichaNominas in fichasNominasDictionary)
                            {
                                var trabajadorDetalle = AddTrabajadorDetalleIncluirNomina(trabajadores, SelectedImportesDiasHoras, SelectedTipoSecuencia, fechaInicio,
                                                    fechaFin, listadoDetalle, fichaNominas, listadoPorFichas, listaCSYLiquidacionAlt, listaCSYFiniquitoAlt);
                                listadoDetalle.Trabajadores.Add(trabajadorDetalle);
                            }
                        }
                        else
                        {
                            var trabajadorDetalle = AddTrabajadorDetalleIncluirNomina(trabajadores, SelectedImportesDiasHoras, SelectedTipoSecuencia, fechaInicio,
                                fechaFin, listadoDetalle, trabajadorNominas, listadoPorFichas, listaCSYLiquidacionAlt, listaCSYFiniquitoAlt);
                            listadoDetalle.Trabajadores.Add(trabajadorDetalle);
                        }
                    }

                    //Eliminamos aquellos conceptos sin movimientos
                    foreach (var concepto in listadoDetalle.ListaCSEmpresa.Where(x => x.CodigoCS == "diasYHoras").ToList())
                    {
                        // ToList above takes a copy, so company-level "diasYHoras" entries that no
                        // worker row carries can be removed while the loop runs.
                        if (!listadoDetalle.Trabajadores.Any(x => x.ListaCSTrabajador.Any(y => y.CodigoCS == concepto.CodigoCS)))
                            listadoDetalle.ListaCSEmpresa.Remove(concepto);
                    }

                    foreach (var trabajadorDetalleemp in listadoDetalle.Trabajadores)
                    {
                        // This pass goes the other way: after the company-level pruning, worker
                        // rows drop any "diasYHoras" entry the company list no longer has, so both
                        // levels stay in step. Only that concept code is pruned.
                        foreach (var conceptoTrabajador in trabajadorDetalleemp.ListaCSTrabajador.Where(x => x.CodigoCS == "diasYHoras").ToList())
                        {
                            if (!listadoDetalle.ListaCSEmpresa.Any(x => x.CodigoCS == conceptoTrabajador.CodigoCS))
                            {
                                trabajadorDetalleemp.ListaCSTrabajador.Remove(conceptoTrabajador);
                            }
                        }
                    }

                    //Si hay trabajador se añade
                    if (listadoDetalle.Trabajadores != null && listadoDetalle.Trabajadores.Count > 0)
                        dictionaryListado.Add(key, listadoDetalle);
                }
            }
        }
    }
}
