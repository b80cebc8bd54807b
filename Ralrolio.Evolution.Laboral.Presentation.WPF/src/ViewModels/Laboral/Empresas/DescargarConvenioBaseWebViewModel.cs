/*
 * Base for screens that download an agreement from the web and store it as a master agreement.
 * Bindable properties hold the chosen web agreement, the stored master agreement it maps onto,
 * whether that master picker is visible, and two choices about updating or replacing an existing
 * agreement; each setter raises a change notification so the view stays in step. Save runs
 * Validate, then asks the derived class for the agreement to store through GetConvenioDownloader,
 * and hands any non-null result to the agreement service's SaveOrUpdate.
 */
using System.Windows;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// The screens that download an agreement from the web: the user picks one, the screen checks
    /// it (Validate) and builds the master agreement (GetConvenioDownloader), which Save stores.
    /// </summary>
    public abstract class DescargarConvenioBaseWebViewModel : ToolbarEmptyViewModel
    {
        private ConvenioWebListDto selectedConvenio;
        private ConvenioMaestroDto selectedConvenioMaestro;
        /// <summary>
        /// Starts collapsed, so the master picker takes no layout space until a derived screen
        /// makes it visible.
        /// </summary>
        private Visibility convenioMaestroVisibility = Visibility.Collapsed;
        private bool actualizarConvenioExistente;
        private bool eliminarYCrear;

        protected DescargarConvenioBaseWebViewModel(IConvenioService convenioService)
        {
            ConvenioService = convenioService;
        }

        protected IConvenioService ConvenioService { get; private set; }

        public virtual ConvenioWebListDto SelectedConvenio
        {
            get { return selectedConvenio; }
            set
            {
                selectedConvenio = value;
                NotifyOfPropertyChange(() => SelectedConvenio);
            }
        }

        /// <summary>
        /// The stored master agreement the download maps onto, when several share its code.
        /// </summary>
        public virtual ConvenioMaestroDto SelectedConvenioMaestro
        {
            get { return selectedConvenioMaestro; }
            set
            {
                selectedConvenioMaestro = value;
                NotifyOfPropertyChange(() => SelectedConvenioMaestro);
            }
        }

        public Visibility ConvenioMaestroVisibility
        {
            get { return convenioMaestroVisibility; }
            set
            {
                convenioMaestroVisibility = value;
                NotifyOfPropertyChange(() => ConvenioMaestroVisibility);
            }
        }

        public bool ActualizarConvenioExistente
        {
            get { return actualizarConvenioExistente; }
            set
            {
                actualizarConvenioExistente = value;
                NotifyOfPropertyChange(() => ActualizarConvenioExistente);
            }
        }

        public bool EliminarYCrear
        {
            get { return eliminarYCrear; }
            set
            {
                eliminarYCrear = value;
                NotifyOfPropertyChange(() => EliminarYCrear);
            }
        }

        /// <summary>
        /// Builds the master agreement to store from the current selection. Returning null makes
        /// Save store nothing, with no message shown.
        /// </summary>
        protected abstract ConvenioMaestroDto GetConvenioDownloader();

        /// <summary>
        /// Downloads the chosen agreement and stores it as a master agreement.
        /// </summary>
        public override void Save()
        {
            // A failed validation ends Save before GetConvenioDownloader runs, so nothing is built
            // or stored.
            if (!Validate())
                return;

            var convenio = GetConvenioDownloader();
            // A null agreement is skipped silently, leaving any earlier stored data as it was.
            if (convenio != null)
            {
                RunWithLoading(() => ConvenioService.SaveOrUpdate(convenio));
            }
        }
    }
}
