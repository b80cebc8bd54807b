/*
 * Opens the modal dialogs and docked screens that the worker editor's navigation bar needs. These
 * cover choosing an ERE date range or a collective agreement, confirming that existing payrolls
 * will be replaced, and adjusting a settlement (finiquito). They also cover calculating processing
 * wages (salarios de tramitación) and opening the IRPF calculation history or the contract
 * screens. Modal dialogs are resolved from the Unity container or built directly, then shown with
 * WindowManager.ShowDialog, and a null or false result means cancel. Docked screens are looked up
 * by key in the Conductor and created only when absent; a background task then copies the current
 * worker and ficha selections into them.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Modales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Contratos;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas.Modales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Nominas;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel
    {
        #region Shared

        /// <summary>
        /// Returns the dialog view model only when the user accepts, so callers read the chosen
        /// values from it; any other outcome returns null.
        /// </summary>
        private ISelectDateRangeTipoEREViewModel SelectDateRangeTipoERE(string displayName)
        {
            var viewModel = ContainerBootstrapper.Container.Resolve<ISelectDateRangeTipoEREViewModel>();
            // A null or empty displayName keeps the title the resolved view model already has.
            if (!string.IsNullOrEmpty(displayName))
            {
                viewModel.DisplayName = displayName;
            }

            // The period is preset to day 1 of the current month. UTC is used, so close to a month
            // boundary that month can differ from local time.
            var today = DateTime.UtcNow;
            viewModel.Periodo = new DateTime(today.Year, today.Month, 1);

            var result = WindowManager.ShowDialog(viewModel);
            // ShowDialog returns bool?, and both null and false count as cancel.
            if (result == null || result != true)
            {
                return null;
            }

            return viewModel;
        }

        /// <summary>
        /// Builds the agreement picker with the ficha's current Social Security agreement
        /// preselected. It returns null unless the user accepted with an agreement still selected.
        /// SelectedFicha and its DatosIdentificacion must be non-null.
        /// </summary>
        private ListConveniosNewConvenioModalViewModel SelectConvenioColectivo(string displayName)
        {
            IConvenioService convenioService = ContainerBootstrapper.Container.Resolve<IConvenioService>();
            var viewModel = new ListConveniosNewConvenioModalViewModel(EventAggregator, convenioService);
            if (!string.IsNullOrEmpty(displayName))
            {
                viewModel.DisplayName = displayName;
            }
            // Both levels are checked because either the agreement or its Social Security
            // agreement may be missing.
            if (SelectedFicha.DatosIdentificacion.ConvenioColectivo != null && SelectedFicha.DatosIdentificacion.ConvenioColectivo.ConvenioSeguridadSocial != null)
            {
                viewModel.ConvenioSeguridadSocial = SelectedFicha.DatosIdentificacion.ConvenioColectivo.ConvenioSeguridadSocial;
                viewModel.NombreConvenio = SelectedFicha.DatosIdentificacion.ConvenioColectivo.ConvenioSeguridadSocial.Descripcion;
            }
            WindowManager.ShowDialog(viewModel);
            // Acceptance comes from the Accepted flag, not from the dialog's return value.
            if (!viewModel.Accepted || viewModel.ConvenioSeguridadSocial == null)
            {
                return null;
            }

            return viewModel;
        }

        /// <summary>
        /// Clears the gross/net data on the selected salary concept when that option is disabled,
        /// so no stale value stays behind. It does nothing when no concept is selected.
        /// </summary>
        private void ClearBrutosLiquidos()
        {
            if (SelectedConceptoSalarialTrabajador == null)
            {
                return;
            }
            if (!BrutosNetosIsEnabled)
            {
                SelectedConceptoSalarialTrabajador.BrutoNetoTrabajador = null;
            }
        }

        /// <summary>
        /// Returns true only when the user confirms. The ref flag is always set from the dialog's
        /// MantenerPorcentajeIRPFCalculado choice, even when it returns false.
        /// </summary>
        private bool ConfirmaReemplazarNomina(List<NominaDto> nominas, ref bool mantenerPorcentajeIRPFCalculado)
        {
            var res = true;
            var viewModel = ContainerBootstrapper.Container.Resolve<ICalculoNominaConfirmationViewModel>();
            viewModel.DisplayName = Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.NominaExistente;

            // Only the first payroll is reloaded through ReciboNominaHelper, and it replaces the
            // entry in the caller's own list.
            if (nominas != null && nominas.Count > 0)
            {
                var nominaHelper = new ReciboNominaHelper();
                var nomina = nominaHelper.GetNomina(nominas.First(), NominasService);
                nominas[0] = nomina;
            }

            // Iterates over a snapshot because AddRange grows the same list. When a payroll has at
            // least one separate extra-pay receipt, all of its extra receipts are appended. For
            // example, [A] with extras E1 (separate) and E2 (not separate) becomes [A, E1, E2].
            foreach (var nomina in nominas.ToList())
            {
                if (nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0)
                {
                    if (nomina.RecibosPagaExtra.Any(x => x.ReciboSeparado == true))
                    {
                        nominas.AddRange(nomina.RecibosPagaExtra);
                    }
                }
            }
            viewModel.Nominas = nominas;

            var result = WindowManager.ShowDialog(viewModel);

            if (result == null || result != true)
            {
                res = false;
            }

            mantenerPorcentajeIRPFCalculado = viewModel.MantenerPorcentajeIRPFCalculado;

            return res;
        }

        /// <summary>
        /// Returns a settlement calculation only when two things hold: the active ficha for the
        /// period asks for a settlement on its termination date, and that date falls in the period.
        /// Otherwise it returns null and leaves continuar as the caller set it.
        /// </summary>
        private CalculoFiniquitos MostrarModificacionFiniquito(DateTime fechaInicio, DateTime fechaFin, ref bool continuar, bool mantenerPorcentajeIRPFCalculado, bool recalcularPagas = true)
        {
            CalculoFiniquitos calculoFiniquitos = null;
            // Recoger la ficha activa del trabajador en el periodo
            var ficha = RunWithLoading(() => TrabajadorService.GetFichaActivaByTrabajador(SelectedItem.Id, fechaInicio, fechaFin));

            if (ficha != null && ficha.DatosContrato != null && ficha.DatosContrato.DatosBaja != null && ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja)
            {
                // The bounds are widened to whole days so that a termination time on the last day
                // still matches. For example, fechaFin at 00:00 on the 31st still includes a
                // termination at 10:00 that day.
                if (ficha.DatosContrato.FechaBaja.HasValue && ficha.DatosContrato.FechaBaja.Value.Between(fechaInicio.StartOfDay(), fechaFin.EndOfDay()))
                {
                    // Stored settlement data is deleted and cleared on the local ficha before the
                    // new calculation is requested.
                    if (ficha.DatosContrato.DatosBaja.DatosFiniquito != null)
                    {
                        NominasService.EliminarDatosFiniquito(ficha.DatosContrato.DatosBaja.DatosFiniquito.Id);
                        ficha.DatosContrato.DatosBaja.DatosFiniquito = null;
                    }

                    // Calculated with the caller's choice about keeping the already calculated
                    // IRPF percentage.
                    calculoFiniquitos = RunWithLoading(() => NominasService.ObtenerCalculoFiniquitos(SelectedItem.Id, fechaInicio, fechaFin, mantenerPorcentajeIRPFCalculado, true));

                    if (ficha == null || calculoFiniquitos == null)
                    {
                        // The message names whichever piece was not found, along with the period
                        // and the worker.
                        throw new Exception(string.Format("No se ha encontrado {0} para el periodo {1} - {2} del trabajador {3}", ficha == null ? "ficha" : "calculador de finiquito", fechaInicio.ToShortDateString(), fechaFin.ToShortDateString(), SelectedItem));
                    }

                    var viewModel = new ModificarFiniquitoViewModel(TrabajadorService, NominasService, ficha, SelectedItem, calculoFiniquitos);
                    var result = WindowManager.ShowDialog(viewModel);
                    // continuar becomes true only when the dialog returns true; a null or false
                    // result sets it to false.
                    if (result == null || (result != null && result == false))
                    {
                        continuar = false;
                    }
                    else
                    {
                        continuar = true;
                    }
                }
            }

            return calculoFiniquitos;
        }

       
        #endregion

        #region Navbar actions
        /// <summary>
        /// Calculates processing wages from a salarios de tramitación ficha. A saved, unchanged
        /// ficha proceeds directly. Otherwise the user is asked whether to save first, and
        /// declining aborts the calculation.
        /// </summary>
        private void CalcularSalariosTramitacion()
        {
            if (!SelectedFicha.IsNew && !SelectedFicha.HayCambios() ? true : DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.DeseaGuardarAntesDeCalcularNomina))
            {
                // Saves only when there are pending changes. A new ficha without changes passes
                // the confirmation but is not saved here.
                if (SelectedFicha.HayCambios())
                {
                    SaveFicha();
                }

                // Blocks the calling thread, yielding with Sleep(0), until guardando turns false,
                // so that the ficha list read next includes the save.
                while (guardando)
                {
                    Thread.Sleep(0);
                }

                // Only fichas flagged IsSalariosTramitacion qualify. With none the method returns
                // silently, with one that ficha is used, and with several the user picks one.
                var fichasSalariosTramitacion = new ObservableCollection<FichaListDto>(SelectedItem.Fichas.Where(x => x.IsSalariosTramitacion));

                if (fichasSalariosTramitacion.Count == 0)
                {
                    return;
                }

                int fichaId;

                if (fichasSalariosTramitacion.Count == 1)
                {
                    fichaId = fichasSalariosTramitacion.First().Id;
                }
                else
                {
                    var formSelectSTViewModel = SelectFichaSalariosTramitacion(fichasSalariosTramitacion);
                    if (formSelectSTViewModel == null)
                    {
                        return;
                    }
                    fichaId = formSelectSTViewModel.SelectedFicha.Id;
                }

                // Both dates are required because they become the start and end of the calculation
                // range.
                var fichaStDto = TrabajadorService.GetFicha(fichaId);

                if (!fichaStDto.DatosContrato.FechaAlta.HasValue || !fichaStDto.DatosContrato.FechaBaja.HasValue)
                {
                    throw new Exception(ResourceProviderFactory.TranslateLabel("FichaSalariosTramitacionTenerFechaAltaYFechaBaja"));
                }

                var trabajadores = new List<TrabajadorDto>() { SelectedItem };

                // Unity matches these overrides by constructor parameter name, so each name must
                // match the resolved results view model's constructor. Only repetirCalculo is
                // true, and the selected ficha is passed along.
                var resolverOverrides = new ResolverOverride[]
                {
                    new ParameterOverride("trabajadores", trabajadores),
                    new ParameterOverride("fechaInicio", fichaStDto.DatosContrato.FechaAlta.Value),
                    new ParameterOverride("fechaFin", fichaStDto.DatosContrato.FechaBaja.Value),
                    new ParameterOverride("repetirCalculo", true),
                    new ParameterOverride("repetirCalculoPagaExtra", false),
                    new ParameterOverride("noCalcularPorcentajeIRPF", false),
                    new ParameterOverride("mantenerPorcentajeIRPFCalculado", false),
                    new ParameterOverride("fichaSalariosTramitacion", fichaStDto)
                };

                var viewModel = ContainerBootstrapper.Container.Resolve<IResultadoCalculoNominasViewModel>(resolverOverrides);
                viewModel.DisplayName = ResourceProviderFactory.TranslateDialogLabel("ResultadosCalculoNomina");

                // Shown as a non-modal window, so this method returns while the results stay open.
                WindowManager.ShowWindow(viewModel);
            }
        }

        /// <summary>
        /// Returns the picker only on acceptance, and the caller reads its SelectedFicha; any other
        /// outcome returns null.
        /// </summary>
        private ISelectSalariosTramitacionViewModel SelectFichaSalariosTramitacion(ObservableCollection<FichaListDto> fichasSalariosTramitacion)
        {
            var viewModel = ContainerBootstrapper.Container.Resolve<ISelectSalariosTramitacionViewModel>(new ParameterOverride("fichasSalariosTramitacion", fichasSalariosTramitacion));

            var result = WindowManager.ShowDialog(viewModel);

            if (result == null || result != true)
            {
                return null;
            }
            return viewModel;
        }
       

        /// <summary>
        /// Reuses the docked history screen when one is already registered under this key;
        /// otherwise it creates one.
        /// </summary>
        private void HistoricoCalculoIrpf()
        {
            var dxScreen = base.Conductor.GetScreenByKey("HistoricoCalculoIRPFViewModel");

            if (dxScreen == null)
            {
                OpenHistoricoCalculoIrpf();
            }
            else
            {
                ChangeHistoricoCalculoIrpf(dxScreen);
            }
        }

        /// <summary>
        /// Creates, titles and activates a new history screen, then subscribes this view model to
        /// the event aggregator.
        /// </summary>
        private void OpenHistoricoCalculoIrpf()
        {
            var newEditViewModel = ResolveEditViewModel();

            newEditViewModel.DisplayName = Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.HistoricoCalculoIrpf;

            newEditViewModel.SetCloseAction(CloseAction);

            Conductor.ActivateItem(newEditViewModel);

            EventAggregator.Subscribe(this);

            // Runs on a background task because the population step polls until the screen's lists
            // load, and running it inline would block activation.
            Task.Factory.StartNew(() => ActivarFichaEnHistoricoCalculoIRPF(newEditViewModel));
        }

        private void ChangeHistoricoCalculoIrpf(IScreen dxScreen)
        {
            // The key could map to a screen of another type, in which case a translated error is
            // thrown.
            var editViewModel = dxScreen as HistoricoCalculoIRPFViewModel;
            if (editViewModel == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }

            Conductor.ActivateItem(editViewModel);

            Task.Factory.StartNew(() => ActivarFichaEnHistoricoCalculoIRPF(editViewModel));
        }

        /// <summary>
        /// Waits in 100 ms steps until EmpresasList is set, then makes its selections in order,
        /// because each later lookup uses an earlier one: the company Id, the center Id and the
        /// year. CentrosList and Fichas are read without waiting, so they must already be filled by
        /// that point.
        /// </summary>
        private void ActivarFichaEnHistoricoCalculoIRPF(HistoricoCalculoIRPFViewModel myViewModel)
        {
            while (myViewModel.EmpresasList == null)
            {
                Thread.Sleep(100);
            }

            // A ficha with a termination date selects that date's year; otherwise the current
            // local year is used.
            myViewModel.SelectedPeriodo = SelectedFicha.DatosContrato.FechaBaja.HasValue ? SelectedFicha.DatosContrato.FechaBaja.Value.Year : DateTime.Now.Year;
            myViewModel.SelectedEmpresa = myViewModel.EmpresasList.Where(e => e.Id == SelectedItem.Empresa.Empresa.Id).FirstOrDefault();
            myViewModel.SelectedCentro = myViewModel.CentrosList.Where(c => c.Codigo.Equals(SelectedFicha.DatosIdentificacion.CentroTrabajo.Codigo)).FirstOrDefault();
            // The worker is fetched again from the service for the selected company, center and
            // year, then matched by Id.
            myViewModel.SelectedTrabajador = TrabajadorService.GetTrabajadoresByEmpresaCentroEjercicio(myViewModel.SelectedEmpresa.Id, myViewModel.SelectedCentro.Id, myViewModel.SelectedPeriodo.Value).Where(t => t.Id == SelectedItem.Id).FirstOrDefault();
            myViewModel.SelectedFicha = myViewModel.Fichas.Where(f => f.Id == SelectedFicha.Id).FirstOrDefault();
        }

        /// <summary>
        /// Resolves the screen by its named DXDockingScreen registration and casts it; the result
        /// is null if that registration produces another type. Being virtual, it can be overridden
        /// to supply a different history screen.
        /// </summary>
        protected virtual HistoricoCalculoIRPFViewModel ResolveEditViewModel()
        {
            // Crear un set de parámetros que se le pasarán al contenedor.
            var resolverOverrides = new ResolverOverride[]
            {
                new ParameterOverride("eventAggregator", EventAggregator),
                new ParameterOverride("ralrolioAuthenticationProvider", AuthenticationProvider),
                new ParameterOverride("trabajadorService", TrabajadorService),
                new ParameterOverride("empresaLaboralService", EmpresaLaboralService)
            };

            // Indicarle al contenedor explícitamente qué vamos a resolver para que busque el contrato adecuado.
            return ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(HistoricoCalculoIRPFViewModel).Name, resolverOverrides) as HistoricoCalculoIRPFViewModel;
        }

        /// <summary>
        /// Follows the same reuse-or-create pattern as the IRPF history, keyed by the contract
        /// screen.
        /// </summary>
        private void ContratosTrabajoContrata()
        {
            var dxScreen = base.Conductor.GetScreenByKey("ContratoTrabajoViewModel");

            if (dxScreen == null)
            {
                OpenContratosTrabajoContrata();
            }
            else
            {
                ChangeContratosTrabajoContrata(dxScreen);
            }
        }

        private void OpenContratosTrabajoContrata()
        {
            // Unlike the history screen, this one also receives the WindowManager.
            var resolverOverrides = new ResolverOverride[]
            {
                new ParameterOverride("windowManager", WindowManager),
                new ParameterOverride("eventAggregator", EventAggregator),
                new ParameterOverride("ralrolioAuthenticationProvider", AuthenticationProvider),
                new ParameterOverride("trabajadorService", TrabajadorService),
                new ParameterOverride("empresaLaboralService", EmpresaLaboralService)
            };

            var newEditViewModel =
                ContainerBootstrapper.Container.Resolve<DXDockingScreen>(
                    typeof(ContratoTrabajoViewModel).Name, resolverOverrides) as ContratoTrabajoViewModel;

            newEditViewModel.DisplayName = Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.ContratosTrabajoContrata;

            newEditViewModel.SetCloseAction(CloseAction);

            Conductor.ActivateItem(newEditViewModel);

            EventAggregator.Subscribe(this);

            // Fills the contract screen's selections on a background task, as with the IRPF
            // history.
            Task.Factory.StartNew(() => ActivarContratoTrabajo(newEditViewModel));
        }
        #endregion Navbar actions
    }
}
