/*
 * Declares operations that copy a Convenio into another Convenio, along with its document, salary
 * concepts, extra pays, IT guarantees and categories, optionally for given centre and company
 * codes. Every member carries ReadOnlyScoped. The interface inherits the transient, lifetime and
 * DbContext-scoped marker interfaces.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public interface IConveniosClonerService : Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ITransientDependency, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ILifetimeDependency, Ralrolio.Core.Infraestructure.CrossCutting.Scope.IDbContextScoped
    {
        /// <summary>
        /// The new() constraints let an implementation create a fresh entity and DTO itself from
        /// just the id and the two codes.
        /// </summary>
        [ReadOnlyScoped]
        TDto Clone<TEntity, TDto>(int entityId, string codigoCentro, string codigoEmpresa) where TEntity : Convenio, new() where TDto : ConvenioDto, new();
        [ReadOnlyScoped]
        T CloneEntity<T>(int entityId, string codigoCentro, string codigoEmpresa) where T : Convenio, new();
        /// <summary>
        /// Here the caller supplies both source and target, the codes default to null, and T has no
        /// new() constraint.
        /// </summary>
        [ReadOnlyScoped]
        T Clone<T>(Convenio baseEntity, Convenio clonedEntity, string codigoCentro = null, string codigoEmpresa = null) where T : Convenio;

        [ReadOnlyScoped]
        void CloneDocumento(Convenio original, Convenio cloned);

        [ReadOnlyScoped]
        void CloneConceptosSalariales(Convenio convenioBase, Convenio cloned);

        [ReadOnlyScoped]
        void ClonePagasExtras(Convenio convenioBase, Convenio cloned);

        [ReadOnlyScoped]
        void CloneGarantiasIT(Convenio convenioBase, Convenio cloned);

        /// <summary>
        /// Generic over the Convenio type, unlike the four void siblings above, which take plain
        /// Convenio.
        /// </summary>
        [ReadOnlyScoped]
        void CloneCategorias<T>(T convenioBase, T cloned) where T : Convenio;


        #region CATEGORIAS

        [ReadOnlyScoped]
        Categoria CloneCategoria<T>(T cloned, Categoria categoriaOrigen) where T : Convenio;
        #endregion
    }
}
