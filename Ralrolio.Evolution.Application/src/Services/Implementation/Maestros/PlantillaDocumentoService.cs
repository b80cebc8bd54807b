/*
 * Ties File entities and FileDto objects into the shared BaseService machinery under the
 * IPlantillaDocumentoService contract; the constructor only forwards its four collaborators to the
 * base.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class PlantillaDocumentoService : BaseService<File, FileDto>, IPlantillaDocumentoService
    {
        #region Constructors

        /// <summary>
        /// The four collaborators are passed unchanged to BaseService; this class keeps no state of
        /// its own.
        /// </summary>
        public PlantillaDocumentoService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {

        }

        #endregion

        public override FileDto Clone(int entityId)
        {
            throw new NotImplementedException();
        }

        public override File EntityFromDto(FileDto dto)
        {
            throw new NotImplementedException();
        }

        public override FileDto NewDto()
        {
            throw new NotImplementedException();
        }
    }
}
