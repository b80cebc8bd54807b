using System;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using DevExpress.XtraReports.UI;
using AutoMapper;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.ERE;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Exceptions;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.ERE;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        /// <summary>
        /// Collaborators passed in here are stored once and reused for the life of the service; the
        /// repository factory, type adapter, authorization manager and duplicate checker go to the
        /// base service.
        /// </summary>
        public TrabajadorService(IVariacionesBinder variacionesBinder, IDeudasBinder deudasBinder, IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IEmpresaLaboralService empresaLaboralService, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IRepositoryFactoryWithTypeId<string> repositoryFactoryString, ICalculoNominasService calculoNominasService, IContratoService contratoService, IMovimientoAfiliacionService movimientoAfiliacionService, IDatosAtrasoService datosAtrasoService, IEREService ereService) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            // Repository factory for entities whose key is a string, kept apart from the factory
            // the base class receives.
            RepositoryFactoryString = repositoryFactoryString;
            EmpresaLaboralService = empresaLaboralService;
            VariacionesBinder = variacionesBinder;
            DeudasBinder = deudasBinder;
            CalculoNominasService = calculoNominasService;
            ContratoService = contratoService;
            DatosAtrasoService = datosAtrasoService;
            MovimientoAfiliacionService = movimientoAfiliacionService;
            EreService = ereService;
            // EventAggregator is resolved from the container on first access, so the constructor
            // subscribes this instance to the shared bus; if the container yields null, the
            // service is built without a subscription and receives no events.
            if (EventAggregator != null) EventAggregator.Subscribe(this);
        }
        /// <summary>
        /// Static, so one aggregator is shared by every TrabajadorService instance and resolved at
        /// most once per process once a non-null value is obtained.
        /// </summary>
        private static IEventAggregator eventAggregator;

        /// <summary>
        /// Public with a setter, so code outside the service can replace the contract service after
        /// construction.
        /// </summary>
        public IContratoService ContratoService { get; set; }
        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString { get; set; }
        private IVariacionesBinder VariacionesBinder { get; set; }
        private IDeudasBinder DeudasBinder { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        /// <summary>
        /// Resolved from the container on every access instead of being injected, so each use gets
        /// whatever the container's registration returns at that moment, and nothing is held
        /// between calls.
        /// </summary>
        private IEmpresaService EmpresaService { get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IEmpresaService>(); } }
        /// <summary>
        /// Resolved per access like EmpresaService; repeated use inside one method may call the
        /// container several times.
        /// </summary>
        private ICalculoIRPFService CalculoIRPFService { get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<ICalculoIRPFService>(); } }
        private ICalculoNominasService CalculoNominasService { get; set; }
        private IEREService EreService { get; set; }
        private IDatosAtrasoService DatosAtrasoService { get; set; }

        /// <summary>
        /// Resolved per access rather than injected through the constructor.
        /// </summary>
        private IBonusService BonusService
        {
            get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IBonusService>(); }
        }

        /// <summary>
        /// Resolved per access rather than injected through the constructor.
        /// </summary>
        private IFormulaService FormulaService
        {
            get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IFormulaService>(); }
        }

        private IMovimientoAfiliacionService MovimientoAfiliacionService { get; set; }
        /// <summary>
        /// Resolved per access rather than injected through the constructor.
        /// </summary>
        private IAsesorDeskService AsesorDeskService { get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IAsesorDeskService>(); } }

        /// <summary>
        /// Resolved per access rather than injected through the constructor.
        /// </summary>
        private IBloqueoDeProcesosService BloqueoDeProcesosService { get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IBloqueoDeProcesosService>(); } }

        /// <summary>
        /// Lazy, unsynchronised initialisation: two threads reaching the null check together may
        /// both resolve, and the later assignment wins. A null result is not cached, so the next
        /// access tries the container again.
        /// </summary>
        public static IEventAggregator EventAggregator
        {
            get
            {
                // Only a null field triggers resolution; once set, the cached instance is returned
                // without going back to the container.
                if (eventAggregator == null)
                {
                    eventAggregator = Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IEventAggregator>();
                }

                return eventAggregator;
            }
        }
    }
}
