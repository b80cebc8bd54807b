/*
 * Builds a salary register broken down by sex. It loads pay records of the selected kinds for the
 * given centres and workers, always widening the requested range to whole calendar months. The
 * records are grouped by labour company and then by centre code, and one report node is built for
 * each pair. RellenarNodoDesgregacionPorSexo titles each node and splits its records into
 * groupings by category, job post or contribution group, handing each grouping to
 * RellenarNodoAgrupacion. A ReportEmptyException is thrown both when no records are loaded and
 * when no node ends up with groupings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Exceptions;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Returns one ListadoDesgregacionSexoDto per company and centre pair that has at least one
        /// grouping. The Incluir flags choose which record sources are queried. Only the centre ids
        /// from centros filter the queries, while the full centre objects are used later to label
        /// each node.
        /// </summary>
        public IList<ListadoDesgregacionSexoDto> GetDatosListadoDesgregacionPorSexo(
            IEnumerable<CentroListadoDto> centros,
            IEnumerable<TrabajadorListadoDto> trabajadores,
            bool IncluirNomina,
            bool IncluirPagaExtra,
            bool IncluirFiniquito,
            bool IncluirAtrasoDevengado,
            bool IncluirAtrasoCalculado,
            TipoDatosListadoEnum? SelectedTipoDatosListado,
            DateTime PeriodoInicial,
            DateTime PeriodoFinal,
            bool IncluirLiquidacionCalculado,
            bool IncluirLiquidacionDevengado,
            bool IncluirBonusCalculado,
            bool IncluirBonusDevengado,
            TipoSecuencia1Enum SelectedTipoSecuencia,
            TipoCategoriaDepartamento tipo)
        {
            var sueldos = new List<Sueldo>();
            // The same id list is passed to every query below, so all record kinds are limited to
            // the same centres.
            var idCentroZenitals = centros.Select(x => x.Id).ToList();
            DateTime PeriodoFinalMesActual;
            DateTime PeriodoInicialMesActual;
            IList<ListadoDesgregacionSexoDto> result;
            #region Querys
            //Se realiza la query por el periodo del informe, no de los parámetros enviados.
            //Hay que calcular el periodo del mes del periodo inicial y el del final
            PeriodoInicialMesActual = new DateTime(PeriodoInicial.Year, PeriodoInicial.Month, 1).StartOfDay();
            // The end of the range is moved to the first of its month, then forward one month,
            // then back one day. For example, a final period in mid-February becomes 1 February,
            // then 1 March, then the last day of February at end of day.
            var periodoNuevoFinal = new DateTime(PeriodoFinal.Year, PeriodoFinal.Month, 1);
            periodoNuevoFinal = periodoNuevoFinal.AddMonths(1);
            PeriodoFinalMesActual = periodoNuevoFinal.AddDays(-1).EndOfDay();

            // Each enabled source appends to the same list with no merging, so records of
            // different kinds for one worker are all kept and grouped together.
            if (IncluirNomina)
            {
                sueldos.AddRange(GetNominasByTrabajadoresPeriodo(
                    idCentroZenitals,
                    trabajadores,
                    PeriodoInicialMesActual,
                    PeriodoFinalMesActual));
            }

            if (IncluirPagaExtra)
            {
                sueldos.AddRange(GetPagasExtrasByTrabajadoresPeriodo(
                    idCentroZenitals,
                    trabajadores,
                    PeriodoInicialMesActual,
                    PeriodoFinalMesActual));
            }

            if (IncluirFiniquito)
            {
                sueldos.AddRange(GetFiniquitosByTrabajadoresPeriodo(
                    idCentroZenitals,
                    trabajadores,
                    PeriodoInicialMesActual,
                    PeriodoFinalMesActual));
            }

            // One query serves both liquidation flags and receives both, so it can return
            // calculated records, accrued records or both. The same pattern is used for arrears
            // and bonuses below.
            if (IncluirLiquidacionCalculado || IncluirLiquidacionDevengado)
            {
                sueldos.AddRange(
                    GetLiquidacionesByTrabajadoresPeriodo(idCentroZenitals, trabajadores, PeriodoInicialMesActual,
                        PeriodoFinalMesActual, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado));
            }

            if (IncluirAtrasoCalculado || IncluirAtrasoDevengado)
            {
                sueldos.AddRange(GetAtrasosByTrabajadoresPeriodo(idCentroZenitals, trabajadores,
                    PeriodoInicialMesActual, PeriodoFinalMesActual, IncluirAtrasoCalculado, IncluirAtrasoDevengado));
            }

            if (IncluirBonusCalculado || IncluirBonusDevengado)
            {
                sueldos.AddRange(GetBonusByTrabajadoresPeriodo(idCentroZenitals, trabajadores, PeriodoInicialMesActual,
                    PeriodoFinalMesActual, IncluirBonusCalculado, IncluirBonusDevengado));
            }
            #endregion
            // Checked before any grouping, so an empty selection fails fast with the translated
            // "no data" label.
            if (sueldos.Count == 0)
            {
                throw new ReportEmptyException(ResourceProviderFactory.TranslateLabel("InformeSinDatos"));
            }

            var listadoDesgregacion = new List<ListadoDesgregacionSexoDto>();

            // One entry per distinct EmpresaLaboral, as compared by that type's equality, holding
            // all of its records.
            var empresasLaboralesByEmpresas = sueldos.GroupBy(x => x.EmpresaLaboral).ToDictionary(x => x.Key, x => x.ToList());

            foreach (var sueldosByEmpresaLaboral in empresasLaboralesByEmpresas)
            {
                // Within one company, records are split by centre code, which becomes the key used
                // to find the matching centre.
                var sueldosByCentros =
                    sueldosByEmpresaLaboral.Value.GroupBy(x => x.CodigoCentro)
                        .ToDictionary(x => x.Key, x => x.ToList());

                foreach (var sueldosByCentro in sueldosByCentros)
                {
                    // The match uses both the centre code and the company Id, so the same code
                    // under two companies resolves to each company's own centre.
                    CentroListadoDto centro =
                        centros.Where(x => x.CodigoCentro == sueldosByCentro.Key && x.IdEmpresa == sueldosByEmpresaLaboral.Key.Id).FirstOrDefault();

                    var listadoDesgregacionSexoDto = new ListadoDesgregacionSexoDto();

                    RellenarNodoDesgregacionPorSexo(listadoDesgregacionSexoDto, sueldosByEmpresaLaboral.Key,
                        sueldosByCentro, centro, tipo);

                    // Produces either a single "MM-yyyy" label or an "MM-yyyy a MM-yyyy" range,
                    // based on the widened month bounds rather than the raw parameters.
                    if (PeriodoInicialMesActual.StartOfMonth() == PeriodoFinalMesActual.EndOfMonth())
                        listadoDesgregacionSexoDto.Periodo = PeriodoInicialMesActual.ToString("MM-yyyy");
                    else
                        listadoDesgregacionSexoDto.Periodo = PeriodoInicialMesActual.ToString("MM-yyyy") + " a " + PeriodoFinalMesActual.ToString("MM-yyyy");
                    // A node with no groupings is dropped, which happens when tipo matches none of
                    // the grouping kinds handled in RellenarNodoDesgregacionPorSexo.
                    if (listadoDesgregacionSexoDto.Agrupaciones.Count > 0)
                        listadoDesgregacion.Add(listadoDesgregacionSexoDto);
                }
            }

            // Second emptiness check, made after grouping: records can exist and still yield no
            // node with groupings.
            if (listadoDesgregacion.Count == 0 || listadoDesgregacion.All(x => x.Agrupaciones.Count == 0))
                throw new ReportEmptyException(ResourceProviderFactory.TranslateLabel("InformeSinDatos"));

            result = listadoDesgregacion;
            return result;
        }

        /// <summary>
        /// Fills the header fields of nodo, then appends grouping nodes to nodo.Agrupaciones
        /// according to tipo. The order in which they are added is the order of the dictionary
        /// built below.
        /// </summary>
        private void RellenarNodoDesgregacionPorSexo(ListadoDesgregacionSexoDto nodo, EmpresaLaboral empresaLaboral,
            KeyValuePair<string, List<Sueldo>> sueldosByCentro, CentroListadoDto centro, TipoCategoriaDepartamento tipo)
        {
            // The translated name of tipo is used twice: inserted into the title format and used
            // as the grouping name.
            var tipoStr = ResourceProviderFactory.TranslateLabel(tipo.ToString()).Safe();
            var tituloListadoDesgregacionPorSexo = string.Format(
                ResourceProviderFactory.TranslateLabel("RegistroRetributivoPuestoTrabajoSexo"), tipoStr);
            nodo.TituloListado = tituloListadoDesgregacionPorSexo;
            nodo.NombreEmpresa = empresaLaboral.Empresa.ToString();
            nodo.Centro = centro.ToString();
            nodo.NombreAgrupacion = tipoStr;
            // The same fixed list of codes is passed unchanged to every RellenarNodoAgrupacion
            // call for this node.
            IList<string> gruposRetribucion = new List<string>()
            {
                "41","42","46","47","48","49","50","51","52","55","56"
            };

            // Stays null when tipo is none of the three kinds below, so no groupings are added.
            Dictionary<string, List<Sueldo>> sueldosByAgrupaciones = null;
            if (tipo == TipoCategoriaDepartamento.Categoria)
            {
                // Keyed by the category's Id as a string. Workers with no category share a single
                // fallback key.
                sueldosByAgrupaciones = sueldosByCentro.Value
                   .GroupBy(x => x.Ficha.DatosIdentificacion.CategoriaConvenio != null ? x.Ficha.DatosIdentificacion.CategoriaConvenio.Id.ToString() : "Sin categoría").ToDictionary(x => x.Key,
                           x => x.ToList());
            }
            else if (tipo == TipoCategoriaDepartamento.PuestoTrabajo)
            {
                // Keyed by the job post's Valor. That key is later compared against the same
                // fallback text to decide whether to split by level.
                sueldosByAgrupaciones = sueldosByCentro.Value
                             .GroupBy(x => x.Ficha.DatosIdentificacion.PuestoDeTrabajo != null ? x.Ficha.DatosIdentificacion.PuestoDeTrabajo.Valor.ToString() : "Sin puesto de trabajo").ToDictionary(x => x.Key,
                                     x => x.ToList());
            }
            else if (tipo == TipoCategoriaDepartamento.GrupoTarifa)
            {
                // Keyed by the contract's Tarifa passed through Safe(). The key is later parsed
                // with int.Parse, so it must be numeric text.
                sueldosByAgrupaciones = sueldosByCentro.Value.GroupBy(x => x.Ficha.DatosContrato.Tarifa).ToDictionary(
                    x => x.Key.Safe().ToString(),
                    x => x.ToList());
            }

            if (sueldosByAgrupaciones != null && sueldosByAgrupaciones.Count > 0)
            {
                foreach (var sueldosByAgrupacion in sueldosByAgrupaciones)
                {
                    var nodoAgrupacionByCategoria = new NodoDesgregacionSexoDto();

                    if (tipo == TipoCategoriaDepartamento.Categoria)
                    {
                        // The display name comes from the first record of the grouping. When there
                        // is no category, the fallback key text is shown instead.
                        var categoriaDto = sueldosByAgrupacion.Value.FirstOrDefault().Ficha.DatosIdentificacion.CategoriaConvenio;
                        if (categoriaDto != null)
                            nodoAgrupacionByCategoria.Nombrenodo = categoriaDto.ToString();
                        else
                            nodoAgrupacionByCategoria.Nombrenodo = sueldosByAgrupacion.Key;
                    }
                    else if (tipo == TipoCategoriaDepartamento.PuestoTrabajo)
                    {
                        // The display name is the post's Valor, a dot, and then the post's own
                        // text.
                        var puestoDeTrabajo = sueldosByAgrupacion.Value.FirstOrDefault().Ficha.DatosIdentificacion.PuestoDeTrabajo;
                        if (puestoDeTrabajo != null)
                            nodoAgrupacionByCategoria.Nombrenodo = puestoDeTrabajo.Valor.ToString() + "." + puestoDeTrabajo.ToString();
                        else
                            nodoAgrupacionByCategoria.Nombrenodo = sueldosByAgrupacion.Key;
                    }
                    else if (tipo == TipoCategoriaDepartamento.GrupoTarifa)
                    {
                        // The regime is read from the first record's work centre and selects which
                        // table of limits in GrupoTarifaFactory is searched.
                        var centroLaboral =
                            sueldosByAgrupacion.Value.FirstOrDefault().Ficha.DatosIdentificacion.CentroTrabajo;
                        RegimenEnum codigoRegimenLaboral = centroLaboral.ConfiguracionSeguridadSocial.RegimenLaboral.Value;

                        // Looks for the limit entry whose GrupoCotizacion equals the numeric key.
                        // If there is none, Nombrenodo is left unset.
                        if (GrupoTarifaFactory.Limites[codigoRegimenLaboral].Where(x => x.GrupoCotizacion == int.Parse(sueldosByAgrupacion.Key)).FirstOrDefault() != null)
                        {
                            string nombre =
                                GrupoTarifaFactory.Limites[codigoRegimenLaboral].Where(x => x.GrupoCotizacion == int.Parse(sueldosByAgrupacion.Key))
                                    .FirstOrDefault().ToString();
                            nodoAgrupacionByCategoria.Nombrenodo = nombre;
                        }
                    }

                    // A fresh list for each grouping. Within a grouping it is shared by every
                    // RellenarNodoAgrupacion call, including all level sub-nodes of one job post.
                    var listConceptosJustificados = new List<int>();

                    // Job posts with a value are split again by the post's Codigo. Each level gets
                    // its own node, followed by a total node for the whole post.
                    if (tipo == TipoCategoriaDepartamento.PuestoTrabajo && sueldosByAgrupacion.Key != "Sin puesto de trabajo")
                    {
                        var sueldosByNivel =
                            sueldosByAgrupacion.Value.GroupBy(x => x.Ficha.DatosIdentificacion.PuestoDeTrabajo.Codigo.ToString()).ToDictionary(x => x.Key,
                                    x => x.ToList());

                        var nodoAgrupacionByNivel = new NodoDesgregacionSexoDto();
                        // The total repeats figures already present in the level nodes, so it is
                        // flagged to be kept out of totals.
                        nodoAgrupacionByNivel.NoAnyadirATotales = true;
                        nodoAgrupacionByNivel.Nombrenodo = "Total Nivel " + sueldosByAgrupacion.Key;

                        foreach (var sueldoByNivel in sueldosByNivel)
                        {
                            var nodoAgrupacionPuestoByNivel = new NodoDesgregacionSexoDto();
                            nodoAgrupacionPuestoByNivel.Nombrenodo = sueldoByNivel.Value.FirstOrDefault().Ficha.DatosIdentificacion.PuestoDeTrabajo.ToString();

                            // The parent node is passed along with the level's records and the
                            // shared lists, so the call fills the level node within this node.
                            RellenarNodoAgrupacion(nodo, gruposRetribucion, sueldoByNivel, nodoAgrupacionPuestoByNivel, listConceptosJustificados);

                            nodo.Agrupaciones.Add(nodoAgrupacionPuestoByNivel);

                            // Accumulates each level's figures into the post total after that
                            // level has been filled.
                            nodoAgrupacionByNivel.SumarNodo(nodoAgrupacionPuestoByNivel);
                        }

                        // Added after its level nodes, so in Agrupaciones the total follows the
                        // levels it sums.
                        nodo.Agrupaciones.Add(nodoAgrupacionByNivel);
                    }
                    else
                    {
                        // All other groupings, including workers without a job post, produce a
                        // single node with no level split or total.
                        RellenarNodoAgrupacion(nodo, gruposRetribucion, sueldosByAgrupacion, nodoAgrupacionByCategoria, listConceptosJustificados);
                        nodo.Agrupaciones.Add(nodoAgrupacionByCategoria);
                    }
                }
            }
        }
    }
}
