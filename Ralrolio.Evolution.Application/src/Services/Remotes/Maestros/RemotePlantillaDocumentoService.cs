/*
 * Serves IPlantillaDocumentoService for the core File entity and FileDto on RemoteBaseService. It
 * declares no members, so the base class provides the whole contract.
 */
namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
    #region Usings
    using Ralrolio.Core.Application.Interfaces;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.WCF.Client;
    #endregion Usings

    public class RemotePlantillaDocumentoService : RemoteBaseService<File, FileDto, IPlantillaDocumentoService>, IPlantillaDocumentoService, ITransientDependency
    {
        /// <summary>
        /// The configuration provider goes straight to the base constructor.
        /// </summary>
        public RemotePlantillaDocumentoService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }
    }
}
