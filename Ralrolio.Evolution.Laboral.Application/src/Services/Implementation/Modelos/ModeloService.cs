/*
 * Holds a repository factory and a type adapter for model operations, and declares no methods of
 * its own. Unity fills both through [Dependency] property injection after construction, so they
 * stay null until the container resolves the instance.
 */
using AutoMapper;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Modelos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Unity;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Modelos
{
    public class ModeloService : IModeloService
    {
        #region Variables locales y Propiedades
        private IRepositoryFactory _repositoryFactory;

        /// <summary>
        /// Setter injection means a ModeloService created with new, outside the container, has no
        /// repository factory.
        /// </summary>
        [Dependency]
        public IRepositoryFactory RepositoryFactory
        {
            get { return _repositoryFactory; }
            set { _repositoryFactory = value; }
        }

        private ITypeAdapter _typeAdapter;

        [Dependency]
        public ITypeAdapter TypeAdapter
        {
            get { return _typeAdapter; }
            set { _typeAdapter = value; }
        }


        #endregion
    }
}
