/*
 * Copies agreements (Convenio) into new ones. It creates a fresh agreement through ConvenioFactory
 * and copies the source's property values with CopyPropertyValuesFromDto. It then fills in the
 * child collections in order: document, salary concepts, extra payments, IT guarantees and finally
 * categories. Callers either pass an id, which is loaded through RepositoryFactory and whose clone
 * is projected to a DTO through TypeAdapter, or pass entities directly. Categories are cloned
 * through CategoriaService and then rewired so their salary concepts, extra payments and seniority
 * lines point at the objects already cloned into the new agreement.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros;
using Ralrolio.Core.Application;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    /// <summary>
    /// Implementación de los servicios relacionados con el clonado de convenios
    /// </summary>
    public class ConveniosClonerService : IConveniosClonerService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        /// <summary>
        /// It is public and settable, so it can be replaced after construction; the constructor
        /// fills it with its own CategoriaService built over a ContratoService.
        /// </summary>
        public ICategoriaService CategoriaService { get; set; }

        private IRepositoryFactory RepositoryFactory { get; set; }

        private ITypeAdapter TypeAdapter { get; set; }

        
        /// <summary>
        /// authorizationManager and duplicateChecker are not kept. They are only handed to the
        /// ContratoService and CategoriaService created here, which share this instance's
        /// repository factory and type adapter.
        /// </summary>
        public ConveniosClonerService(IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
        {
            RepositoryFactory = repositoryFactory;
            var contratoService = new ContratoService(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker);
            CategoriaService = new CategoriaService(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker, contratoService);
            TypeAdapter = typeAdapter;
        }

        public TDto Clone<TEntity, TDto>(int entityId, string codigoCentro, string codigoEmpresa)
            where TEntity : Convenio, new()
            where TDto : ConvenioDto, new()
        {
            // Loads and clones the entity as TEntity, then projects the cloned entity into TDto
            // through TypeAdapter.
            return this.CloneEntity<TEntity>(entityId, codigoCentro,codigoEmpresa).ProjectedAs<TDto>(TypeAdapter);
        }

        /// <summary>
        /// Método que realiza el clonado de una entidad de tipo convenio de empresa en base a otro convenio de empresa
        /// </summary>
        public ConvenioEmpresa CloneEntity(ConvenioEmpresa convenio)
        {
            // Always builds an empresa agreement, seeded with the ConceptosPagasGarantias found by
            // code 2, the same lookup the generic path uses.
            var convenioClonado =
                ConvenioFactory.CreateConvenio(
                    RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(
                        ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2)));
            // Codigo is set before the bulk copy, and unlike Clone<T>, this path does not clone
            // the document.
            convenioClonado.Codigo = convenio.Codigo;
            convenioClonado = convenioClonado.CopyPropertyValuesFromDto(convenio, true);
            //Clonado de Conceptos Salariales
            this.CloneConceptosSalariales(convenio, convenioClonado);
            //Clonado de Pagas Extras
            this.ClonePagasExtras(convenio, convenioClonado);
            //Clonado Garantias IT
            this.CloneGarantiasIT(convenio, convenioClonado);
            //Clonado de Categorias
            this.CloneCategorias(convenio, convenioClonado);
            return convenioClonado;
        }

        /// <summary>
        /// Método que realiza el clonado de un convenio en base al id de una entidad
        /// Se utiliza cuando desde la UI se realiza una operación de clonado
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public T CloneEntity<T>(int entityId, string codigoCentro, string codigoEmpresa)
            where T : Convenio, new()
        {
            // The base is loaded as the general Convenio type, so this one path serves both
            // agreement kinds; T only decides which kind of clone is created.
            var baseEntity = RepositoryFactory
                .GetById<Convenio>(entityId);
            return CloneEntity<T>(baseEntity, codigoCentro, codigoEmpresa);
        }

        /// <summary>
        /// Método que realiza el clonado de un convenio maestro o de empresa
        /// </summary>
        /// <param name="baseEntity">Convenio base</param>
        private T CloneEntity<T>(Convenio baseEntity, string codigoCentro, string codigoEmpresa)
            where T : Convenio, new()
        {
            Convenio clonedEntity;
            //Se crea un nuevo elemento en función del tipo de objeto que se está gestionando
            var garantiaPaga = RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2));
            // This is an exact type match: a T equal to ConvenioEmpresa creates an empresa
            // agreement, and any other T, including a subclass of ConvenioEmpresa, creates a
            // maestro agreement.
            if (typeof(T) == typeof(ConvenioEmpresa))
                clonedEntity = ConvenioFactory.CreateConvenio(garantiaPaga);
            else
                clonedEntity = ConvenioFactory.CreateConvenioMaestro(garantiaPaga);

            return this.Clone<T>(baseEntity, clonedEntity, codigoCentro, codigoEmpresa);
        }

        public T Clone<T>(Convenio baseEntity, Convenio clonedEntity, string codigoCentro = null, string codigoEmpresa = null)
            where T : Convenio
        {
            // The copy's return value is assigned back, so the rest of the method works on
            // whatever object CopyPropertyValuesFromDto returns.
            clonedEntity = clonedEntity.CopyPropertyValuesFromDto(baseEntity, true);
            //Si es de empresa
            if (!string.IsNullOrEmpty(codigoCentro))
            {
                // Codigo is taken from the base only when codigoCentro is non-empty; with null or
                // empty it keeps whatever the property copy produced.
                clonedEntity.Codigo = baseEntity.Codigo;
            }
            //Clonado de documento
            this.CloneDocumento(baseEntity, clonedEntity);
            //Clonado de Conceptos Salariales
            this.CloneConceptosSalariales(baseEntity, clonedEntity);
            //Clonado de Pagas Extras
            this.ClonePagasExtras(baseEntity, clonedEntity);
            //Clonado Garantias IT
            this.CloneGarantiasIT(baseEntity, clonedEntity);
            //Clonado de Categorias
            this.CloneCategorias(baseEntity, clonedEntity);
            // The cast throws if the object created by the caller's factory choice is not a T.
            return (T)clonedEntity;
        }

        public void CloneDocumento(Convenio original, Convenio cloned)
        {
            // With no source document, the clone's document is left as it is. Otherwise a new File
            // is attached with the source's Data and Nombre, and with Guid set to Guid.Empty
            // rather than the source's value.
            if (original.Documento != null)
            {
                var documento = new File()
                {
                    Data = original.Documento.Data,
                    Nombre = original.Documento.Nombre,
                    Guid = Guid.Empty
                };
                cloned.WithDocumento(documento);
            }
        }

        public void CloneConceptosSalariales(Convenio convenioBase, Convenio cloned)
        {
            //Colección de conceptos salariales
            foreach (var concepto in convenioBase.ConceptosSalariales)
            {
                // Codes already on the clone are skipped, so existing entries win: base codes A
                // and B against a clone holding B add only A.
                var exists = cloned.ConceptosSalariales.Any(
                    x => x.Codigo == concepto.Codigo);

                if (!exists)
                {
                    var newItem = ConceptoSalarialFactory.CreateConceptoSalarialConvenio(concepto.Codigo);

                    // ConceptoCRA is assigned before CopyPropertyValuesFromDto runs, unlike the
                    // extra payments and guarantees, where extra references are assigned after the
                    // copy.
                    newItem.ConceptoCRA = concepto.ConceptoCRA;
                    newItem = newItem.CopyPropertyValuesFromDto(concepto, true);

                    cloned.AddConceptoSalarial(newItem);
                }
            }
        }

        public void ClonePagasExtras(Convenio convenioBase, Convenio cloned)
        {
            // Extra payments already on the clone are dropped before one new PagaExtra per source
            // entry is added.
            cloned.PagasExtra.Clear();
            foreach (var paga in convenioBase.PagasExtra)
            {
                var newItem = ConvenioFactory.CreatePagaExtra();
                newItem = newItem.CopyPropertyValuesFromDto(paga, true);
                // The tariff collections are assigned directly from the source paga after the
                // copy, not rebuilt.
                newItem.PagasTarifasMensuales = paga.PagasTarifasMensuales;
                newItem.PagasTarifasDiarias = paga.PagasTarifasDiarias;

                cloned.AddPagaExtra(newItem);
            }
        }

        public void CloneGarantiasIT(Convenio convenioBase, Convenio cloned)
        {
            // If source and clone share the same GarantiasIt collection, clearing it would also
            // empty the source before the loop reads it. In that case the rebuild is skipped and
            // the shared collection is kept.
            if (!ReferenceEquals(convenioBase.GarantiasIt, cloned.GarantiasIt))
            {
                cloned.GarantiasIt.Clear();

                foreach (var garantia in convenioBase.GarantiasIt)
                {
                    var newGarantia = ConvenioFactory.CreateGarantiaIt();
                    newGarantia = newGarantia.CopyPropertyValuesFromDto(garantia, true);

                    foreach (var linea in garantia.Lineas)
                    {
                        // Each line is created with its parent guarantee's TipoImporte. Formula
                        // and ConceptoPagasGarantias are then assigned from the source line after
                        // the copy.
                        var newLinea = ConvenioFactory.CreateLineaGarantiaIt(garantia.TipoImporte);
                        newLinea = newLinea.CopyPropertyValuesFromDto(linea, true);
                        newLinea.Formula = linea.Formula;
                        newLinea.ConceptoPagasGarantias = linea.ConceptoPagasGarantias;
                        newGarantia.AddLinea(newLinea);
                    }

                    cloned.AddGarantiaIt(newGarantia);
                }
            }
        }

        public void CloneCategorias<T>(T convenioBase, T cloned)
            where T : Convenio
        {
            // Relies on ConceptosSalariales and PagasExtra already being cloned onto cloned, since
            // each cloned category is rewired to them by Codigo; cloned earlier, the lookups would
            // find nothing and set null. Each result goes straight into Categorias rather than
            // through an Add method.
            foreach (var categoriaConv in convenioBase.Categorias)
            {
                var categoriaClon = this.CloneCategoria(cloned, categoriaConv);
                cloned.Categorias.Add(categoriaClon);
            }
        }

        public Categoria CloneCategoria<T>(T cloned, Categoria categoriaOrigen) where T: Convenio
        {
            // Works in two steps through CategoriaService: Clone produces a CategoriaDto from the
            // source category, and CloneEntityFromDto turns that DTO into a new Categoria entity.
            // That entity's references are then swapped for the new agreement's objects.
            CategoriaDto categoriaCloneDto = this.CategoriaService.Clone(categoriaOrigen);
            //Ya creada la nueva categoría ya hemos clonado también algunas
            //entidades a partir de las entidades puras. Estas son:ConceptoSalarial
            var categoriaCloned = this.CategoriaService.CloneEntityFromDto(categoriaCloneDto);
            //Entonces ahora copiamos las asignaciones que ya tenga esa categoría
            //del nuevo convenio en el objeto
            this.AsignarObjetosPropiosDelConvenio(cloned, categoriaCloned);
            return categoriaCloned;
        }

        //Metodo que asigna objetos del convenio de forma correcta respetando los que ya tiene asignados en 
        //las categorías
        private void AsignarObjetosPropiosDelConvenio<T>(T cloned, Categoria categoriaCloned) where T: Convenio
        {
            //Conceptos Salariales
            if (categoriaCloned.ConceptosSalariales != null)
            {
                foreach (var conceptoCategoria in categoriaCloned.ConceptosSalariales)
                {
                    //Debo asignar el del convenio de forma correcta
                    if (conceptoCategoria != null && conceptoCategoria.ConceptoSalarial != null)
                    {
                        // Replaces the reference with the clone's concept of the same Codigo;
                        // FirstOrDefault yields null when the new agreement has no such code,
                        // which clears the link.
                        conceptoCategoria.ConceptoSalarial = cloned.ConceptosSalariales.Where(x =>
                                x.Codigo.Equals(conceptoCategoria.ConceptoSalarial.Codigo)).FirstOrDefault();
                    }
                    if (conceptoCategoria.ConceptosAsociados != null)
                    {
                        foreach (var conceptoCategoriaAsociado in conceptoCategoria.ConceptosAsociados)
                        {
                            //Debo asignar el del convenio de forma correcta
                            if (conceptoCategoriaAsociado != null && conceptoCategoriaAsociado.ConceptoSalarial != null)
                            {
                                conceptoCategoriaAsociado.ConceptoSalarial = cloned.ConceptosSalariales
                                    .Where(x =>
                                        x.Codigo.Equals(conceptoCategoriaAsociado.ConceptoSalarial.Codigo))
                                    .FirstOrDefault();
                            }
                        }
                    }
                }
            }
            //Pagas Extras
            if (categoriaCloned.PagasExtra != null)
            {
                foreach (var pagaExtraCategoria in categoriaCloned.PagasExtra)
                {
                    //Debo asignar el del convenio de forma correcta
                    if (pagaExtraCategoria != null && pagaExtraCategoria.PagaExtra != null)
                    {
                        // Makes the same swap for extra payments, matched with == on Codigo; an
                        // unmatched code leaves PagaExtra null.
                        pagaExtraCategoria.PagaExtra = cloned.PagasExtra.Where(x =>
                            x.Codigo == pagaExtraCategoria.PagaExtra.Codigo).FirstOrDefault();
                    }
                }
            }
            //Valores de antiguedad
            if (categoriaCloned.DatosAntiguedad != null && categoriaCloned.DatosAntiguedad.Lineas != null)
            {
                //Me aseguro que asigna los conceptos del convenio
                foreach (var linea in categoriaCloned.DatosAntiguedad.Lineas)
                {
                    if (linea.ConceptosIncluidos != null)
                    {
                        // Select is deferred, so ToList reads the codes before Clear empties the
                        // collection they come from. Codes missing from the new agreement are
                        // dropped: a line including A and C on an agreement holding only A ends
                        // with just A.
                        var codigosConceptos = linea.ConceptosIncluidos.Select(x => x.Codigo).ToList();
                        linea.ConceptosIncluidos.Clear();
                        foreach (var codigo in codigosConceptos)
                        {
                            var concepto = cloned.ConceptosSalariales.Where(x => x.Codigo.Equals(codigo)).FirstOrDefault();
                            if (concepto != null)
                            {
                                linea.ConceptosIncluidos.Add(concepto);
                            }
                        }
                    }
                }
            }
        }
    }
}
