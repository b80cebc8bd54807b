using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Empresas {
    public class RemoteConveniosClonerService : InvokationService, IConveniosClonerService, ITransientDependency, ILifetimeDependency, IDbContextScoped {
        /// <summary>
        /// The configuration provider goes to the base unchanged and is not kept here.
        /// </summary>
        public RemoteConveniosClonerService(IConfigurationProvider configurationProvider)
            : base(configurationProvider) { }

        /// <summary>
        /// These constraints must match the ones IConveniosClonerService declares for this method,
        /// or C# will not accept this as its implementation.
        /// </summary>
        public TDto Clone<TEntity, TDto>(int entityId, string codigoCentro, string codigoEmpresa)
            where TEntity : Convenio, new()
            where TDto : Dto.Empresas.Convenios.ConvenioDto, new() {
            // The remote result is returned as is, with no mapping here.
            return base.Invoke<IConveniosClonerService, TDto>(p => p.Clone<TEntity, TDto>(entityId, codigoCentro, codigoEmpresa));
        }

        /// <summary>
        /// Clona el convenio
        /// </summary>
        /// <param name="baseEntity">Convenio Base</param>
        /// <param name="clonedEntity">Convenio clonado</param>
        /// <param name="codigoCentro">Codigo Centro</param>
        /// <param name="codigoEmpresa">Codigo Empresa</param>
        /// <returns>Convenio clonado</returns>
        public T Clone<T>(Convenio baseEntity, Convenio clonedEntity, string codigoCentro = null, string codigoEmpresa = null)
            where T : Convenio {
            return base.Invoke<IConveniosClonerService, T>(p => p.Clone<T>(baseEntity, clonedEntity, codigoCentro, codigoEmpresa));
        }

        /// <summary>
        /// Clona una categoria
        /// </summary>
        /// <param name="cloned">Convenio Clonado</param>
        /// <param name="categoriaOrigen">Categoria de Origen</param>
        /// <returns>Categoria</returns>
        public Categoria CloneCategoria<T>(T cloned, Categoria categoriaOrigen) where T : Convenio {
            return base.Invoke<IConveniosClonerService, Categoria>(p => p.CloneCategoria<T>(cloned, categoriaOrigen));
        }

        /// <summary>
        /// Clona las categorias
        /// </summary>
        /// <param name="convenioBase">Convenio Base</param>
        /// <param name="cloned">Convenio clonado</param>
        public void CloneCategorias<T>(T convenioBase, T cloned) where T : Convenio {
            // Void operations use the Invoke overload without a result type. The caller gets
            // nothing back but whatever the call itself throws.
            base.Invoke<IConveniosClonerService>(p => p.CloneCategorias<T>(convenioBase, cloned));
        }

        /// <summary>
        /// Clona los conceptos salariales
        /// </summary>
        /// <param name="convenioBase">Convenio base</param>
        /// <param name="cloned">Convenio clonado</param>
        public void CloneConceptosSalariales(Convenio convenioBase, Convenio cloned) {
            base.Invoke<IConveniosClonerService>(p => p.CloneConceptosSalariales(convenioBase, cloned));
        }

        /// <summary>
        /// Clona el documento
        /// </summary>
        /// <param name="original">Convenio base</param>
        /// <param name="cloned">Convenio clonado</param>
        public void CloneDocumento(Convenio original, Convenio cloned) {
            base.Invoke<IConveniosClonerService>(p => p.CloneDocumento(original, cloned));
        }

        /// <summary>
        /// Clona el convenio base en el nuevo convevio
        /// </summary>
        /// <param name="entityId">Id de la entidad</param>
        /// <param name="codigoCentro">Codigo de Centro</param>
        /// <param name="codigoEmpresa">Codigo de Empresa</param>
        /// <returns>Convenio clonado</returns>
        public T CloneEntity<T>(int entityId, string codigoCentro, string codigoEmpresa)
            where T : Convenio, new() {
            // Same forwarding as Clone<TEntity, TDto>, but it returns the entity type rather than
            // a DTO.
            return base.Invoke<IConveniosClonerService, T>(p => p.CloneEntity<T>(entityId, codigoCentro, codigoEmpresa));
        }

        /// <summary>
        /// Clona las Garantias IT
        /// </summary>
        /// <param name="convenioBase">Convenio Base</param>
        /// <param name="cloned">Convenio Clonado</param>
        public void CloneGarantiasIT(Convenio convenioBase, Convenio cloned) {
            base.Invoke<IConveniosClonerService>(P => P.CloneGarantiasIT(convenioBase, cloned));
        }

        /// <summary>
        /// Clona las pagas extras
        /// </summary>
        /// <param name="convenioBase">Convenio Base</param>
        /// <param name="cloned">Convenio Clonado</param>
        public void ClonePagasExtras(Convenio convenioBase, Convenio cloned) {
            base.Invoke<IConveniosClonerService>(P => P.ClonePagasExtras(convenioBase, cloned));
        }
    }
}
