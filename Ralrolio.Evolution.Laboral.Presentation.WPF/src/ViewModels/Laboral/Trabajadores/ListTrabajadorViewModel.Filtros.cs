/*
 * Applies the workers list filters. Each handler sets a filter value (date range, company, centre,
 * showing terminated workers, last record only) on ListViewModel, cast to
 * ListViewModelProviderByEmpresaCentro, and then replaces ItemsList with a new
 * ObservableCollection copied from that provider's ItemsList. TrabajadoresFiltrados holds the rows
 * the grid shows after its own filtering. Grid events refresh it, and ItemsListChanged seeds it
 * from ItemsList while it is still null. Every cast of ListViewModel throws InvalidCastException
 * if it is a different type.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class ListTrabajadorViewModel : BaseListMasterDetailViewModel<TrabajadorDto, TrabajadorListDto, EditTrabajadorViewModel>, IListTrabajadorViewModel, IEmpresaLaboralRestriction, IEditPermissionRestriction
    {
        #region Filtros
        /// <summary>
        /// Copies the fechaDesde field to the provider before reading the provider's list, so the
        /// rebuilt collection is read after the new start date is set.
        /// </summary>
        private void ActualizarFechaDesde()
        {
            ((ListViewModelProviderByEmpresaCentro)ListViewModel).FechaDesde = fechaDesde;
            ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
        }

        private void ActualizarFechaHasta()
        {
            ((ListViewModelProviderByEmpresaCentro)ListViewModel).FechaHasta = fechaHasta;
            ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
        }

        /// <summary>
        /// Sets the provider's list to null and then reads ItemsList back from it; the
        /// ObservableCollection constructor throws ArgumentNullException if that getter returns
        /// null.
        /// </summary>
        private void RecargarTrabajadores()
        {
            ((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList = null;
            ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
        }

        public void ListFilterChanged(RoutedEventArgs e)
        {
            // The as cast gives null when the event source is not that ListView, and the
            // InternalGrid access then throws NullReferenceException.
            var grid = (e.Source as Ralrolio.Core.Presentation.Views.Controls.ListView).InternalGrid.GridControl;
            TrabajadoresFiltrados = GetItemsFiltered<TrabajadorListDto>(grid);
        }
        /// <summary>
        /// Recomputes the filtered rows when the grid gets a new ItemsSource, so
        /// TrabajadoresFiltrados follows the new data.
        /// </summary>
        public void ListItemsSourceChanged(ItemsSourceChangedEventArgs e)
        {
            // obtenemos el grid del evento
            TrabajadoresFiltrados =  GetItemsFiltered<TrabajadorListDto>((GridControl)e.Source);
        }
        protected override void ItemsListChanged()
        {
            // Seeds the filtered list only while no grid event has set it; after that, grid events
            // alone replace it.
            if (TrabajadoresFiltrados == null && ItemsList != null)
                TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(ItemsList.ToList());
        }
        public ObservableCollection<TrabajadorListDto> TrabajadoresFiltrados
        {
            get { return trabajadoresFiltrados; }
            set
            {
                // Compares references, so assigning the same collection instance raises no change
                // notification.
                if (value == trabajadoresFiltrados)
                    return;

                trabajadoresFiltrados = value;

                NotifyOfPropertyChange("TrabajadoresFiltrados");
            }
        }
        #endregion

        #region Restrictions

        /// <summary>
        /// Explicit interface implementation that forwards both get and set to the class's own
        /// EditDisabledByPermissions.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions
        {
            get { return EditDisabledByPermissions; }
            set { EditDisabledByPermissions = value; }
        }

        #endregion

        public void MostrarTrabajadoresEnBaja(bool value)
        {
            ListViewModelProviderByEmpresaCentro lvm = ((ListViewModelProviderByEmpresaCentro)ListViewModel);
            // Inverts the flag: passing true to show terminated workers sets
            // OcultarTrabajadoresEnBaja to false.
            lvm.OcultarTrabajadoresEnBaja = !value;
            ItemsList = new ObservableCollection<TrabajadorListDto>(lvm.ItemsList);
        }

        public void MostrarTrabajadoresMostrarSoloUltimaFicha(bool value)
        {
            ListViewModelProviderByEmpresaCentro lvm = ((ListViewModelProviderByEmpresaCentro)ListViewModel);
            lvm.MostrarSoloUltimaFicha = value;
            ItemsList = new ObservableCollection<TrabajadorListDto>(lvm.ItemsList);
        }

        public void SeleccionarEmpresa(EmpresaSelectableDto empresaSelected)
        {
            ListViewModelProviderByEmpresaCentro lvm = ((ListViewModelProviderByEmpresaCentro)ListViewModel);
            // Sets AllList to null when the company changes, then passes the provider the new
            // company together with this view model's current SelectedCentro.
            lvm.AllList = null;

            lvm.selectedEmpresa = empresaSelected;
            lvm.SelectedCentro = SelectedCentro;
            ItemsList = new ObservableCollection<TrabajadorListDto>(lvm.ItemsList);
        }

        public void SeleccionarCentro(CentroListDto centroSelected)
        {
            ListViewModelProviderByEmpresaCentro lvm = ((ListViewModelProviderByEmpresaCentro)ListViewModel);
            lvm.SelectedCentro = centroSelected;
            ItemsList = new ObservableCollection<TrabajadorListDto>(lvm.ItemsList);
        }
    }
}
