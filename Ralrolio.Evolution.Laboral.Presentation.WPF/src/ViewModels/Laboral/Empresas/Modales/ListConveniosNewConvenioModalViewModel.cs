/*
 * Backs a modal in which the user picks a Social Security agreement. The user either types text,
 * which is searched when the box loses focus, or clicks to search with an empty term. Both paths
 * go through BuscarConvenioPorPantalla, which takes a single hit directly, reports when there are
 * no hits, or opens a list dialog to choose among several. Accept closes the dialog with true and
 * sets Accepted only when an agreement is chosen; Cancel closes it with false.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas.Modales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Modales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Modales;
using Ralrolio.Evolution.Presentation.WPF;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using System.Windows;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas.Modales
{
    public class ListConveniosNewConvenioModalViewModel : DXDockingScreen, IListConveniosNewConvenioModalViewModel
    {
        private ConveniosData conveniosData;
        private ConvenioSeguridadSocialDto convenioSeguridadSocial;
        private string nombreConvenio;
        /// <summary>
        /// Initialize runs last because ConveniosData is built from ConvenioService, which must
        /// already be assigned.
        /// </summary>
        public ListConveniosNewConvenioModalViewModel(IEventAggregator eventAggregator, IConvenioService convenioService)
        {
            this.DisplayName = Labels.ConvenioNuevo;

            EventAggregator = eventAggregator;
            ConvenioService = convenioService;

            Initialize();
        }

        private IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Servicio
        /// </summary>
        public IConvenioService ConvenioService { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        public ConveniosData ConveniosData
        {
            get
            {
                return conveniosData;
            }
            set
            {
                conveniosData = value;
                NotifyOfPropertyChange(() => ConveniosData);
            }
        }

        /// <summary>
        /// ModelConvenioSegSoc
        /// </summary>
        public ConvenioSeguridadSocialDto ConvenioSeguridadSocial
        {
            get
            {
                return convenioSeguridadSocial;
            }
            set
            {
                convenioSeguridadSocial = value;
                NotifyOfPropertyChange(() => ConvenioSeguridadSocial);
            }
        }

        /// <summary>
        /// NombreConvenio
        /// </summary>
        public string NombreConvenio
        {
            get
            {
                return nombreConvenio;
            }
            set
            {
                // The assigned value is ignored. The name is always rebuilt from
                // ConvenioSeguridadSocial.ToString(), or set to empty when no agreement is chosen,
                // so assigning any string just refreshes it.
                nombreConvenio = ConvenioSeguridadSocial == null ? string.Empty : ConvenioSeguridadSocial == null ? string.Empty : ConvenioSeguridadSocial.ToString();
                NotifyOfPropertyChange(() => NombreConvenio);
            }
        }

        /// <summary>
        /// Marca de Aceptado
        /// </summary>
        public bool Accepted { get; set; }

        #region Convenio
        /// <summary>
        /// LostFocusConvenioBusqueda
        /// </summary>
        /// <param name="e"></param>
        public void LostFocusConvenioBusqueda(RoutedEventArgs e)
        {
            // The event must come from a TextBox, otherwise the cast throws an
            // InvalidCastException.
            string busqueda = ((System.Windows.Controls.TextBox)e.OriginalSource).Text;

            if (!string.IsNullOrEmpty(busqueda))
            {
                // Searching is skipped when the text still equals the current agreement's
                // ToString(), so leaving the box without editing does not reopen the search. Empty
                // text clears the choice instead.
                if (this.ConvenioSeguridadSocial == null || (this.ConvenioSeguridadSocial.ToString().CompareTo(busqueda) != 0))
                {
                    BuscarConvenioPorPantalla(busqueda);
                }
            }
            else if (string.IsNullOrEmpty(busqueda))
            {
                this.ConvenioSeguridadSocial = null;
            }
        }

        /// <summary>
        /// ClickConvenio
        /// </summary>
        public void ClickConvenio()
        {
            // Runs the same search path as typed text, but with an empty term.
            BuscarConvenioPorPantalla(string.Empty);
        }

        private void BuscarConvenioPorPantalla(string busqueda)
        {
            var returnedCollection = ConveniosData.BuscarConveniosSeguridadSocialDto(busqueda);

            // No results shows a notice and clears the choice, one result is taken as is, and
            // several open a selection dialog preset with the current agreement.
            if (returnedCollection.Count == 0)
            {
                DXMessageBox.Show(Labels.BusquedaSinResultados, string.Empty, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                this.ConvenioSeguridadSocial = null;
            }
            else if (returnedCollection.Count == 1)
            {
                this.ConvenioSeguridadSocial = returnedCollection[0];
            }
            else
            {
                var listConvenioSegSocBusquedaViewModel = new ListConvenioSegSocBusquedaViewModel(this.EventAggregator, returnedCollection, this.ConvenioSeguridadSocial == null ? null : ConvenioSeguridadSocial);
                var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
                windowManager.ShowDialog(listConvenioSegSocBusquedaViewModel);

                // Any outcome other than an accepted dialog with a selection, including
                // cancelling, clears the current agreement.
                if (listConvenioSegSocBusquedaViewModel.Accepted && listConvenioSegSocBusquedaViewModel.SelectedConvenio != null)
                {
                    this.ConvenioSeguridadSocial = listConvenioSegSocBusquedaViewModel.SelectedConvenio;
                }
                else
                {
                    this.ConvenioSeguridadSocial = null;
                }
            }

            // Assigning any value makes the setter rebuild the name from the agreement just chosen
            // or cleared.
            this.NombreConvenio = string.Empty;
        }
        #endregion

        /// <summary>
        /// Aceptar
        /// </summary>
        public void Accept()
        {
            // Without an agreement, a warning is shown and the dialog stays open.
            if (ConvenioSeguridadSocial != null)
            {
                Accepted = true;
                this.TryClose(true);
            }
            else
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ConvenioNuevoError, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Cancelar
        /// </summary>
        public void Cancel()
        {
            // Accepted is reset so that a cancelled dialog never reads as accepted.
            Accepted = false;
            this.TryClose(false);
        }

        /// <summary>
        /// Inicializa los datos
        /// </summary>
        private void Initialize()
        {
            // Replaces the data helper and notifies bindings; every search goes through this
            // instance.
            ConveniosData = new ConveniosData(ConvenioService);
        }
    }
}
