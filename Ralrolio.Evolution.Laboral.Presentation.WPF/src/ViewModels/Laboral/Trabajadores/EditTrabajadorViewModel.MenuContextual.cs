/*
 * Handles the context-menu actions and event-aggregator messages of the worker edit screen,
 * working on the selected worker (SelectedItem) and its selected ficha (SelectedFicha).
 * Caliburn.Micro messages arrive in the Handle overloads. These pick a branch by the DTO's runtime
 * type or by the menu option's Action string, then call a method that opens a modal dialog through
 * WindowManager or activates a docked screen through Conductor. Those screens are resolved from
 * the Unity container, with ParameterOverride values that pass in the current worker, services or
 * selection. A set of boolean properties reads AuthorizationManager so the view can enable menu
 * entries per permission.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Security.Principal;
using Ralrolio.Core.Application.Authorization;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel, IHandle<DuplicateDtoMessage>,
                                            IHandle<ContextualMenuSelectedItemMessage>,
                                            IHandle<CrearSalariosTramitacionMessage>,
                                            IHandle<SelectedEmpresaChanged>,
                                            IHandle<DeudaFinalizadaMessage>,
                                            IHandle<Liquidacion>,
                                            IHandle<UpdateDtoMessage>
    {
        #region metodos

        /// <summary>
        /// Opens the dialog for choosing which convenio salary concepts are included for
        /// SelectedLineaAntiguedad, and returns at once if the ficha has no collective agreement.
        /// The choices are the convenio concepts whose code the worker already has on a line where
        /// BrutoNetoTrabajador has no value, and code 3 is then removed. Example: convenio codes
        /// {1, 3, 5} and worker codes {3, 5} give {3, 5}, then {5} after the filter.
        /// </summary>
        public void EditConceptosIncluidos()
        {


            if (SelectedFicha.DatosIdentificacion.ConvenioColectivo == null)
            {
                return;
            }
            // Only the agreement Id is set on the new ConvenioEmpresaDto; the service receives
            // nothing else from the agreement.
            var conceptos = TrabajadorService.GetConceptosSalarialesDeConvenio(new ConvenioEmpresaDto { Id = SelectedFicha.DatosIdentificacion.ConvenioColectivo.Id });
            var codigosDelTrabajador = SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => !x.BrutoNetoTrabajador.HasValue).Select(cst => cst.ConceptoSalarialMaestro.Codigo).ToList();
            var selectableConceptos = new ObservableCollection<ConceptoSalarialConvenioDto>(conceptos.Where(cs => codigosDelTrabajador.Contains(cs.Codigo)).ToList());

            // Unity matches each ParameterOverride by constructor parameter name, so these strings
            // must equal the parameter names of the resolved view model's constructor.
            var resolver = new ResolverOverride[]
                               {
                                   new ParameterOverride("selectableConceptos", new ObservableCollection<ConceptoSalarialConvenioDto>(selectableConceptos.Where(c => c.Codigo != 3).ToList())),
                                   new ParameterOverride("selectedLineaAntiguedad",SelectedLineaAntiguedad),
                               };


            var viewModel = ContainerBootstrapper.Resolve<IEditConceptosSalarialesIncluidosLineasCategoriaViewModel>(resolver);
            // ShowDialog is modal, so this method returns only after the dialog closes.
            WindowManager.ShowDialog(viewModel);
        }

        /// <summary>
        /// The base handler runs first and may mark the message handled; after that, only messages
        /// for this screen's ScreenKey go on. Checks are made in order and the first matching DTO
        /// type wins.
        /// </summary>
        public override void Handle(DeleteDtoMessage message)
        {
            base.Handle(message);
            if (message.Handled || message.ScreenKey != ScreenKey)
            {
                return;
            }

            if (message.Dto is FichaListDto)
            {
                DeleteFicha((FichaListDto)message.Dto);
                message.Handled = true;
                return;
            }

            if (message.Dto is ProrrogaContratoDto)
            {
                DeleteProrroga((ProrrogaContratoDto)message.Dto);
                message.Handled = true;
                return;
            }

            // A VariacionSalariosTramitacionDto is deleted only when a ficha row is selected;
            // otherwise nothing is done and the message stays unhandled.
            if (message.Dto is VariacionSalariosTramitacionDto)
            {
                if (SelectedFichaList != null) // Implica que esta en el control de Fichas.
                {
                    DeleteFichaSalariosTramitacion(SelectedFichaList);
                    message.Handled = true;
                    return;
                }
            }

            else if (message.Dto is ConceptoSalarialTrabajadorDto)
            {
                // Reached only for a ConceptoSalarialTrabajadorDto. DeleteConceptoSalarial is
                // called without the message's DTO, and Handled is not set here.
                DeleteConceptoSalarial();
            }
        }


        #endregion

        #region Eventos
        /// <summary>
        /// Already handled messages are ignored. Unlike the delete handler, no ScreenKey check is
        /// made, and Handled is not set here.
        /// </summary>
        public void Handle(DuplicateDtoMessage message)
        {

            if (message.Handled)
                return;

            // For a ficha row the DTO itself is not passed; DuplicateFicha takes no argument.
            if (message.Dto is FichaListDto)
            {
                DuplicateFicha();
                return;
            }

            if (message.Dto is ProrrogaContratoDto)
            {
                DuplicateProrroga((ProrrogaContratoDto)message.Dto);

            }

        }

        /// <summary>
        /// Cargar el trabajador cuando cambia de empresa.
        /// </summary>
        /// <param name="message"></param>
        public void Handle(SelectedEmpresaChanged message)
        {
            // The current active item is kept so it can be restored after the base handler has run
            // with this screen active.
            var activeItem = Conductor.ActiveItem;
            Conductor.ActivateItem(this);
            base.Handle(message);
            // Conductor is null-checked only here, after ActivateItem has already been called on
            // it above.
            if (Conductor != null) Conductor.ActivateItem(activeItem);
            // After one company change this view model stops receiving messages from the internal
            // aggregator until something subscribes it again.
            EventAggregatorInterno.Unsubscribe(this);
        }


        /// <summary>
        /// Pending ficha edits are saved first, before the service builds a new salarios de
        /// tramitación ficha from SelectedItem and the message. The result then goes through the
        /// duplicate-and-create path, and the variation is updated.
        /// </summary>
        public void Handle(CrearSalariosTramitacionMessage message)
        {
            if (SelectedFicha != null && SelectedFicha.HayCambios())
            {
                SaveFicha();
            }
            var ficha = TrabajadorService.NewSalariosDeTramitacion(SelectedItem, message);
            OnDuplicateAndCreateFicha(ficha);
            ModificarVariacion();

        }
        /// <summary>
        /// Every permission property calls AuthorizationManager on each read, so the result follows
        /// the current user's rights. The string keys must match the permission names exactly.
        /// </summary>
        public bool IsEnabledCalcularNomina
        {
            get { return AuthorizationManager.HasPermission("AccesoCalculoNominasPagas"); }

        }

        public bool IsEnabledCalcularIRPF
        {
            get { return AuthorizationManager.HasPermission("AccesoCalculoIRPF"); }
        }

        public bool IsEnabledModelo145
        {
            get { return AuthorizationManager.HasPermission("AccesoComunicacionDatosPagadorModelo145"); }
        }
        public bool IsEnabledHistoricoSalarios
        {
            get { return AuthorizationManager.HasPermission("AccesoHistoricoSalarios"); }
        }
        public bool IsEnabledDetalleHistoricoDeRetribuciones
        {
            get { return AuthorizationManager.HasPermission("AccesoDetalleHistoricoRetribuciones"); }
        }
        public bool IsEnabledHistoricoCalculoIrpf
        {
            get { return AuthorizationManager.HasPermission("AccesoHistoricoCalculoIRPF"); }
        }
        public bool IsEnabledRegistroJornadas
        {
            get { return AuthorizationManager.HasPermission("AccesoRegistroJornadas"); }
        }
        public bool IsEnabledDetalleCentro
        {
            get { return AuthorizationManager.HasPermission("AccesoEmpresas"); }
        }
        public bool IsEnableAnotaciones
        {
            get { return AuthorizationManager.HasPermission("AccesoAnotacion"); }
        }
        public bool IsEnabbledFormacionComplementaria
        {
            get { return AuthorizationManager.HasPermission("AccesoFormacionComplementaria"); }
        }
        public bool IsEnabbledcuadroConceptos
        {
            get { return AuthorizationManager.HasPermission("AccesoCuadroConceptosSalariales"); }
        }

        public bool IsEnabbledHistoricoCotizacion
        {
            get { return AuthorizationManager.HasPermission("AccesoHistoricoCotizacion"); }
        }
        /// <summary>
        /// A branch is picked by the option's Action string, using case-sensitive equality. A
        /// selected item that is not a ContextMenuOption, or an action not listed here, does
        /// nothing.
        /// </summary>
        public void Handle(ContextualMenuSelectedItemMessage message)
        {
            var menuItem = message.SelectedItem as ContextMenuOption;
            if (menuItem != null && menuItem.Action == "CalcularNomina")
            {
                // false and true choose between the normal payroll run and the pagas run of the
                // same method.
                CalcularNomina(false);
                return;
            }
            if (menuItem != null && menuItem.Action == "CalcularPagasNomina")
            {
                CalcularNomina(true);
                return;
            }
            if (menuItem != null && menuItem.Action == "SimularNomina")
            {
                SimularNomina();
                return;
            }
            if (menuItem != null && menuItem.Action == "CalcularIRPF")
            {
                CalcularIRPF();
                return;
            }

            if (menuItem != null && menuItem.Action == "PrestamosEmbargosAnticipos")
            {
                PrestamosEmbargosAnticipos();
                return;
            }
            if (menuItem != null && menuItem.Action == "ListadoResumenMensualRegistroJornadas")
            {
                ListadoResumenMensualRegistroJornadas();
                return;
            }
            if (menuItem != null && menuItem.Action == "HistoricoSalarios")
            {
                HistoricoSalarios();
                return;
            }
            if (menuItem != null && menuItem.Action == "DetalleHistoricoDeRetribuciones")
            {
                DetalleHistoricoDeRetribuciones();
                return;
            }
            if (menuItem != null && menuItem.Action == "HistoricoCalculoIrpf")
            {
                HistoricoCalculoIrpf();
                return;
            }
            if (menuItem != null && menuItem.Action == "ContratosTrabajoContrata")
            {
                ContratosTrabajoContrata();
                return;
            }
            if (menuItem != null && menuItem.Action == "GetModelo145")
            {
                GetModelo145();
                return;
            }
            if (menuItem != null && menuItem.Action == "AbrirAnotaciones")
            {
                AbrirAnotaciones();
                return;
            }
            if (menuItem != null && menuItem.Action == "DetalleCentro")
            {

                DetalleCentro();
                return;
            }
            if (menuItem != null && menuItem.Action == "FormacionComplementaria")
            {

                FormacionComplementaria();
                return;
            }
            if (menuItem != null && menuItem.Action == "AbrirCuadroConceptos")
            {

                AbrirCuadroConceptos();
                return;
            }
            if (menuItem != null && menuItem.Action == "AbrirHistoricoCotizacion")
            {

                AbrirHistoricoCotizacion();
                return;
            }
            // Both GenerarContrato and ContratosTrabajoContrata lead to the same method.
            if (menuItem != null && menuItem.Action == "GenerarContrato")
            {

                GenerarContrato();

            }
        }

        private void GenerarContrato()
        {
            ContratosTrabajoContrata();
        }

        /// <summary>
        /// If the worker is new or has changes, or the ficha has changes, the user is asked whether
        /// to save. Declining still opens the screen, so it then works with the unsaved worker
        /// object.
        /// </summary>
        private void FormacionComplementaria()
        {
            if (SelectedItem.HasChanges || SelectedFicha.HayCambios() || SelectedItem.IsNew)
            {
                if (DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Labels.DeseaGuardarFicha))
                {
                    SaveFicha();
                }
            }

            var serviceFormacionTrabajador = ContainerBootstrapper.Resolve<IFormacionComplementariaTrabajadorService>();
            var serviceFormacion = ContainerBootstrapper.Resolve<IFormacionComplementariaService>();

            var layoutService = ContainerBootstrapper.Resolve<ILayoutService>();
            // The screen is resolved as a named DXDockingScreen registration, keyed by the view
            // model's type name. The as-cast gives null if that registration produces another
            // type.
            var viewModel = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(
                                                                                     typeof(EditableListFormacionComplementariaTrabajadorViewModel).Name,
                                                                                     new ParameterOverride("service", serviceFormacionTrabajador),
                                                                                     new ParameterOverride("formacionService", serviceFormacion),
                                                                                     new ParameterOverride("eventAggregator", EventAggregator),
                                                                                     new ParameterOverride("layoutService", layoutService),
                                                                                     new ParameterOverride("trabajador", SelectedItem)) as
                                                                                                                                          EditableListFormacionComplementariaTrabajadorViewModel;

            // The title ends with whatever SelectedItem's ToString returns.
            viewModel.DisplayName = "Formacion complementaria - " + SelectedItem;


            // Modal; this method returns only after the dialog closes.
            WindowManager.ShowDialog(viewModel);
        }


        private void AbrirAnotaciones()
        {
            // Only one annotations screen is kept per conductor. If it exists it is re-filtered,
            // otherwise a new one is opened.
            var dataSourceScreen = Conductor.GetScreenByKey("EditableListAnotacionViewModel");

            // The company is loaded and stored on the worker when missing, so the lookups below
            // can read its Id.
            if (SelectedItem.Empresa == null)
            {
                SelectedItem.Empresa = EmpresaLaboralService.GetById(SelectedItem.EmpresaId);
            }

            var empresa = EmpresaLaboralService.GetById(selectedItem.Empresa.Id);
            // Requires SelectedFicha with a CentroTrabajo; the centre is looked up within the
            // worker's company.
            var centro = EmpresaLaboralService.GetCentro(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id, SelectedItem.Empresa.Id);
            //Añadimos los datos de la empresa y centro
            empresa.SelectedCentro = centro;

            // Si es la primera vez que se crea el viewmodel
            if (dataSourceScreen == null)
            {

                // Hacer las operaciones de cargar el centro, empresa y buscar
                OpenAnotaciones(empresa, centro, SelectedFicha, SelectedItem);
            }
                // Si ya hemos creado el viewmodel para poner la nueva empresa y poner los trabajadores adecuados
            else
            {
                ChangeAnotaciones(dataSourceScreen, empresa, centro, SelectedFicha, SelectedItem);
            }
        }

        /// <summary>
        /// Points an already open annotations screen at this worker and company, then brings it to
        /// the front. Anything other than EditableListAnotacionViewModel gets an
        /// InvalidOperationException with a translated message.
        /// </summary>
        private void ChangeAnotaciones(IScreen dxScreen, EmpresaLaboralDto empresa, CentroDto centro, FichaDto fichaDto, TrabajadorDto trabajadorDto)
        {
            //Añadimos al filtro del viewmodel de anotaciones el trabajador y la empresa
            var viewModel = dxScreen as EditableListAnotacionViewModel;

            if (viewModel == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }
            // Each filter is set to the item of the screen's own list with the same Id.
            // FirstOrDefault leaves the filter null when the company or worker is not in that
            // list.
            viewModel.EmpresaLaboralFilter =
                viewModel.EmpresasFilter.Where(x => x.Id == empresa.Id).FirstOrDefault();

            viewModel.TrabajadorFilter =
                viewModel.TrabajadoresFilter.Where(x => x.Id == trabajadorDto.Id).FirstOrDefault();
            Conductor.ActivateItem(viewModel);
        }

        /// <summary>
        /// Resolves a new annotations screen by its registered name and preselects the company and
        /// worker in its filters, using the same Id lookup as ChangeAnotaciones.
        /// </summary>
        private void OpenAnotaciones(EmpresaLaboralDto empresa, CentroDto centro, FichaDto fichaDto, TrabajadorDto trabajadorDto)
        {
            var viewModel = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(EditableListAnotacionViewModel).Name) as EditableListAnotacionViewModel;

            if (viewModel != null)
            {
                viewModel.DisplayName = "Anotaciones";
                //Añadimos el la data la empresa y el trabajador
                viewModel.EmpresaLaboralFilter =
                    viewModel.EmpresasFilter.Where(x => x.Id == empresa.Id).FirstOrDefault();

                viewModel.TrabajadorFilter =
                    viewModel.TrabajadoresFilter.Where(x => x.Id == trabajadorDto.Id).FirstOrDefault();
            }

            // The close action is attached before activation, and this view model subscribes to
            // the shared EventAggregator once the screen is active.
            viewModel.SetCloseAction(CloseAction);
            Conductor.ActivateItem(viewModel);
            EventAggregator.Subscribe(this);

        }

        public void AbrirCuadroConceptos()
        {
            // Takes the company, work centre, worker and ficha Ids from the current selection, so
            // both SelectedItem and SelectedFicha with a CentroTrabajo are needed.
            OpenCuadroConceptos(SelectedItem.EmpresaId, SelectedFicha.DatosIdentificacion.CentroTrabajo.Id, SelectedItem.Id, SelectedFicha.Id);
        }


        #endregion
    }
}
