/*
 * View model for a modal list dialog. It copies the given items and grid columns into observable
 * collections, preselects the first item when there is one, and closes with true from Accept or
 * false from Cancel, which the caller reads as the dialog result. It also exposes three
 * overridable selection properties for derived view models.
 */
using DevExpress.Xpf.Grid;

namespace Ralrolio.Core.Presentation.ViewModels.Controls
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Ralrolio.Core.Application.Dto.Base;
    using Converters;
    using ViewModels.Interfaces.Controls;

    public class ListDialogViewModel<TDto> : DXDockingScreen,
                                         IListDialogViewModel<TDto> where TDto : BaseDto, new()
    {
        private LocalizateLabelConverter converter;

        private TDto selectedItem;
        protected TDto selectedEmpresa;
        protected TDto selectedRepresentante;
        protected TDto selectedTrabajador;

        public ListDialogViewModel(IEnumerable<TDto> itemsSource, IEnumerable<GridColumn> columns, string displayName)
        {
            // The items are copied, so later changes to the passed sequence are not seen; a null
            // sequence throws.
            ItemsSource = new ObservableCollection<TDto>(itemsSource);
            Columns = new ObservableCollection<GridColumn>(columns);
            // An empty list leaves SelectedItem at its default, which is null for a class.
            if (ItemsSource.Count > 0)
            {
                SelectedItem = ItemsSource[0];
            }

            DisplayName = displayName;
        }

        private string displayName;

        public override string DisplayName
        {
            get => this.displayName;

            set => this.displayName = value;
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        private LocalizateLabelConverter Converter
        {
            get
            {
                if (this.converter == null)
                {
                    this.converter = new LocalizateLabelConverter();
                }

                return this.converter;
            }
        }

       
        public ObservableCollection<TDto> ItemsSource { get; set; }

        public ObservableCollection<GridColumn> Columns { get; set; }

        public TDto SelectedItem
        {
            get
            {
                return this.selectedItem;
            }

            set
            {
                // Assigning an item equal to the current one raises no change notification.
                if (Equals(value, this.selectedItem))
                {
                    return;
                }

                this.selectedItem = value;
                this.NotifyOfPropertyChange(() => this.SelectedItem);
            }
        }
        
        public virtual TDto SelectedEmpresa
        {
            get { return selectedEmpresa; }
            // Unlike SelectedItem, this setter and the next two raise a notification on every
            // assignment, even when the value is unchanged.
            set
            {
                selectedEmpresa = value;
                NotifyOfPropertyChange("SelectedEmpresa");
            }
        }
        
        public virtual TDto SelectedRepresentante
        {
            get { return selectedRepresentante; }
            set { selectedRepresentante = value;
                NotifyOfPropertyChange("SelectedRepresentante");
            }
        }
        
        public virtual TDto SelectedTrabajador
        {
            get { return selectedTrabajador; }
            set { selectedTrabajador = value;
                NotifyOfPropertyChange("SelectedTrabajador");
            }
        }



        public void Cancel()
        {
            // TryClose(false) gives the window manager's ShowDialog a false result; Accept below
            // passes true.
            this.TryClose(false);
        }

        public void Accept()
        {
            this.TryClose(true);
        }
    }
}
