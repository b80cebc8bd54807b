/*
 * Loads the HRInfinity rows from the listing service into an observable list and lets the user
 * tick rows one by one or all at once. The ticked rows are sent back to the same service to be
 * saved or deleted. Both actions ask for confirmation first and warn when no row is ticked. After
 * a successful call, they reload the list from the service so the grid shows the stored state.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.OpenBudget;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Procesos;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Procesos
{
    [AccessPermissionRestriction("AccesoHRInfinity")]
    public class HRInfinityViewModel : DXDockingScreen, IHRInfinityViewModel
    {
        public IListadoService ListadoService;

        /// <summary>
        /// Builds a new translated dictionary of the enum values on every read.
        /// </summary>
        public Dictionary<EstadoEnum, string> Estados
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<EstadoEnum>(false);
            }
        }

        public ObservableCollection<HRInfinityDto> HRInfinityList { get; set; }
        private Boolean selectAll;
        public Boolean SelectAll
        {
            get
            {
                return selectAll;
            }
            set
            {
                // Ticking or unticking the header applies that value to every row currently
                // loaded. It is not recalculated when single rows change.
                selectAll = value;
                NotifyOfPropertyChange(() => SelectAll);
                if (HRInfinityList != null)
                {
                    foreach (var item in HRInfinityList)
                    {
                        item.IsSelected = value;
                    }
                }
            }
        }
        public HRInfinityViewModel(IListadoService listadoService)
        {
            ListadoService = listadoService;

            // The service is queried synchronously in the constructor, so the list is filled
            // before the view binds to it.
            HRInfinityList = new ObservableCollection<HRInfinityDto>(ListadoService.GetHRInfinity());
            // Runs after loading, so it also clears IsSelected on every row just fetched.
            SelectAll = false;
        }

        public void ClickGuardar()
        {
            if (HRInfinityList != null)
            {
                if (DisplayMessagesHelper.ShowConfirmationBox("", Labels.EstaSeguroRealizarOperacionGuardar))
                {
                    // Only rows whose IsSelected is true are sent. Unticked rows are left
                    // untouched by the service call.
                    IList<HRInfinityDto> selected = HRInfinityList.Where(x => x.IsSelected == true).ToList();
                    if (selected != null && selected.Count > 0)
                    {

                        ListadoService.SaveHRInfinity(selected);
                        RecargarVista();
                    } else
                    {
                        DisplayMessagesHelper.ShowMessageBox("", Labels.NoSeleccionadoNingunTrabajador);
                    }
                }

            }

        }

        public void ClickEliminar()
        {
            if (HRInfinityList != null)
            {
                if (DisplayMessagesHelper.ShowConfirmationBox("", Labels.EstaSeguroRealizarOperacionEliminar))
                {
                    IList<HRInfinityDto> selected = HRInfinityList.Where(x => x.IsSelected == true).ToList();
                    if (selected != null && selected.Count > 0)
                    {
                        ListadoService.DeleteHRInfinity(selected);
                        RecargarVista();
                    }
                    else
                    {
                        DisplayMessagesHelper.ShowMessageBox("", Labels.NoSeleccionadoNingunTrabajador);
                    }
                }

            }
        }

        /// <summary>
        /// Swaps in a new collection rather than refilling the old one. The auto-property raises no
        /// change event, so the explicit notification is what makes bindings pick up the new
        /// instance. SelectAll keeps its previous value across the reload.
        /// </summary>
        public void RecargarVista()
        {
            HRInfinityList.Clear();
            HRInfinityList = new ObservableCollection<HRInfinityDto>(ListadoService.GetHRInfinity());
            NotifyOfPropertyChange(() => HRInfinityList);


        }
    }
}
