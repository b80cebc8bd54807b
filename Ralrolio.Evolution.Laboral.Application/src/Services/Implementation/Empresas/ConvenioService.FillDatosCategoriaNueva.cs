/*
 * Builds the pay items, extra payments and seniority data of a new category from a comparison DTO
 * between agreements. Each method keeps only the comparison rows with the category's own code and
 * year, creates entities through CategoriaFactory, links them by code to entities of the new
 * company agreement and appends them to the category's collections. Pay items are filled in two
 * passes: the items themselves first, then the links between associated items. Seniority settings
 * are taken from the previous category, or failing that from the master category, before the new
 * seniority lines are added.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {

        /// <summary>
        /// Adds to categoriaNueva one pay item per qualifying comparison row, then links associated
        /// items among those just added.
        /// </summary>
        private void FillConceptoSalarialCategoria(ConvenioComparableDto convenioComparableDto, Categoria categoriaNueva, ConvenioEmpresa convenioNuevo)
        {
            // Queues rows whose items have associations so they are linked only after every item
            // of the category exists. Linking inside the first loop would miss associated items
            // that come later in the list.
            IList<Dto.Empresas.Convenios.ConceptoSalarialCategoriaComparableListDto> listadoConceptosAsociados = new List<Dto.Empresas.Convenios.ConceptoSalarialCategoriaComparableListDto>();

            // Only the category's own rows (its code and year) with pay items flagged as present in
            // the new agreement are copied; the others are left out of the category entirely.
            foreach (var conceptoSalarialComparable in convenioComparableDto.ConceptosSalariales.Where(x => x.Codigo == categoriaNueva.Codigo && x.Anyo == categoriaNueva.Anyo && x.ConceptoSalarialCategoriaConvenioNuevo.ExisteEnConvenio))
            {
                ConceptoSalarialCategoria conceptoSalarialCategoria = CategoriaFactory.CreateConceptoSalarialCategoria();

                // If no pay item of the new agreement has this code, FirstOrDefault returns null
                // and the category item is linked to null.
                var conceptoSalarialConvenioNuevo = convenioNuevo.ConceptosSalariales.Where(x => x.Codigo == conceptoSalarialComparable.ConceptoSalarialCategoriaConvenioNuevo.CodigoConcepto).FirstOrDefault();
                conceptoSalarialCategoria.WithConceptoSalarial(conceptoSalarialConvenioNuevo);

                // A row needs both an amount and a calculation key. For example, Importe 120 with
                // ClaveCalculo null adds nothing, and its associations are not queued either.
                if (conceptoSalarialComparable.ConceptoSalarialCategoriaConvenioNuevo.Importe != null && conceptoSalarialComparable.ConceptoSalarialCategoriaConvenioNuevo.ClaveCalculo != null)
                {
                    // The null check above is what lets the nullable key and amount be cast to
                    // their non-nullable domain types.
                    conceptoSalarialCategoria.ClaveCalculo = (Domain.Entities.Trabajadores.ConceptosSalariales.ClaveCalculoConceptoSalarial)conceptoSalarialComparable.ConceptoSalarialCategoriaConvenioNuevo.ClaveCalculo;
                    conceptoSalarialCategoria.Importe = (decimal)conceptoSalarialComparable.ConceptoSalarialCategoriaConvenioNuevo.Importe;

                    if (conceptoSalarialComparable.ConceptoSalarialCategoriaConvenioNuevo.ConceptosAsociados != null && conceptoSalarialComparable.ConceptoSalarialCategoriaConvenioNuevo.ConceptosAsociados.Count > 0)
                        listadoConceptosAsociados.Add(conceptoSalarialComparable.ConceptoSalarialCategoriaConvenioNuevo);

                    categoriaNueva.ConceptosSalariales.Add(conceptoSalarialCategoria);
                }
            }
            foreach (var conceptoComparable in listadoConceptosAsociados)
            {
                // Finds the added item by its agreement pay item code. If two added items share a
                // code, only the first receives the associations.
                var conceptoCategoria = categoriaNueva.ConceptosSalariales.Where(x => x.ConceptoSalarial.Codigo == conceptoComparable.CodigoConcepto).FirstOrDefault();
                if (conceptoCategoria != null)
                {
                    foreach (var conceptoAsociadoComparable in conceptoComparable.ConceptosAsociados)
                    {
                        // Associated items are searched only among the category's own added items.
                        // An association to an item dropped by the amount and key check is skipped
                        // without notice.
                        var conceptoAsociado = categoriaNueva.ConceptosSalariales.Where(x => x.ConceptoSalarial.Codigo == conceptoAsociadoComparable.CodigoConcepto).FirstOrDefault();
                        if (conceptoAsociado != null)
                            conceptoCategoria.ConceptosAsociados.Add(conceptoAsociado);
                    }
                }
            }

        }

        /// <summary>
        /// Adds to categoriaNueva one extra payment per qualifying comparison row that has a
        /// calculation key and at least one amount.
        /// </summary>
        private void FillPagasExtrasCategoria(ConvenioComparableDto convenioComparableDto, Categoria categoriaNueva, ConvenioEmpresa convenioNuevo)
        {
            // Only the category's own extra payments flagged as present in the new agreement are
            // copied, matched to the new agreement's extra payments by payment code.
            foreach (var pagaExtraComparable in convenioComparableDto.PagasExtra.Where(x => x.Codigo == categoriaNueva.Codigo && x.Anyo == categoriaNueva.Anyo && x.PagaExtraConvenioNuevo.ExisteEnConvenio))
            {
                var pagaExtraCategoria = CategoriaFactory.CreatePagaExtraCategoria();
                // Yields null when the new agreement has no extra payment with this code, and that
                // null is what gets linked.
                var pagaExtraConvenioNuevo = convenioNuevo.PagasExtra.Where(x => x.Codigo == pagaExtraComparable.PagaExtraConvenioNuevo.CodigoPagaExtra).FirstOrDefault();

                pagaExtraCategoria.WithPagaExtra(pagaExtraConvenioNuevo);
                // Either amount is enough when a key is set. For example, Importe null,
                // ImporteProrrata 50 and a key gives a payment with Importe null and
                // ImporteProrrata 50.
                if ((pagaExtraComparable.PagaExtraConvenioNuevo.Importe != null || pagaExtraComparable.PagaExtraConvenioNuevo.ImporteProrrata != null) && pagaExtraComparable.PagaExtraConvenioNuevo.ClaveCalculo != null)
                {
                    pagaExtraCategoria.ClaveCalculo = (ClaveCalculo)pagaExtraComparable.PagaExtraConvenioNuevo.ClaveCalculo;
                    pagaExtraCategoria.Importe = pagaExtraComparable.PagaExtraConvenioNuevo.Importe;
                    pagaExtraCategoria.ImporteProrrata = pagaExtraComparable.PagaExtraConvenioNuevo.ImporteProrrata;

                    categoriaNueva.PagasExtra.Add(pagaExtraCategoria);

                }
            }
        }

        /// <summary>
        /// Sets the category's seniority data, with general settings inherited and lines built from
        /// the comparison rows.
        /// </summary>
        private void FillDatosAntiguedadCategoria(ConvenioComparableDto convenioComparableDto, Categoria categoriaNueva, Categoria categoriaMaestra, Categoria categoriaAnterior, ConvenioEmpresa convenioNuevo)
        {

            // If both previous and master categories are null, the factory's defaults stay as they
            // are.
            var datosAntiguedad = CategoriaFactory.CreateDatosAntiguedad();

            // The previous category takes priority; the master category is used only when there is
            // no previous one.
            if (categoriaAnterior != null)
                DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(datosAntiguedad, categoriaAnterior.DatosAntiguedad);
            else
            if (categoriaMaestra != null)
                DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(datosAntiguedad, categoriaMaestra.DatosAntiguedad);

            // Attached before the loop, because each line is added through
            // categoriaNueva.DatosAntiguedad.
            categoriaNueva.WithDatosAntiguedad(datosAntiguedad);

            // Only the category's own seniority lines with a number of periods are copied; the
            // other values are copied as they are, null or not.
            foreach (var lineaAntiguedadComparable in convenioComparableDto.LineasAntiguedad.Where(x => x.Codigo == categoriaNueva.Codigo && x.Anyo == categoriaNueva.Anyo && x.LineaAntiguedadCategoriaConvenioNuevo.NumeroPeriodos != null))
            {
                var lineaAntiguedadCategoria = CategoriaFactory.CreateLineaAntiguedadCategoria();

                // The filter already requires NumeroPeriodos, so this test holds for every row
                // here and backs the int cast below.
                if (lineaAntiguedadComparable.LineaAntiguedadCategoriaConvenioNuevo.NumeroPeriodos != null)
                {
                    lineaAntiguedadCategoria.NumeroPeriodos = (int)lineaAntiguedadComparable.LineaAntiguedadCategoriaConvenioNuevo.NumeroPeriodos;
                    lineaAntiguedadCategoria.TipoPeriodoAntiguedad = lineaAntiguedadComparable.LineaAntiguedadCategoriaConvenioNuevo.TipoPeriodoAntiguedad;
                    lineaAntiguedadCategoria.ClaveCalculo = lineaAntiguedadComparable.LineaAntiguedadCategoriaConvenioNuevo.ClaveCalculo;
                    lineaAntiguedadCategoria.Importe = lineaAntiguedadComparable.LineaAntiguedadCategoriaConvenioNuevo.Importe;
                    lineaAntiguedadCategoria.Aplicar = lineaAntiguedadComparable.LineaAntiguedadCategoriaConvenioNuevo.Aplicar;
                    lineaAntiguedadCategoria.TipoCambio = lineaAntiguedadComparable.LineaAntiguedadCategoriaConvenioNuevo.TipoCambio;
                    // Included pay items are resolved against the new agreement's pay items, not
                    // the category's. Codes missing from the agreement are dropped.
                    if (lineaAntiguedadComparable.LineaAntiguedadCategoriaConvenioNuevo.ConceptosIncluidos != null && lineaAntiguedadComparable.LineaAntiguedadCategoriaConvenioNuevo.ConceptosIncluidos.Count > 0)
                    {
                        foreach (var conceptoIncluidoComparable in lineaAntiguedadComparable.LineaAntiguedadCategoriaConvenioNuevo.ConceptosIncluidos)
                        {
                            var conceptoConvenio = convenioNuevo.ConceptosSalariales.Where(x => x.Codigo == conceptoIncluidoComparable.Codigo).FirstOrDefault();
                            if (conceptoConvenio != null)
                                lineaAntiguedadCategoria.ConceptosIncluidos.Add(conceptoConvenio);
                        }
                    }

                    // Each qualifying comparison row yields exactly one line, even when none of
                    // its included pay items were found.
                    categoriaNueva.DatosAntiguedad.AddLineaAntiguedad(lineaAntiguedadCategoria);
                }
            }
        }




    }
}
