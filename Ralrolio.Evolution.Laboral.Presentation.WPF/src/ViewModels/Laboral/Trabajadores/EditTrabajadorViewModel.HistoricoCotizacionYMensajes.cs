/*
 * Backs the worker edit screen's links to other panes, its event-aggregator messaging and its AFI
 * popup menu. The contribution-history and video-tutorial panes are looked up in the conductor by
 * their type name and reused if already open, or resolved from the container and set up otherwise.
 * Handlers for finished debts, settlements and updated companies react only when the message
 * concerns the worker or company being edited, and the save path publishes follow-up messages. The
 * AFI menu is built on the UI dispatcher as a DevExpress bar of nested submenus whose leaves all
 * share one click handler.
 */
using Caliburn.Micro;
using DevExpress.Xpf.Bars;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.VideoTutorial;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// Implementation of Save view (Details and related collections)
    /// </summary>
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>,
                                           IEditTrabajadorViewModel,
                                           IHandle<DeudaFinalizadaMessage>,
                                           IHandle<Liquidacion>,
                                           IHandle<UpdateDtoMessage>
    {
        public void AbrirHistoricoCotizacion()
        {
            // A record with no work centre still opens the pane, on the company with no centre
            // or worker chosen: the pane looks the worker up within the centre it is given.
            int idCentro = SelectedFicha.DatosIdentificacion.CentroTrabajo != null ? SelectedFicha.DatosIdentificacion.CentroTrabajo.Id : 0;
            // The conductor keys screens by view-model type name, so at most one
            // contribution-history pane is looked up; an open one is retargeted, otherwise a new
            // one is created.
            IScreen screen = Conductor.GetScreenByKey(typeof(ListadoCotizacionTrabajadorViewModel).Name);
            if (screen == null)
            {
                OpenHistoricoCotizacion(SelectedItem.EmpresaId, idCentro, SelectedItem.Id, SelectedFicha.Id);
            }
            else
            {
                ChangeHistoricoCotizacion(screen, SelectedItem.EmpresaId, idCentro, SelectedItem.Id, SelectedFicha.Id);
            }
        }

        /// <summary>
        /// Reuses an open pane: it only resets the title, brings the pane forward and reloads it
        /// for the given worker. Close action and event subscription were already set when the pane
        /// was first created, so they are not repeated here.
        /// </summary>
        private void ChangeHistoricoCotizacion(IScreen dxScreen, int empresaId, int idCentro, int idTrabajador, int idFicha)
        {
            // A screen registered under this key but of another type stops the call with a
            // translated error rather than loading the wrong pane.
            if (!(dxScreen is ListadoCotizacionTrabajadorViewModel viewModel))
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }
            viewModel.DisplayName = "Histórico de cotización";
            this.Conductor.ActivateItem(viewModel);

            viewModel.LoadByEditTrabajador(empresaId, idCentro, idTrabajador, idFicha);
        }

        /// <summary>
        /// Creates the pane from the container's named DXDockingScreen registration, wires its
        /// close action, activates it and then loads the worker's data.
        /// </summary>
        private void OpenHistoricoCotizacion(int empresaId, int idCentro, int idTrabajador, int idFicha)
        {
            ListadoCotizacionTrabajadorViewModel viewModel = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(ListadoCotizacionTrabajadorViewModel).Name) as
                ListadoCotizacionTrabajadorViewModel;
            viewModel.DisplayName = "Histórico de cotización";
            viewModel.SetCloseAction(CloseAction);
            this.Conductor.ActivateItem(viewModel);
            // Subscribing registers this view model with the event aggregator, which is how it
            // receives the DeudaFinalizadaMessage, Liquidacion and UpdateDtoMessage handled below.
            this.EventAggregator.Subscribe(this);
            viewModel.LoadByEditTrabajador(empresaId, idCentro, idTrabajador, idFicha);
        }

        /// <summary>
        /// Sets up the salary-concept table for one centre, worker and record and prints it
        /// straight away. All six inclusion flags are turned on first, so the printout covers
        /// payroll, extra pay, settlement, arrears, bonus and accrued settlement together.
        /// </summary>
        private void OpenCuadroConceptos(int idEmpresaLaboral, int idCentro, int idTrabajador, int idFicha)
        {
            ListadoCuadroConceptoSalarialViewModel viewmodel = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(ListadoCuadroConceptoSalarialViewModel).Name) as
                ListadoCuadroConceptoSalarialViewModel;
            viewmodel.SetCloseAction(CloseAction);
            if (viewmodel != null)
            {
                viewmodel.DisplayName = "Cuadro conceptos salarial";
                viewmodel.LoadCentroTrabajador(idCentro, idTrabajador, idFicha);
                viewmodel.IncluirNomina = true;
                viewmodel.IncluirPagaExtra = true;
                viewmodel.IncluirFiniquito = true;
                viewmodel.IncluirAtrasoDevengado = true;
                viewmodel.IncluirBonusDevengado = true;
                viewmodel.IncluirLiquidacionDevengado = true;
                viewmodel.Print();
            }
        }

        #region IHandle<DeudaFinalizadaMessage>

        /// <summary>
        /// Messages for other workers are ignored. For a match, the translated "DeudaFinalizada"
        /// label is used as a format string with the debt's ToString filling its placeholder.
        /// </summary>
        public void Handle(DeudaFinalizadaMessage message)
        {
            if (message.TrabajadorId == SelectedItem.Id)
            {
                DisplayMessagesHelper.ShowNotificationCustom(string.Format(ResourceProviderFactory.TranslateLabel("DeudaFinalizada"),
                    message.Deuda.ToString()));
            }
        }
        #endregion

        #region IHandle<Liquidacion> Members

        /// <summary>
        /// Reacts only when both the worker and the record of the settlement match the ones on
        /// screen. The record list is reloaded first, and the selected record is set up again
        /// afterwards.
        /// </summary>
        public void Handle(Liquidacion liquidacion)
        {
            if (liquidacion.Trabajador.Id == SelectedItem.Id && liquidacion.Ficha.Id == selectedFicha.Id)
            {
                RecargarFichas();
                InitSelectedFicha();
            }
        }

        #endregion

        /// <summary>
        /// Wraps the payroll in a CalculoNominaDtoMessage and publishes it through the UI-thread
        /// dispatcher.
        /// </summary>
        private void SendCalculoNominaMessage(NominaDto nomina)
        {
            var message = new CalculoNominaDtoMessage(nomina);
            EventAggregator.PublishOnUIThread(message);
        }

        /// <summary>
        /// Always publishes the saved worker. An FDI message follows only when at least one
        /// IT-period variation has INSS documents. For example, one VariacionPeriodoITDto holding
        /// two documents triggers it, while null variations or only empty document lists do not.
        /// </summary>
        private void SendTrabajadorSavedMessage(TrabajadorDto trabajador)
        {
            var message = new TrabajadorDtoMessage(trabajador);
            EventAggregator.PublishOnUIThread(message);
            if (trabajador.Ficha.Variaciones != null)
            {
                if (trabajador.Ficha.Variaciones.OfType<VariacionPeriodoITDto>().ToList().Any(x => x.DocumentosINSS != null && x.DocumentosINSS.Count > 0))
                {
                    SendFDIMessage();
                }
            }
        }

        /// <summary>
        /// Publishes the AFI record inside a DtoUpdatedMessage so that subscribers receive it
        /// through UpdatedDto.
        /// </summary>
        private void SendAFIMessage(AFIDto afi)
        {
            var message = new DtoUpdatedMessage<AFIDto>();
            message.UpdatedDto = afi;

            EventAggregator.PublishOnUIThread(message);
        }

        /// <summary>
        /// No UpdatedDto is set here, so receivers can react to the message type alone.
        /// </summary>
        private void SendFDIMessage()
        {
            DtoUpdatedMessage<FDIDto> message = new DtoUpdatedMessage<FDIDto>();

            EventAggregator.PublishOnUIThread(message);
        }

        /// <summary>
        /// Only labour-company updates are handled. Reloading the centres is handed to Task.Run, so
        /// the handler returns without waiting for the service call.
        /// </summary>
        public void Handle(UpdateDtoMessage message)
        {
            if (message.Dto is EmpresaLaboralDto)
            {
                Task.Run(() => LoadCentrosChangedMessage((message.Dto as EmpresaLaboralDto).Id));
            }
        }

        /// <summary>
        /// Replaces the centre list for the company and clears the cached salary concepts, raising
        /// change notifications for both. If the record has a centre that is still in the new list,
        /// that centre's agreements are copied into a fresh ObservableCollection on the record. A
        /// centre missing from the new list keeps its old agreements.
        /// </summary>
        private async Task LoadCentrosChangedMessage(int empresaLaboralId)
        {
            centros = TrabajadorService.GetCentros(empresaLaboralId);
            conceptosSalarialesCentro = null;
            NotifyOfPropertyChange(() => ConceptosSalarialesCentro);
            NotifyOfPropertyChange(() => Centros);
            if (SelectedFicha.DatosIdentificacion.CentroTrabajo != null)
            {
                TrabajadorCentroDto centro = Centros.Where(x => x.Id == SelectedFicha.DatosIdentificacion.CentroTrabajo.Id).FirstOrDefault();
                if (centro != null)
                {
                    SelectedFicha.DatosIdentificacion.CentroTrabajo.Convenios = new System.Collections.ObjectModel.ObservableCollection<Evolution.Laboral.Application.Dto.Empresas.Convenios.ConvenioEmpresaDto>(centro.Convenios);
                }
            }
        }
        /// <summary>
        /// Runs GetContextualMenuOptions synchronously on the application's UI dispatcher, which
        /// returns its list through Invoke.
        /// </summary>
        private void InitializeVideoItems()
        {
            System.Windows.Application.Current.Dispatcher.Invoke<IList<ContextMenuOption>>(delegate
            {
                return GetContextualMenuOptions();
            });
        }

        /// <summary>
        /// Reuses an open video-tutorial pane or resolves a new one, then applies the title and
        /// calls AbrirLink. If a screen is found under the key but is not a VideoTutorialViewModel,
        /// nothing happens.
        /// </summary>
        public override void OpenVideoTutorial(string title)
        {
            IScreen dxScreen = this.Conductor.GetScreenByKey(typeof(VideoTutorialViewModel).Name);
            VideoTutorialViewModel viewmodel = null;
            if (dxScreen==null)
            {
                viewmodel = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(VideoTutorialViewModel).Name) as
                    VideoTutorialViewModel;
                viewmodel.DisplayName = title;
                viewmodel.AbrirLink();
            }
            else
            {
                viewmodel = dxScreen as VideoTutorialViewModel;
                
                if (viewmodel!=null)
                {
                    viewmodel.DisplayName = title;
                    viewmodel.AbrirLink();
                }
            }
        }

        /// <summary>
        /// DevExpress bar objects are WPF elements, so the whole menu is built inside a dispatcher
        /// call. It makes one main-menu bar with small glyphs and four submenus, and the finished
        /// BarManager becomes AfiPopupControlContainer.
        /// </summary>
        private void InitializeAfiItems()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                BarManager barManager = new BarManager();
                barManager.ToolbarGlyphSize = GlyphSize.Small;
                Bar bar = new Bar()
                {
                    IsMainMenu = true
                };

                // This submenu has eight direct leaves followed by one folder with three leaves of
                // its own.
                BarSubItem movimientoABarSubItem = new BarSubItem { Content = Resources.Labels.Anotacion };
                AddSubItem(movimientoABarSubItem, Resources.Labels.Alta);
                AddSubItem(movimientoABarSubItem, Resources.Labels.Baja);
                AddSubItem(movimientoABarSubItem, Resources.Labels.MovimientoAfiliacionIncidenciaJornadasReales);
                AddSubItem(movimientoABarSubItem, Resources.Labels.MovimientoAfiliacionAnotacionCodigoConvenioColectivo);
                AddSubItem(movimientoABarSubItem, Resources.Labels.AnotacionDiasTrabajados);
                AddSubItem(movimientoABarSubItem, Resources.Labels.MovimientoAfiliacionIncidenciaInactividadFrutasYHortalizas);
                AddSubItem(movimientoABarSubItem, Resources.Labels.MecanizacionDiasPracticas);
                AddSubItem(movimientoABarSubItem, Resources.Labels.NotificacionCuotasEmpresaPPE);

                // The folder is added through AddSubItem and then taken back as the last item,
                // which works because AddSubItem appends. That makes AddSubItem the only way to
                // add it without building the BarSubItem here.
                AddSubItem(movimientoABarSubItem, Resources.Labels.MecanizacionInactividad, isFolder: true);
                var subFolderInactividadMecanizacion = movimientoABarSubItem.Items.LastOrDefault() as BarSubItem;
                AddSubItem(subFolderInactividadMecanizacion, Resources.Labels.MovimientoAfiliacionIncidenciaERE);
                AddSubItem(subFolderInactividadMecanizacion, Resources.Labels.MovimientoAfiliacionIncidenciaHuelga);
                AddSubItem(subFolderInactividadMecanizacion, Resources.Labels.MovimientoAfiliacionIncidenciaHuelgaParcial);

                bar.Items.Add(movimientoABarSubItem);
                // Six modification entries, all leaves.
                BarSubItem movimientoMBarSubItem = new BarSubItem { Content = Resources.Labels.Modificacion };
                AddSubItem(movimientoMBarSubItem, Resources.Labels.CambioContrato);
                AddSubItem(movimientoMBarSubItem, Resources.Labels.CambioGrupoCotizacion);
                AddSubItem(movimientoMBarSubItem, Resources.Labels.CambioOcupacionAT);
                AddSubItem(movimientoMBarSubItem, Resources.Labels.MovimientoAfiliacionModificacionCodigoConvenioColectivo);
                AddSubItem(movimientoMBarSubItem, Resources.Labels.MovimientoAfiliacionModificacionCNO);
                AddSubItem(movimientoMBarSubItem, Resources.Labels.MovimientoAfiliacionIncidenciaInactividadNoCotizacionPermanencias);
                bar.Items.Add(movimientoMBarSubItem);

                // Five deletion entries, all leaves.
                BarSubItem movimientoEBarSubItem = new BarSubItem { Content = Resources.Labels.Eliminacion };
                AddSubItem(movimientoEBarSubItem, Resources.Labels.EliminacionDiasTrabajados);
                AddSubItem(movimientoEBarSubItem, Resources.Labels.EliminacionMovimientoPrevioAlta);
                AddSubItem(movimientoEBarSubItem, Resources.Labels.EliminacionMovimientoPrevioBaja);
                AddSubItem(movimientoEBarSubItem, Resources.Labels.EliminacionDiasPracticas);
                AddSubItem(movimientoEBarSubItem, Resources.Labels.EliminacionCuotasEmpresaPPE);
                bar.Items.Add(movimientoEBarSubItem);

                // Four report entries, all leaves; this is the last submenu added to the bar.
                BarSubItem informesBarSubItem = new BarSubItem { Content = Resources.Labels.Informes };
                AddSubItem(informesBarSubItem, Resources.Labels.InformeDatosCotizacion);
                AddSubItem(informesBarSubItem, Resources.Labels.DuplicadosTA2);
                AddSubItem(informesBarSubItem, Resources.Labels.ConsultaSituacionAfiliadoEmpresa);
                AddSubItem(informesBarSubItem, Resources.Labels.InformeDatosCotizacionRelacionLaboral);

                bar.Items.Add(informesBarSubItem);

                // The bar is attached only after all its submenus are filled.
                barManager.Bars.Add(bar);
                AfiPopupControlContainer = barManager;

            });
            
        }

        /// <summary>
        /// Appends one entry to the given submenu. A leaf becomes a BarButtonItem with the AFI
        /// icon, and its click goes to the shared Afi_subItem_ItemClick handler. A folder becomes
        /// an empty BarSubItem with no icon or handler, so that further entries can be added under
        /// it.
        /// </summary>
        private void AddSubItem(BarSubItem item, string label, bool isFolder = false)
        {
            BarItem subItem = null;
            if (!isFolder)
            {
                // Each leaf gets its own bitmap, loaded through a pack URI from the
                // Ralrolio.Core.Presentation assembly.
                BitmapImage iconAFI = new BitmapImage();
                iconAFI.BeginInit();
                iconAFI.UriSource = new Uri("pack://application:,,,/Ralrolio.Core.Presentation;component/Images/afi.png");
                iconAFI.EndInit();
                subItem = new BarButtonItem { Content = label, Glyph = iconAFI };
                subItem.ItemClick += Afi_subItem_ItemClick;
            }
            else
            {
                subItem = new BarSubItem { Content = label };
            }
            // Adding at the end of Items keeps menu order equal to call order, which the folder
            // lookup in InitializeAfiItems depends on.
            item.Items.Add(subItem);
        }
    }
}
