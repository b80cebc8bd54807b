/*
 * Edits the complementary training courses of one worker, who is passed in at construction, in a
 * grid. The constructor loads the master list of courses to choose from and the worker's current
 * rows, enabling change tracking on each so that Save sends only new or changed rows. New rows
 * take the worker and today's date. Deleting a stored row calls the service at once, while
 * everything else waits for Accept, which saves and closes the screen with a true result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The complementary training courses of one worker, edited in a grid and saved on Accept.
    /// </summary>
    public class EditableListFormacionComplementariaTrabajadorViewModel : DXDockingScreen
    {
        public EditableListFormacionComplementariaTrabajadorViewModel(IFormacionComplementariaTrabajadorService service,
            IFormacionComplementariaService formacionService, IEventAggregator eventAggregator, ILayoutService layoutService, TrabajadorDto trabajador)
        {
            Service = service;
            Trabajador = trabajador;
            FormacionesComplementarias = formacionService.GetAll();
            // A null from the service becomes an empty collection, so New and Save can use
            // Formaciones without null checks.
            Formaciones = Service.GetFormacionesTrabajador(trabajador.Id) ?? new ObservableCollection<FormacionComplementariaTrabajadorDto>();
            foreach (var formacion in Formaciones)
                formacion.EnableTrackChanges();
        }

        private IFormacionComplementariaTrabajadorService Service { get; set; }

        private TrabajadorDto Trabajador { get; set; }

        /// <summary>
        /// The training courses of the master list that can be assigned.
        /// </summary>
        public IList<FormacionComplementariaDto> FormacionesComplementarias { get; private set; }

        public ObservableCollection<FormacionComplementariaTrabajadorDto> Formaciones { get; private set; }

        /// <summary>
        /// Set by New, which raises the change itself because this property does not.
        /// </summary>
        public FormacionComplementariaTrabajadorDto SelectedFormacion { get; set; }

        public override void New()
        {
            var formacion = Service.NewDto();
            formacion.Trabajador = Trabajador;
            formacion.Fecha = DateTime.Today;
            Formaciones.Add(formacion);
            SelectedFormacion = formacion;
            NotifyOfPropertyChange(() => SelectedFormacion);
        }

        public override bool Save()
        {
            // The rows are not reloaded after saving, so the grid keeps the same objects.
            foreach (var formacion in Formaciones.Where(f => f.IsNew || f.HasChanges).ToList())
                Service.SaveOrUpdate(formacion);
            return true;
        }

        protected override void Delete(BaseDto dto, bool security = false)
        {
            var formacion = dto as FormacionComplementariaTrabajadorDto;
            if (formacion == null) return;
            if (!formacion.IsNew)
                Service.Delete(formacion.Id);
            Formaciones.Remove(formacion);
        }

        /// <summary>
        /// Closes only when Save reports success, and here Save always returns true.
        /// </summary>
        public void Accept()
        {
            if (Save())
                TryClose(true);
        }
    }
}
