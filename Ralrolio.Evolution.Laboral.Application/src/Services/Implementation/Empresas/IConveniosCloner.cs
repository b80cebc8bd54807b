/*
 * Contract for copying a collective agreement (Convenio) and its child data. The generic Clone
 * overloads start either from an entity id or from an existing base and cloned pair, with optional
 * centre and company codes. The remaining methods each copy one part from a base agreement onto a
 * cloned one: the document, salary concepts, extra payments, IT guarantees and categories.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using AutoMapper;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    /// <summary>
    /// Inherits the framework's transient, lifetime and DbContext-scope interfaces.
    /// </summary>
    public interface IConveniosCloner : Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ITransientDependency, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ILifetimeDependency, Ralrolio.Core.Infraestructure.CrossCutting.Scope.IDbContextScoped
    {
        /// <summary>
        /// Has a setter, so the category service can be assigned after the object is built.
        /// </summary>
        Interfaces.Empresas.ICategoriaService CategoriaService { get; set; }

        /// <summary>
        /// The new() constraints on TEntity and TDto let implementations create instances of both
        /// from the type arguments. The result is returned as the DTO type.
        /// </summary>
        TDto
        Clone<TEntity, TDto>(int entityId, string codigoCentro, string codigoEmpresa)
            where TEntity : Convenio, new()
            where TDto : ConvenioDto, new();

        T CloneEntity<T>(int entityId, string codigoCentro, string codigoEmpresa)
            where T : Convenio, new();

        /// <summary>
        /// Unlike the id-based overloads, this one needs no new() constraint, because both entities
        /// are passed in; the codes default to null.
        /// </summary>
        T
        Clone<T>(Convenio baseEntity, Convenio clonedEntity, string codigoCentro = null, string codigoEmpresa = null)
            where T : Convenio;

        void CloneDocumento(Convenio original, Convenio cloned);

        void CloneConceptosSalariales(Convenio convenioBase, Convenio cloned);

        void ClonePagasExtras(Convenio convenioBase, Convenio cloned);

        void CloneGarantiasIT(Convenio convenioBase, Convenio cloned);

        void CloneCategorias<T>(T convenioBase, T cloned)
            where T : Convenio;

        /// <summary>
        /// Returns the Categoria built for a single source category on the cloned agreement.
        /// </summary>
        Categoria CloneCategoria<T>(T cloned, Categoria categoriaOrigen)
            where T : Convenio;
    }
}
