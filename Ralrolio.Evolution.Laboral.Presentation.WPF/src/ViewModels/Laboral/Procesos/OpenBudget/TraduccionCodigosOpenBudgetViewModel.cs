/*
 * Loads every translation line from the service at construction and keeps them in Lineas with
 * change tracking on. New adds an unsaved DTO from the service and selects it. Save sends only new
 * or changed lines and then reloads everything, which replaces the DTOs and restarts tracking.
 * Delete removes a line from the service only if it was stored, and from the grid in every case.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Procesos.OpenBudget
{
    /// <summary>
    /// The translation of the program's company and centre codes into OpenBudget codes: the lines
    /// edited in place, new ones added, the changed ones saved and the deleted ones removed.
    /// </summary>
    [AccessPermissionRestriction("AccesoTraduccionCodigosOpenBudget")]
    public class TraduccionCodigosOpenBudgetViewModel : DXDockingScreen, IOpenBudgetRestriction
    {
        private ObservableCollection<LineaCodigosOpenBudgetDto> lineas;

        public TraduccionCodigosOpenBudgetViewModel(ILineaCodigoOpenBudgetService service)
        {
            Service = service;
            LoadLineas();
        }

        private ILineaCodigoOpenBudgetService Service { get; set; }

        public ObservableCollection<LineaCodigosOpenBudgetDto> Lineas
        {
            get { return lineas; }
            set { lineas = value; NotifyOfPropertyChange(() => Lineas); }
        }

        public LineaCodigosOpenBudgetDto SelectedLinea { get; set; }

        private void LoadLineas()
        {
            Lineas = new ObservableCollection<LineaCodigosOpenBudgetDto>(Service.GetAll());
            // Save picks lines by IsNew or HasChanges, so every loaded line gets tracking enabled
            // here, and again after each reload.
            foreach (var linea in Lineas)
                linea.EnableTrackChanges();
        }

        public override void New()
        {
            var linea = Service.NewDto();
            Lineas.Add(linea);
            SelectedLinea = linea;
            NotifyOfPropertyChange(() => SelectedLinea);
        }

        public override bool Save()
        {
            RunWithLoading(() =>
            {
                // ToList takes the matching lines as a list before any is sent to the service.
                foreach (var linea in Lineas.Where(l => l.IsNew || l.HasChanges).ToList())
                    Service.SaveOrUpdate(linea);
            });
            // Reloads even when nothing was sent. The method always returns true.
            LoadLineas();
            return true;
        }

        protected override void Delete(BaseDto dto, bool security = false)
        {
            var linea = dto as LineaCodigosOpenBudgetDto;
            if (linea == null) return;
            // A line never saved has nothing stored, so it is only removed from the grid.
            if (!linea.IsNew)
                Service.Delete(linea.Id);
            Lineas.Remove(linea);
        }
    }
}
