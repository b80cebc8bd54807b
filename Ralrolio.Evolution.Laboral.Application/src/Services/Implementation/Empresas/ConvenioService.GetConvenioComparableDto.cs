/*
 * Builds a comparison between a master agreement and the company agreement that would be updated
 * for a given centre, as a set of flat row lists per category. The master agreement is loaded by
 * id, and the company agreement is found from it and the centre. Each master category adds one
 * category row plus rows from five Fill helpers (general data, fixed values, salary concepts,
 * extra payments and seniority lines), unless its year is already covered by the company
 * agreement. When the general keep option is on, company categories whose code is absent from the
 * result are then added for every year in the result, with no master counterpart.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>,
      IConvenioService
    {

        /// <summary>
        /// Each of the five sections gets its own group of flags from opcion, so the keep,
        /// keep-higher and percentage-increase behaviour can differ per section. The result is
        /// filled in two passes: first from the master categories, then optionally from the
        /// leftover company categories.
        /// </summary>
        public ConvenioComparableDto GetConvenioComparableDto(
            ConvenioListDto convenioMaestroListDto,
            EmpresaLaboralListDto empresaLaboralListDto,
            CentroListDto centroListDto,
            OpcionConvenioComparableDto opcion)
        {
            // This instance is returned as constructed when the master agreement is not found, so
            // callers receive a result object rather than null.
            ConvenioComparableDto convenioComparableDto = new ConvenioComparableDto();

            // The list DTO only supplies the Id; convenioMaestroListDto is dereferenced here, so
            // it must not be null.
            ConvenioMaestro convenioMaestro =
                RepositoryFactory
                .GetById<ConvenioMaestro>(convenioMaestroListDto.Id);

            // A null here means no master agreement matched the Id, and both passes are skipped.
            if (convenioMaestro != null)
            {
                // May be null. In that case anyosEmpresa is empty, so no master year is skipped,
                // and the second pass is skipped by its null check.
                ConvenioEmpresa convenioEmpresaActualizable = GetConvenioEmpresaActualizable(centroListDto, convenioMaestro);

                // Collects the distinct years the company agreement already has categories for.
                // For example, company categories in years A and B give {A, B}, and every master
                // category of A or B is then left out of the comparison.
                IList<int> anyosEmpresa = convenioEmpresaActualizable != null ? convenioEmpresaActualizable.Categorias.Select(x => x.Anyo).Distinct().ToList() : new List<int>();

                // Ascending year order makes the rows of all sections come out grouped by year,
                // earliest first. It also fixes the year order that the second pass copies from
                // the category list.
                foreach (var categoriaMaestra in convenioMaestro.Categorias.OrderBy(x => x.Anyo))
                {
                    // The skip works per year, not per category. If the company has any category
                    // for this year, every master category of that year is left out, even one
                    // whose code the company lacks.
                    if (anyosEmpresa.Any(x => x == categoriaMaestra.Anyo))
                        continue;

                    // Looked up once and shared by all five Fill calls below, so each section
                    // compares against the same company category. It is passed through even when
                    // the company agreement is null.
                    var categoriaEmpresaAnterior = GetCategoriaEmpresaAnterior(categoriaMaestra,
                                                                               convenioEmpresaActualizable);

                    // One category row per master category that was not skipped. Its year, code
                    // and description are the keys that the section rows below repeat.
                    convenioComparableDto.Categorias.Add(new CategoriaComparableListDto(categoriaMaestra.Anyo,
                                                                             categoriaMaestra.Codigo,
                                                                             categoriaMaestra.Descripcion));

                    // General data receives only the keep-unreported and keep-higher-value flags,
                    // with no percentage increase, unlike the other four sections.
                    convenioComparableDto.DatosGenerales.AddRange(FillDatosGeneralesCategoriaComparable(
                        categoriaMaestra,
                        categoriaEmpresaAnterior,
                        opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroDatosGeneralCategoria,
                        opcion.MantenerValoresFijosDeMayorValorConvenioCentroDatosGeneralCategoria,
                        categoriaMaestra.Anyo, categoriaMaestra.Codigo, categoriaMaestra.Descripcion));

                    // Fixed values take four options: keep data the master does not report, keep
                    // the higher company value, whether to raise it by a percentage, and the
                    // percentage itself.
                    convenioComparableDto.ValoresFijos.AddRange(FillValoresFijosCategoriaComparable(categoriaMaestra,
                                                                                                    categoriaEmpresaAnterior,
                                                                                                    opcion.
                                                                                                        MantenerDatosConvenioCentroNoInformadosConvenioMaestroValorFijoCategoria,
                                                                                                    opcion.
                                                                                                        MantenerValoresFijosDeMayorValorConvenioCentroValorFijoCategoria,
                                                                                                    opcion.
                                                                                                        IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria,
                                                                                                    opcion.
                                                                                                        PorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria,
                                                                                                    categoriaMaestra.Anyo,
                                                                                                    categoriaMaestra.Codigo, categoriaMaestra.Descripcion));

                    // Salary concepts follow the same four-option pattern as fixed values, with
                    // their own concept-specific flags.
                    convenioComparableDto.ConceptosSalariales.AddRange(
                        FillConceptosSalarialesCategoriaComparable(categoriaMaestra,
                                                                   categoriaEmpresaAnterior,
                                                                   opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria,
                                                                   opcion.MantenerValoresFijosDeMayorValorConvenioCentroConceptoCategoria,
                                                                   opcion.IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria,
                                                                   opcion.PorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria,
                                                                   categoriaMaestra.Anyo, categoriaMaestra.Codigo, categoriaMaestra.Descripcion));

                    // Extra payments are compared with their own group of the same four options.
                    convenioComparableDto.PagasExtra.AddRange(FillPagasExtrasCategoriaComparable(categoriaMaestra,
                                                                                                 categoriaEmpresaAnterior,
                                                                                                 opcion.
                                                                                                     MantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria,
                                                                                                 opcion.
                                                                                                     MantenerValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                                                                                 opcion.
                                                                                                     IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                                                                                 opcion.
                                                                                                     PorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                                                                                 categoriaMaestra.Anyo,
                                                                                                 categoriaMaestra.Codigo, categoriaMaestra.Descripcion));

                    // Seniority lines are the last section per category, again with their own four
                    // options. The year, code and description are repeated into every row.
                    convenioComparableDto.LineasAntiguedad.AddRange(FillLineasAntiguedadCategoriaComparable(
                        categoriaMaestra,
                        categoriaEmpresaAnterior,
                        opcion.
                            MantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria,
                        opcion.
                            MantenerValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                        opcion.
                            IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                        opcion.
                            PorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                        categoriaMaestra.Anyo,
                        categoriaMaestra.Codigo,
                        categoriaMaestra.Descripcion));
                }

                // The second pass needs both a company agreement and the general keep option. The
                // per-section keep flags are still passed separately to each Fill call inside it.
                if (convenioEmpresaActualizable != null &&
                    opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestro)
                {
                    // Descending year order puts the most recent version of each company code
                    // first. Once that version has been added, later iterations with the same code
                    // hit the check at 116 and are skipped. For example, code X present in years A
                    // < B is copied from its B version only.
                    var categoriasConvenioEmpresaSegunAnyo =
                        convenioEmpresaActualizable.Categorias.OrderByDescending(x => x.Anyo).ToList();

                    // Taken once before the loop, so it holds only the years produced by the first
                    // pass and does not grow as rows are added. If the first pass skipped every
                    // master year, this list is empty and nothing is added.
                    var anyosConvenioComparable = convenioComparableDto.Categorias.Select(x => x.Anyo).Distinct().ToList();

                    foreach (var categoriaEmpresa in categoriasConvenioEmpresaSegunAnyo)
                    {
                        // Matches on code alone, across every year in the result. A company code
                        // that equals any master category code already listed is not added again,
                        // and this also stops duplicates from older company years.
                        if (convenioComparableDto.Categorias.Any(x => x.Codigo == categoriaEmpresa.Codigo))
                            continue;

                        // The company category is copied into every year of the comparison, not
                        // only its own year. With comparison years A and B, one leftover company
                        // category produces two category rows and two sets of section rows.
                        foreach (var anyoConvenioComparable in anyosConvenioComparable)
                        {
                            // The year comes from the comparison, while code and description come
                            // from the company category.
                            convenioComparableDto.Categorias.Add(new CategoriaComparableListDto(anyoConvenioComparable, categoriaEmpresa.Codigo,
                                                                                     categoriaEmpresa.Descripcion));
                            // A null master category means there is no master counterpart. The
                            // company category is passed in the place that the first pass uses for
                            // the previous company category, and the row is stamped with the
                            // comparison year.
                            convenioComparableDto.DatosGenerales.AddRange(
                                FillDatosGeneralesCategoriaComparable(null,
                                                                      categoriaEmpresa, opcion.
                                                                          MantenerDatosConvenioCentroNoInformadosConvenioMaestroDatosGeneralCategoria,
                                                                      opcion.
                                                                          MantenerValoresFijosDeMayorValorConvenioCentroDatosGeneralCategoria,
                                                                      anyoConvenioComparable,
                                                                      categoriaEmpresa.Codigo, categoriaEmpresa.Descripcion));
                            // Fixed values for the company-only category, with the same
                            // fixed-value options as in the first pass.
                            convenioComparableDto.ValoresFijos.AddRange(
                                FillValoresFijosCategoriaComparable(null,
                                                                    categoriaEmpresa,
                                                                    opcion.
                                                                        MantenerDatosConvenioCentroNoInformadosConvenioMaestroValorFijoCategoria,
                                                                    opcion.
                                                                        MantenerValoresFijosDeMayorValorConvenioCentroValorFijoCategoria,
                                                                    opcion.
                                                                        IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria,
                                                                    opcion.
                                                                        PorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria,
                                                                    anyoConvenioComparable,
                                                                    categoriaEmpresa.Codigo, categoriaEmpresa.Descripcion));
                            // Salary concepts for the company-only category, with the
                            // concept-specific options.
                            convenioComparableDto.ConceptosSalariales.AddRange(
                                FillConceptosSalarialesCategoriaComparable(null,
                                                                           categoriaEmpresa,
                                                                           opcion.
                                                                               MantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria,
                                                                           opcion.
                                                                               MantenerValoresFijosDeMayorValorConvenioCentroConceptoCategoria,
                                                                           opcion.
                                                                               IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria,
                                                                           opcion.
                                                                               PorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria,
                                                                           anyoConvenioComparable,
                                                                           categoriaEmpresa.Codigo,
                                                                           categoriaEmpresa.Descripcion));

                            // Extra payments for the company-only category, with the extra-payment
                            // options.
                            convenioComparableDto.PagasExtra.AddRange(
                                FillPagasExtrasCategoriaComparable(null,
                                                                   categoriaEmpresa,
                                                                   opcion.
                                                                       MantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria,
                                                                   opcion.
                                                                       MantenerValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                                                   opcion.
                                                                       IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                                                   opcion.
                                                                       PorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria,
                                                                   anyoConvenioComparable,
                                                                   categoriaEmpresa.Codigo,
                                                                   categoriaEmpresa.Descripcion));

                            // Seniority lines for the company-only category, completing the five
                            // sections for this year.
                            convenioComparableDto.LineasAntiguedad.AddRange(
                                FillLineasAntiguedadCategoriaComparable(null,
                                                                        categoriaEmpresa,
                                                                        opcion.
                                                                            MantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria,
                                                                        opcion.
                                                                            MantenerValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                                                                        opcion.
                                                                            IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                                                                        opcion.
                                                                            PorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria,
                                                                        anyoConvenioComparable,
                                                                        categoriaEmpresa.Codigo,
                                                                        categoriaEmpresa.Descripcion));
                        }
                    }
                }
            }

            // Returns the rows from both passes. When no master agreement was found, this is the
            // object as it was created.
            return convenioComparableDto;
        }

    }
}
