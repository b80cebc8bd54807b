using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        #region Private data

        /// <summary>
        /// Updates the company category's salary items from the agreement category. The second flag
        /// keeps a higher company amount; the first flag keeps items the agreement no longer has.
        /// </summary>
        private void ActualizarConceptosSalarialesCategoriaEmpresa(ConvenioEmpresa convenioEmpresa, Categoria categoriaConvenio, Categoria categoriaEmpresa, bool mantenerDatosNoInformadosConvenioEmpresa, bool mantenerImportesMayorCuantiaCategoriaEmpresa)
        {
            if (categoriaConvenio.ConceptosSalariales != null)
            {
                //Se ha de recorrer 2 veces. 
                //En la primera se actualizan los conceptos de la empresa y se crean los que no existan.
                //Luego se eliminan (en caso de que $mantenerDatosNoInformadosConvenioEmpresa indique lo contrario) los que no existan en el plantilla nueva.
                //Esta forma de actualizar los conceptos existe porque si se realiza de 1 forma, al borrar 1 elemento puede cambiar la cantidad de elementos de la coleccion,
                //produciendo que no se actualice/agrege/elimine algun elemento erroneamente.
                //Ej: Se tienen 5 conceptos. Se actualizan 3 y se borran 2 (lo que significa que quedan 3). Al borrar los 2 conceptos, quedan 3 y no se sabe si
                //realmente se han actualizado los 3 deseados, o solamente se ha modificado 1 y luego ha habido 2 borrados. En este caso hay que hacerlo en 2 pasos,
                //primero actualizacion/creacion de los 3 conceptos y luego borrado de los 2 conceptos.
                foreach (var concepto in categoriaConvenio.ConceptosSalariales)
                {
                    var conceptoCategoria = categoriaEmpresa.ConceptosSalariales?.Where(o => o.ConceptoSalarial?.Codigo == concepto.ConceptoSalarial?.Codigo).FirstOrDefault();

                    if (conceptoCategoria != null)
                    {
                        // With this flag on, only the amount may change, and only upwards.
                        // Calculation key, formula and associated items stay as the company has
                        // them.
                        if (mantenerImportesMayorCuantiaCategoriaEmpresa)
                        {
                            if (conceptoCategoria.Importe < concepto.Importe)
                                conceptoCategoria.Importe = concepto.Importe;
                        }
                        else
                        {
                            conceptoCategoria.Importe = concepto.Importe;
                            conceptoCategoria.ClaveCalculo = concepto.ClaveCalculo;
                            conceptoCategoria.Formula = concepto.Formula;

                            // Associated items are copied only when the company item has none, so
                            // existing company associations are never merged or replaced.
                            if ((conceptoCategoria.ConceptosAsociados == null || conceptoCategoria.ConceptosAsociados.Count == 0)
                                && (concepto.ConceptosAsociados != null && concepto.ConceptosAsociados.Count > 0))
                            {
                                foreach (var conceptoAsociadoConvenio in concepto.ConceptosAsociados)
                                {
                                    // Each associated item is a new entity copied from the
                                    // agreement one, so the agreement's entities never become
                                    // attached to the company category.
                                    var conceptoAsociado = CategoriaFactory.CreateConceptoSalarialCategoria();
                                    Ralrolio.Core.Application.DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(conceptoAsociado, conceptoAsociadoConvenio, true);
                                    conceptoCategoria.AddConceptoAsociado(conceptoAsociado);
                                }
                            }
                        }
                    }
                    else
                    {
                        conceptoCategoria = CategoriaFactory.CreateConceptoSalarialCategoria();

                        conceptoCategoria.ClaveCalculo = concepto.ClaveCalculo;
                        conceptoCategoria.Formula = concepto.Formula;
                        conceptoCategoria.Importe = concepto.Importe;
                        conceptoCategoria.WithConceptoSalarial(ConceptoSalarialDelCentro(convenioEmpresa, concepto.ConceptoSalarial));

                        if (concepto.ConceptosAsociados != null)
                        {
                            foreach (var conceptoAsociadoConvenio in concepto.ConceptosAsociados)
                            {
                                var conceptoAsociado = CategoriaFactory.CreateConceptoSalarialCategoria();
                                Ralrolio.Core.Application.DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(conceptoAsociado, conceptoAsociadoConvenio, true);
                                conceptoCategoria.AddConceptoAsociado(conceptoAsociado);
                            }
                        }

                        // This assumes the company category already has a collection, because the
                        // lookup above tolerates null but this Add does not.
                        categoriaEmpresa.ConceptosSalariales.Add(conceptoCategoria);
                    }
                }

                // Removal runs only after every agreement item has been updated or added. Items
                // added in this call match the agreement, so they are never selected here.
                if (!mantenerDatosNoInformadosConvenioEmpresa)
                {
                    IList<int> listaIds = new List<int>();

                    foreach (var concepto in categoriaEmpresa.ConceptosSalariales)
                    {
                        // Matching is by salary concept code, the same key used for the lookup above
                        // (the centre's concepts are its own copies of the agreement's), so an item is
                        // removed only when no agreement item has its concept.
                        bool existe = categoriaConvenio.ConceptosSalariales.Any(o => o.ConceptoSalarial?.Codigo == concepto.ConceptoSalarial?.Codigo);
                        if (!existe)
                            listaIds.Add(concepto.Id);
                    }
                    //Se borran en un segundo paso para no modificar la coleccion mientras se recorre

                    foreach (var id in listaIds)
                    {
                        // Ids are resolved again after the scan. Items sharing an Id, for example
                        // unsaved ones that still hold a default Id, can make a later lookup
                        // return null or an item other than the one scanned.
                        var conceptosCategA = categoriaEmpresa.ConceptosSalariales.Where(o => o.Id == id).FirstOrDefault();
                        categoriaEmpresa.ConceptosSalariales.Remove(conceptosCategA);
                    }
                }
            }
        }

        /// <summary>
        /// The centre agreement's own concept of the agreement concept's code; one the centre lacks
        /// is first copied there, as the centre's copy of the agreement copies its concepts.
        /// </summary>
        private ConceptoSalarial ConceptoSalarialDelCentro(ConvenioEmpresa convenioEmpresa, ConceptoSalarial concepto)
        {
            var conceptoCentro = convenioEmpresa.ConceptosSalariales.FirstOrDefault(x => x.Codigo == concepto.Codigo);
            if (conceptoCentro == null)
            {
                conceptoCentro = ConceptoSalarialFactory.CreateConceptoSalarialConvenio(concepto.Codigo);
                conceptoCentro.ConceptoCRA = concepto.ConceptoCRA;
                conceptoCentro = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(conceptoCentro, concepto, true);
                convenioEmpresa.AddConceptoSalarial(conceptoCentro);
            }
            return conceptoCentro;
        }

        /// <summary>
        /// Copies the seniority settings and replaces the company's seniority bands with copies of
        /// the agreement's bands.
        /// </summary>
        private void ActualizarDatosAntiguedadCategoriaEmpresa(IList<ConceptoSalarialConvenio> conceptosSalarialesConvenio, Categoria categoriaConvenio, Categoria categoriaEmpresa)
        {
            //Se actualizan las propiedades de la entidad "antiguedad" (acutalmente solo existe una entidad asociada a la categoria y por lo tanto no se ha de recorrer ninguna lista)
            if (categoriaConvenio.DatosAntiguedad != null
                && categoriaEmpresa.DatosAntiguedad != null)
            {
                // The settings are copied only when both categories already hold seniority data.
                // Data created further down receives these two settings when it is created.
                categoriaEmpresa.DatosAntiguedad.AplicarDeFormaAutomatica = categoriaConvenio.DatosAntiguedad.AplicarDeFormaAutomatica;
                categoriaEmpresa.DatosAntiguedad.PeriodoCambioAntiguedad = categoriaConvenio.DatosAntiguedad.PeriodoCambioAntiguedad;
            }

            //Se eliminan las lineas de antiguedad antiguas y se crean las nuevas
            if (categoriaEmpresa.DatosAntiguedad != null
                && categoriaEmpresa.DatosAntiguedad.Lineas != null)
            {
                // Existing bands are cleared even when the agreement has none, which leaves the
                // company category with no bands.
                categoriaEmpresa.DatosAntiguedad.Lineas.Clear();
            }

            if (categoriaConvenio.DatosAntiguedad != null
                    && categoriaConvenio.DatosAntiguedad.Lineas != null)
            {
                foreach (var lineaAntiguedadConvenio in categoriaConvenio.DatosAntiguedad.Lineas)
                {
                    //Hay que crear nuevas entidades porque no se puede reutilizar el "lineaAntiguedad" del convenio (ahora esta asociada a la nueva categoria, pero a la vez continua asociada a la categoria del convenio)
                    var lineaAntiguedad = CategoriaFactory.CreateLineaAntiguedadCategoria();

                    Ralrolio.Core.Application.DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(lineaAntiguedad, lineaAntiguedadConvenio, true);

                    if (lineaAntiguedadConvenio.ConceptosIncluidos != null)
                    {
                        foreach (var asociado in lineaAntiguedadConvenio.ConceptosIncluidos)
                        {
                            // Included items are the centre's own concepts of the agreement
                            // item's code. Codes the centre lacks are dropped from the new band
                            // without notice.
                            var conceptoIncluido = conceptosSalarialesConvenio.Where(o => o.Codigo == asociado.Codigo).FirstOrDefault();

                            if (conceptoIncluido != null)
                                lineaAntiguedad.AddConceptoIncluido(conceptoIncluido);
                        }
                    }

                    // Seniority data is created on the first band only, so an agreement with no
                    // bands never creates it.
                    if (categoriaEmpresa.DatosAntiguedad == null)
                    {
                        categoriaEmpresa.WithDatosAntiguedad(CategoriaFactory.CreateDatosAntiguedad());
                        categoriaEmpresa.DatosAntiguedad.AplicarDeFormaAutomatica = categoriaConvenio.DatosAntiguedad.AplicarDeFormaAutomatica;
                        categoriaEmpresa.DatosAntiguedad.PeriodoCambioAntiguedad = categoriaConvenio.DatosAntiguedad.PeriodoCambioAntiguedad;
                    }

                    categoriaEmpresa.DatosAntiguedad.AddLineaAntiguedad(lineaAntiguedad);
                }
            }
        }

        #endregion
    }
}
