/*
 * Provides the application service for EmpresaLaboral records on top of the generic
 * ConcreteEmpresaService base. The constructor passes the repository factory, type adapter,
 * authorization manager and duplicate checker to the base and keeps the remaining collaborators in
 * private properties. RelatedProperties lists the navigation paths to include with each entity,
 * from the linked Empresa down to the main centro's calendars, holidays, social security CNAE
 * codes and departments. EntityConstructor supplies CreateEmpresa as the factory delegate, and
 * GetAll is answered by BuildEmpresaList.
 */
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    using Dto.Empresas;
    using CNAE= Domain.Entities.Empresas;
    using Domain.Entities.Empresas.Convenios;
    using Trabajadores;
    using Dto.Empresas.Convenios;
    using Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Helpers;
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        /// <summary>
        /// String-keyed repository factory, held here because the base constructor receives only
        /// the default IRepositoryFactory.
        /// </summary>
        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString { get; set; }
        /// <summary>
        /// The last five arguments never reach the base class; each is stored in a private property
        /// so the members of this partial class can use them.
        /// </summary>
        public EmpresaLaboralService(IRepositoryFactory repositoryFactory, IRepositoryFactoryWithTypeId<string> repositoryFactoryString,  ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker
            ,IEmpresaService empresaService, IConveniosCloner conveniosCloner, IConvenioService convenioService, IConceptosSalarialesService conceptoSalarialService)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            RepositoryFactoryString = repositoryFactoryString;
            EmpresaService = empresaService;
            ConveniosCloner = conveniosCloner;
            ConvenioService = convenioService;
            ConceptoSalarialService = conceptoSalarialService;
        }

        /// <summary>
        /// The expression-bodied getter builds a new list on every read, so changes a caller makes
        /// to one returned list do not carry over to the next read. The Select entry reaches the
        /// Festivos of every item in MainCentro.DatosCalendarios, one level below the calendars
        /// themselves.
        /// </summary>
        protected override IList<Expression<Func<EmpresaLaboral, object>>> RelatedProperties => new List<Expression<Func<EmpresaLaboral, object>>>
        {
            x => x.Empresa,
            x => x.Centros,
            x => x.MainCentro,
            x => x.MainCentro.Convenios,
            x => x.MainCentro.CuentasBanco,
            x => x.MainCentro.DatosCalendarios,
            x => x.MainCentro.DatosCalendarios.Select(d => d.Festivos),
            x => x.MainCentro.CondicionesCalculo,
            x => x.Empresa.DomicilioFiscal,
            x => x.MainCentro.ConfiguracionSeguridadSocial,
            x => x.MainCentro.ConfiguracionSeguridadSocial.CodigosCnae,
            x => x.MainCentro.Departamentos
        };
        /// <summary>
        /// Returns the CreateEmpresa method group as a Func delegate rather than calling it, so
        /// CreateEmpresa runs only when the delegate is invoked.
        /// </summary>
        protected override Func<EmpresaLaboral> EntityConstructor
        {
            get { return CreateEmpresa; }
        }
        private IEmpresaService EmpresaService
        {
            get; set;
        }
        /// <summary>
        /// Looked up from the Unity container on every access rather than injected, so each read
        /// may return a different instance depending on the container's registration.
        /// </summary>
        private Ralrolio.Evolution.Application.Services.Interfaces.IRalrolioUserService RalrolioUserService
        {
            get { return ContainerBootstrapper.Resolve<Ralrolio.Evolution.Application.Services.Interfaces.IRalrolioUserService>(); }
        }        
        private IConvenioService ConvenioService { get; set; }
        private IAsesorDeskService AsesorDeskService
        {
            // Resolved on every access like RalrolioUserService; the service is not taken in the
            // constructor, so it is only looked up when first used.
            get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk.IAsesorDeskService>(); }
        }
        private IConceptosSalarialesService ConceptoSalarialService { get; set; }
        private IConveniosCloner ConveniosCloner { get; set; }
        /// <summary>
        /// Overrides the base listing and returns whatever BuildEmpresaList produces for the
        /// argument 0.
        /// </summary>
        public override IList<EmpresaLaboralListDto> GetAll()
        {
            return BuildEmpresaList(0);        
        }                    
    }
}
