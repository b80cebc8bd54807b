/*
 * Shows and edits the annotations of one labour company in a grid, optionally narrowed to one
 * worker. Choosing a company reloads its worker list and clears the worker choice. Setting the
 * worker, even to null, is what reloads the annotations, so a company change reaches the reload
 * through the worker setter. Loaded rows get change tracking so Save sends only new or changed
 * rows and then reloads. Deleting a stored row calls the service at once rather than waiting for
 * Save.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The annotations (menu "Anotaciones") of a labour company, narrowed to one worker when one is
    /// chosen: added, edited and deleted in a grid, saved together.
    /// </summary>
    public class EditableListAnotacionViewModel : DXDockingScreen
    {
        /// <summary>
        /// Backing field, set only through EmpresaLaboralFilter so that the worker list and the
        /// annotations follow it.
        /// </summary>
        private EmpresaLaboralListDto empresaLaboralFilter;
        private IList<TrabajadorListadoDto> trabajadoresFilter;
        private TrabajadorListadoDto trabajadorFilter;
        private ObservableCollection<AnotacionDto> anotaciones;

        public EditableListAnotacionViewModel(IAnotacionService service, IEmpresaLaboralService empresaLaboralService, ITrabajadorService trabajadorService)
        {
            Service = service;
            TrabajadorService = trabajadorService;
            EmpresasFilter = empresaLaboralService.GetAllEmpresasListado();
        }

        private IAnotacionService Service { get; set; }
        private ITrabajadorService TrabajadorService { get; set; }

        public IList<EmpresaLaboralListDto> EmpresasFilter { get; private set; }

        public EmpresaLaboralListDto EmpresaLaboralFilter
        {
            get { return empresaLaboralFilter; }
            set
            {
                empresaLaboralFilter = value;
                NotifyOfPropertyChange(() => EmpresaLaboralFilter);
                // A null company gives an empty worker list instead of a service call.
                TrabajadoresFilter = value == null ? new List<TrabajadorListadoDto>() : TrabajadorService.GetTrabajadoresByEmpresaLaboral(value.Id, null);
                // Needed because only the worker setter runs LoadAnotaciones. Without it a company
                // change would leave the old company's annotations shown, and the filter could
                // still point at a worker of the old company.
                TrabajadorFilter = null;
            }
        }

        public IList<TrabajadorListadoDto> TrabajadoresFilter
        {
            get { return trabajadoresFilter; }
            set { trabajadoresFilter = value; NotifyOfPropertyChange(() => TrabajadoresFilter); }
        }

        public TrabajadorListadoDto TrabajadorFilter
        {
            get { return trabajadorFilter; }
            set
            {
                trabajadorFilter = value;
                NotifyOfPropertyChange(() => TrabajadorFilter);
                LoadAnotaciones();
            }
        }

        public ObservableCollection<AnotacionDto> Anotaciones
        {
            get { return anotaciones; }
            set { anotaciones = value; NotifyOfPropertyChange(() => Anotaciones); }
        }

        /// <summary>
        /// Does not raise a change itself, so New raises it by hand to move the grid to the added
        /// row.
        /// </summary>
        public AnotacionDto SelectedAnotacion { get; set; }

        /// <summary>
        /// Fetches every annotation from the service and keeps those of the chosen company and,
        /// when a worker is chosen, of that worker. With company 7 and no worker, every annotation
        /// of company 7 is kept, including those with no worker. Rows with no company are dropped,
        /// and so are rows with no worker while a worker is chosen.
        /// </summary>
        private void LoadAnotaciones()
        {
            if (EmpresaLaboralFilter == null)
            {
                Anotaciones = new ObservableCollection<AnotacionDto>();
                return;
            }
            Anotaciones = new ObservableCollection<AnotacionDto>(Service.GetAll().Where(a =>
                a.EmpresaLaboral != null && a.EmpresaLaboral.Id == EmpresaLaboralFilter.Id &&
                (TrabajadorFilter == null || (a.Trabajador != null && a.Trabajador.Id == TrabajadorFilter.Id))));
            // Tracking starts after loading, so HasChanges reflects only edits made in the grid,
            // which Save relies on.
            foreach (var anotacion in Anotaciones)
                anotacion.EnableTrackChanges();
        }

        /// <summary>
        /// A new annotation of the chosen company and worker.
        /// </summary>
        public override void New()
        {
            // Without a company there is nothing to attach the row to, so no row is added.
            if (EmpresaLaboralFilter == null) return;
            var anotacion = Service.NewDto();
            anotacion.EmpresaLaboral = EmpresaLaboralFilter;
            // May be null, giving a company-wide annotation that still passes the filter while no
            // worker is chosen.
            anotacion.Trabajador = TrabajadorFilter;
            Anotaciones.Add(anotacion);
            SelectedAnotacion = anotacion;
            NotifyOfPropertyChange(() => SelectedAnotacion);
        }

        /// <summary>
        /// Empty rows are dropped, then the new and changed annotations are saved.
        /// </summary>
        public override bool Save()
        {
            if (Anotaciones == null) return false;
            // The cleaning works on a copy, so the grid's collection is untouched until the reload
            // below replaces it.
            var lista = Anotaciones.ToList();
            Service.LimpiarLineasVacias(lista);
            foreach (var anotacion in lista.Where(a => a.IsNew || a.HasChanges))
                Service.SaveOrUpdate(anotacion);
            // Replaces the grid rows with fresh ones from the service, each with tracking enabled
            // anew.
            LoadAnotaciones();
            return true;
        }

        /// <summary>
        /// A stored annotation is deleted through the service at once, not at the next Save. A row
        /// never saved is only taken out of the grid, and a dto of any other type is ignored.
        /// </summary>
        protected override void Delete(BaseDto dto, bool security = false)
        {
            var anotacion = dto as AnotacionDto;
            if (anotacion == null) return;
            if (!anotacion.IsNew)
                Service.Delete(anotacion.Id);
            Anotaciones.Remove(anotacion);
        }
    }
}
