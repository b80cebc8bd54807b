/*
 * Builds a new agreement entity from an existing one, loaded by id or passed in, by copying its
 * properties and then rebuilding each child collection with objects created by factories. The
 * order of steps matters: salary concepts and extra payments are cloned before categories. Each
 * cloned category is then re-pointed, by code, at the clone's own concepts and extra payments
 * instead of the originals'. Category cloning is delegated to a CategoriaService that the
 * constructor builds itself, along with the ContratoService that service needs.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using System.Linq;
using ContratoService = Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros.ContratoService;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public class ConveniosCloner : IConveniosCloner
    {
        #region ATRIBUTOS

        /// <summary>
        /// Built in the constructor and used by CloneCategoria; because it is publicly settable, a
        /// caller can replace it after construction.
        /// </summary>
        public ICategoriaService CategoriaService { get; set; }
        IRepositoryFactory RepositoryFactory { get; set; }
        ITypeAdapter TypeAdapter { get; set; }

        #endregion ATRIBUTOS



        #region CONSTRUCTOR

        public ConveniosCloner(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
        {
            RepositoryFactory = repositoryFactory;
            // This ContratoService is created only to satisfy the CategoriaService constructor;
            // the cloner keeps no reference to it.
            ContratoService contratoService = new ContratoService(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker);
            CategoriaService = new CategoriaService(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker, contratoService);
            TypeAdapter = typeAdapter;
        }

        #endregion CONSTRUCTOR


        #region METODOS
        #region EMPRESA

        /// <summary>
        /// Clones the specified entity identifier.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <typeparam name="TDto">The type of the dto.</typeparam>
        /// <param name="entityId">The entity identifier.</param>
        /// <param name="codigoCentro">The codigo centro.</param>
        /// <param name="codigoEmpresa">The codigo empresa.</param>
        /// <returns></returns>
        public TDto Clone<TEntity, TDto>(int entityId, string codigoCentro,string codigoEmpresa)
            where TEntity : Domain.Entities.Empresas.Convenios.Convenio, new()
            where TDto : ConvenioDto, new()
        {
            // Loads the agreement by id, clones it into a new TEntity, then projects the result to
            // the DTO type through the injected TypeAdapter.
            var convenio = CloneEntity<TEntity>(entityId,  codigoCentro,  codigoEmpresa);
            return convenio.ProjectedAs<TDto>(TypeAdapter);
        }


        /// <summary>
        /// Clones the entity.
        /// </summary>
        /// <param name="convenio">The convenio.</param>
        /// <returns></returns>
        public ConvenioEmpresa CloneEntity(ConvenioEmpresa convenio)
        {
            // Fetches the ConceptosPagasGarantias with code 2 and hands it to the factory, so
            // every new agreement starts from the same payment type.
            var tipoPago = RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2));
            var clonedConvenio = ConvenioFactory.CreateConvenio(tipoPago);
            // Codigo is set before the bulk copy; unlike Clone<T>, this overload always carries
            // the code over and does not clone the attached document.
            clonedConvenio.Codigo = convenio.Codigo;
            clonedConvenio = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clonedConvenio, convenio, true);

            CloneConceptosSalariales(convenio, clonedConvenio);

            ClonePagasExtras(convenio, clonedConvenio);

            CloneGarantiasIT(convenio, clonedConvenio);

            CloneCategorias(convenio, clonedConvenio);
            return clonedConvenio as ConvenioEmpresa;
        }

        /// <summary>
        /// Clones the entity.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entityId">The entity identifier.</param>
        /// <param name="codigoCentro"></param>
        /// <param name="codigoEmpresa"></param>
        /// <returns></returns>
        public T CloneEntity<T>(int entityId, string codigoCentro, string codigoEmpresa)
            where T : Domain.Entities.Empresas.Convenios.Convenio, new()
        {
            // Only the id is used for the lookup; the centre and company codes are passed through
            // unchanged to the private overload.
            var baseEntity = RepositoryFactory.GetById<Domain.Entities.Empresas.Convenios.Convenio>(entityId);
            return CloneEntity<T>(baseEntity, codigoCentro,  codigoEmpresa);
        }

        private T CloneEntity<T>(Domain.Entities.Empresas.Convenios.Convenio baseEntity, string codigoCentro, string codigoEmpresa)
            where T : Domain.Entities.Empresas.Convenios.Convenio, new()
        {
            Domain.Entities.Empresas.Convenios.Convenio clonedEntity;
            var tipoPago = RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2));

            // This is an exact type match, so a subclass of ConvenioEmpresa takes the else branch.
            // For example, T = ConvenioEmpresa uses CreateConvenio, while any other T uses
            // CreateConvenioMaestro.
            if (typeof(T) == typeof(ConvenioEmpresa))
            {
                clonedEntity = ConvenioFactory.CreateConvenio(tipoPago);
            }
            else
            {
                clonedEntity = ConvenioFactory.CreateConvenioMaestro(tipoPago);
            }
            // The final cast in Clone<T> requires the factory's object to be a T; otherwise it
            // throws InvalidCastException.
            return Clone<T>(baseEntity, clonedEntity, codigoCentro, codigoEmpresa);
        }

        /// <summary>
        /// The clone must already exist (for example, built by a factory); this method fills it in
        /// place and returns it cast to T.
        /// </summary>
        public T Clone<T>(Domain.Entities.Empresas.Convenios.Convenio baseEntity, Domain.Entities.Empresas.Convenios.Convenio clonedEntity, string codigoCentro = null, string codigoEmpresa = null)
            where T : Domain.Entities.Empresas.Convenios.Convenio
        {
            clonedEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clonedEntity, baseEntity, true);
            // codigoCentro only gates copying the code. With null or "" (the default), Codigo
            // keeps whatever value the replicator and factory left.
            if (!string.IsNullOrEmpty(codigoCentro))
            {
                clonedEntity.Codigo = baseEntity.Codigo;
            }
            // The document goes first, then concepts and extra payments, and categories last,
            // because CloneCategorias looks up the clone's concepts and extra payments by code.
            CloneDocumento(baseEntity, clonedEntity);

            CloneConceptosSalariales(baseEntity, clonedEntity);

            ClonePagasExtras(baseEntity, clonedEntity);

            CloneGarantiasIT(baseEntity, clonedEntity);

            CloneCategorias(baseEntity, clonedEntity);
            return (T)clonedEntity;
        }

        public void CloneDocumento(Domain.Entities.Empresas.Convenios.Convenio original, Domain.Entities.Empresas.Convenios.Convenio cloned)
        {
            if (original.Documento != null)
            {
                // Builds a fresh File with the original's Data and Nombre and an empty Guid, so
                // the clone gets its own File object rather than the original's instance.
                var nuevoDocumento = new File()
                {
                    Data = original.Documento.Data,
                    Nombre = original.Documento.Nombre,
                    Guid = Guid.Empty
                };
                cloned.WithDocumento(nuevoDocumento);
            }
        }
   
        public void CloneConceptosSalariales(Domain.Entities.Empresas.Convenios.Convenio convenioBase, Domain.Entities.Empresas.Convenios.Convenio cloned)
        {
            // Concepts whose code already exists on the clone are skipped, so nothing is
            // duplicated. For example, if the base has codes 1 and 3 and the clone already holds
            // 1, only 3 is added.
            foreach (var concepto in convenioBase.ConceptosSalariales)
            {
                if (!cloned.ConceptosSalariales.Any(x => x.Codigo == concepto.Codigo))
                {
                    ConceptoSalarialConvenio nuevoConcepto = ConceptoSalarialFactory.CreateConceptoSalarialConvenio(concepto.Codigo);
                    // ConceptoCRA is assigned as the same referenced object instead of being
                    // cloned.
                    nuevoConcepto.ConceptoCRA = concepto.ConceptoCRA;
                    nuevoConcepto = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(nuevoConcepto, concepto, true);
                    cloned.AddConceptoSalarial(nuevoConcepto);
                }
            }
            // These two single concepts are assigned from the base as they are, not rebuilt.
            cloned.WithConceptoDetraccionesDerechosPasivosMutualidades(convenioBase.ConceptoDetraccionesDerechosPasivosMutualidades);
            cloned.WithConceptoAportacionesMutualidadesPrevisionSocial(convenioBase.ConceptoAportacionesMutualidadesPrevisionSocial);
        }

        public void ClonePagasExtras(Domain.Entities.Empresas.Convenios.Convenio convenioBase, Domain.Entities.Empresas.Convenios.Convenio cloned)
        {
            // Unlike salary concepts, extra payments are replaced rather than merged: the clone's
            // list is emptied first so it ends up matching the base one for one.
            cloned.PagasExtra.Clear();
            foreach (var pagaExtra in convenioBase.PagasExtra)
            {
                var pagaExtraCloned = ConvenioFactory.CreatePagaExtra();
                pagaExtraCloned = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(pagaExtraCloned, pagaExtra, true);
                // The monthly and daily rate collections are assigned from the original rather
                // than rebuilt.
                pagaExtraCloned.PagasTarifasMensuales = pagaExtra.PagasTarifasMensuales;
                pagaExtraCloned.PagasTarifasDiarias = pagaExtra.PagasTarifasDiarias;
                cloned.AddPagaExtra(pagaExtraCloned);
            }
        }

        public void CloneGarantiasIT(Domain.Entities.Empresas.Convenios.Convenio convenioBase, Domain.Entities.Empresas.Convenios.Convenio cloned)
        {
            // The list is cleared first, as with extra payments. Each guarantee is rebuilt line by
            // line, and each new line is created from its parent guarantee's TipoImporte.
            cloned.GarantiasIt.Clear();
            foreach (var garantia in convenioBase.GarantiasIt)
            {
                var garantiaClone = ConvenioFactory.CreateGarantiaIt();
                garantiaClone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(garantiaClone, garantia, true);
                foreach (var linea in garantia.Lineas)
                {
                    var lineaClone = ConvenioFactory.CreateLineaGarantiaIt(garantia.TipoImporte);
                    lineaClone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(lineaClone, linea, true);
                    // Formula and ConceptoPagasGarantias are assigned as they are, not cloned.
                    lineaClone.Formula = linea.Formula;
                    lineaClone.ConceptoPagasGarantias = linea.ConceptoPagasGarantias;
                    garantiaClone.AddLinea(lineaClone);
                }
                cloned.AddGarantiaIt(garantiaClone);
            }
        }

        /// <summary>
        /// Appends to the clone's categories without clearing them, so calling this twice adds each
        /// category twice.
        /// </summary>
        public void CloneCategorias<T>(T convenioBase, T cloned)
            where T : Domain.Entities.Empresas.Convenios.Convenio
        {
            foreach (var c in convenioBase.Categorias)
            {
                var category = CloneCategoria(cloned, c);
                cloned.Categorias.Add(category);
            }
        }

        public Domain.Entities.Empresas.Convenios.Categoria CloneCategoria<T>(T cloned, Domain.Entities.Empresas.Convenios.Categoria categoriaOrigen)
            where T : Domain.Entities.Empresas.Convenios.Convenio
        {
            // The category makes a round trip through a DTO: the service first produces a DTO
            // copy, then builds a new entity from that DTO.
            var categoriaDto = CategoriaService.Clone(categoriaOrigen);
            var categoria = CategoriaService.CloneEntityFromDto(categoriaDto);

            // After the round trip, the category's links still point at the base agreement's
            // objects; this call re-points them at the clone's.
            AsignarObjetosPropiosDelConvenio(cloned, categoria);
            return categoria;

        }

        /// <summary>
        /// Each reference is re-linked by matching Codigo against the clone's collections.
        /// FirstOrDefault leaves null when the clone has no item with that code.
        /// </summary>
        private void AsignarObjetosPropiosDelConvenio<T>(T cloned, Domain.Entities.Empresas.Convenios.Categoria categoriaCloned)
            where T : Domain.Entities.Empresas.Convenios.Convenio
        {
            //1.- Conceptos Salariales
            if (categoriaCloned.ConceptosSalariales != null)
            {
                foreach (var conceptoCategoria in categoriaCloned.ConceptosSalariales)
                {
                    if (conceptoCategoria != null && conceptoCategoria.ConceptoSalarial != null)
                    {
                        // Replaces the category concept's salary concept with the clone's concept
                        // that has the same code.
                        conceptoCategoria.ConceptoSalarial = cloned.ConceptosSalariales.Where(x => x.Codigo == conceptoCategoria.ConceptoSalarial.Codigo).FirstOrDefault();
                    }

                    if (conceptoCategoria.ConceptosAsociados != null)
                    {
                        foreach (var conceptoCategoriaAsociado in conceptoCategoria.ConceptosAsociados)
                        {
                            if (conceptoCategoriaAsociado != null && conceptoCategoriaAsociado.ConceptoSalarial != null)
                            {
                                // Associated concepts are re-linked the same way, also by code.
                                conceptoCategoriaAsociado.ConceptoSalarial = cloned.ConceptosSalariales.Where(x => x.Codigo == conceptoCategoriaAsociado.ConceptoSalarial.Codigo).FirstOrDefault();
                            }
                        }
                    }
                }
            }
            //2.- Pagas Extras
            if (categoriaCloned.PagasExtra != null)
            {
                foreach (var pagaExtraCategoria in categoriaCloned.PagasExtra)
                {
                    if (pagaExtraCategoria != null && pagaExtraCategoria.PagaExtra != null)
                    {
                        // Replaces the extra payment with the clone's extra payment that has the
                        // same code, or null if there is none.
                        pagaExtraCategoria.PagaExtra = cloned.PagasExtra.Where(x => x.Codigo == pagaExtraCategoria.PagaExtra.Codigo).FirstOrDefault();
                    }
                }
            }
            //3.- Antigüedad - Conceptos Incluidos.
            if (categoriaCloned.DatosAntiguedad != null && categoriaCloned.DatosAntiguedad.Lineas != null)
            {

                foreach (var linea in categoriaCloned.DatosAntiguedad.Lineas)
                {
                    if (linea.ConceptosIncluidos != null)
                    {
                        // The codes are captured before Clear because clearing empties the list
                        // being read. Codes with no match on the clone are dropped. For example,
                        // codes [1, 5] with only concept 1 on the clone leave the list holding
                        // concept 1 alone.
                        IList<int> codigos = linea.ConceptosIncluidos.Select(x => x.Codigo).ToList();
                        linea.ConceptosIncluidos.Clear();
                        foreach (int codigo in codigos)
                        {
                            var conceptoIncluido = cloned.ConceptosSalariales.Where(x => x.Codigo == codigo).FirstOrDefault();
                            if (conceptoIncluido != null)
                                linea.ConceptosIncluidos.Add(conceptoIncluido);
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

    }

}
