/*
 * Holds the collaborators for the certificate service's members: a preference service passed to
 * the constructor, plus a repository factory and type adapter that Unity fills in through the
 * public [Dependency] properties once the object is built. The private property wraps the
 * preference service, and the public properties wrap the other two fields.
 */
#region Using Directives

using System.Linq.Expressions;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Unity;
using FileHelpers;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Campos
        /// <summary>
        /// Stays null until Unity assigns RepositoryFactory, so it must not be used from the
        /// constructor.
        /// </summary>
        private IRepositoryFactory repositoryFactory;
        private ITypeAdapter typeAdapter;
        /// <summary>
        /// Assigned once, through the private property in the constructor, and not exposed outside
        /// the class.
        /// </summary>
        private IPreferenciaService _preferenciaService;
        #endregion

        #region Constructor
        /// <summary>
        /// Unity supplies this argument when it builds the object; the [Dependency] properties are
        /// set only after this constructor returns.
        /// </summary>
        public CertificadoEmpresaService(IPreferenciaService preferenciaService)
        {
            this.PreferenciaService = preferenciaService;
        }
        #endregion

        #region Propiedades
        /// <summary>
        /// repositoryFactory
        /// </summary>
        [Dependency]
        public IRepositoryFactory RepositoryFactory
        {
            get { return repositoryFactory; }
            // A public setter is needed for Unity property injection, and it also lets callers
            // replace the factory after construction.
            set { repositoryFactory = value; }
        }

        /// <summary>
        /// TypeAdapter
        /// </summary>
        [Dependency]
        public ITypeAdapter TypeAdapter
        {
            get { return typeAdapter; }
            set { typeAdapter = value; }
        }

        /// <summary>
        /// PreferenciaService
        /// </summary>
        private IPreferenciaService PreferenciaService
        {
            // Private, so code outside this class cannot read or replace the preference service.
            get { return _preferenciaService; }
            set { _preferenciaService = value; }
        }
        #endregion

    }
}
