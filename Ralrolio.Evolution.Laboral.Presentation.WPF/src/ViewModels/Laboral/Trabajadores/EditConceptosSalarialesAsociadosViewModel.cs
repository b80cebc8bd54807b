/*
 * Runs a dialog for choosing which of a worker's salary concepts are associated with one concept
 * (ConceptoSalarialTrabajador). The constructor takes the worker's full concept list into a
 * private candidate list, prunes it by the concept's ClaveCalculo and bruto-neto flag, and keeps a
 * copy of the current associations so Cancel can restore them. The add and remove commands change
 * ConceptoSalarialTrabajador.ConceptosAsociados directly, then re-raise
 * SelectableConceptosSalariales. That getter rebuilds its result on every read, leaving out the
 * concept's own code and every code already associated.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public class EditConceptosSalarialesAsociadosViewModel : DXDockingScreen, IEditConceptosSalarialesAsociadosViewModel
    {
        #region Constructor

        /// <summary>
        /// Backing list of candidates, pruned once in the constructor; the public property filters
        /// it again on each read.
        /// </summary>
        private ObservableCollection<ConceptoSalarialTrabajadorDto> selectableConceptosSalariales;
        private ConceptoSalarialTrabajadorDto selectedConceptoSalarial;
        private ConceptoSalarialTrabajadorDto asociadoSelected;

        /// <summary>
        /// Both arguments are dereferenced right away, so neither may be null, and
        /// ConceptoSalarialTrabajador.ConceptosAsociados and its ConceptoSalarialMaestro must be
        /// set for the getter to run.
        /// </summary>
        public EditConceptosSalarialesAsociadosViewModel(DatosConceptosSalarialesTrabajadorDto datosConceptosSalarialesTrabajador, ConceptoSalarialTrabajadorDto conceptoSalarialTrabajador)
        {
            ConceptoSalarialTrabajador = conceptoSalarialTrabajador;
            DatosConceptosSalarialesTrabajador = datosConceptosSalarialesTrabajador;
            SelectableConceptosSalariales = new ObservableCollection<ConceptoSalarialTrabajadorDto>(DatosConceptosSalarialesTrabajador.ConceptosSalarialesTrabajador);
            //controlar los conceptos que no se pueden seleccionar
            SelectableConceptosSalariales.Remove(ConceptoSalarialTrabajador);
            // For Ninguno or Vacaciones, the pruning removes every bruto-neto concept and every
            // concept whose own associations already include this concept's code.
            if (ConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.Ninguno || ConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.Vacaciones)
            {
                //control por si ya estan asociados a BrutoNeto
                foreach (ConceptoSalarialTrabajadorDto concepto in SelectableConceptosSalariales.Where(x => x.BrutoNetoTrabajador.HasValue).ToList())
                {
                    selectableConceptosSalariales.Remove(concepto);
                }
                //control por si ya el concepto esta asociado a otros conceptos
                foreach (ConceptoSalarialTrabajadorDto concepto in SelectableConceptosSalariales.Where(x => x.ConceptosAsociados.Any(c => c.ConceptoSalarialMaestro.Codigo == ConceptoSalarialTrabajador.ConceptoSalarialMaestro.Codigo)).ToList())
                {
                    selectableConceptosSalariales.Remove(concepto);
                }              
            }
            else
            {
                //control para los campos de bruto neto que no se pueden seleccionar
                if (ConceptoSalarialTrabajador.BrutoNetoTrabajador.HasValue)// bruto neto
                    foreach (ConceptoSalarialTrabajadorDto concepto in SelectableConceptosSalariales.Where(x => x.BrutoNetoTrabajador.HasValue).ToList())
                    {
                        //control por si ya el concepto esta asociado
                        if (concepto.ConceptosAsociados != null && concepto.ConceptosAsociados.Any(x => x.ConceptoSalarialMaestro != null && ConceptoSalarialTrabajador.ConceptoSalarialMaestro != null
                        && x.ConceptoSalarialMaestro.Codigo == ConceptoSalarialTrabajador.ConceptoSalarialMaestro.Codigo))
                        {
                            selectableConceptosSalariales.Remove(concepto);
                        }
                    }
            }

            // Copied before any edit, so Cancel can put back the associations as they were when
            // the dialog opened.
            OriginalConceptosSalariales = new ObservableCollection<ConceptoSalarialTrabajadorDto>(ConceptoSalarialTrabajador.ConceptosAsociados);
            SelectedConceptoSalarial = SelectableConceptosSalariales.FirstOrDefault();
            // This sweep runs on the remaining backing list whatever the ClaveCalculo, with null
            // checks the earlier branches lack.
            LimpiarConceptoNoSelectable();

        }

        /// <summary>
        /// Del listado de conceptos seleccionables quita los que ya tienen asociado el concepto
        /// </summary>
        private void LimpiarConceptoNoSelectable()
        {
            for (int i = 0; i < selectableConceptosSalariales.Count; i++)
            {
                //si el concepto ya esta asociado no se selecciona
                ConceptoSalarialTrabajadorDto concepto = selectableConceptosSalariales[i];
                // RemoveAt(i--) keeps the index on the item that shifts down. With items at 0, 1
                // and 2, removing index 1 sets i to 0, the loop raises it to 1, and the former
                // item 2 is checked next.
                if (concepto != null && concepto.ConceptosAsociados != null && concepto.ConceptosAsociados.Any(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.Equals(ConceptoSalarialTrabajador.ConceptoSalarialMaestro.Codigo)))
                    selectableConceptosSalariales.RemoveAt(i--);
            }
        }

        #endregion

        #region Properties
        public ConceptoSalarialTrabajadorDto ConceptoSalarialTrabajador { get; private set; }
        public ConceptoSalarialTrabajadorDto AsociadoSelected
        {
            get
            {
                return asociadoSelected;
            }
            set
            {
                asociadoSelected = value;
                NotifyOfPropertyChange(() => AsociadoSelected);
            }
        }

        public DatosConceptosSalarialesTrabajadorDto DatosConceptosSalarialesTrabajador { get; private set; }

        /// <summary>
        /// Returns a fresh collection on each read. For example, if the associated codes are 5 and
        /// 7 and the own code is 3, the exclusion set is {5, 7, 3}, and only candidates with other
        /// codes come back.
        /// </summary>
        public ObservableCollection<ConceptoSalarialTrabajadorDto> SelectableConceptosSalariales
        {
            get
            {
                IList<int> codigosSeleccionados = ConceptoSalarialTrabajador.ConceptosAsociados.Select(c => c.ConceptoSalarialMaestro.Codigo).ToList();
                if (!codigosSeleccionados.Contains(ConceptoSalarialTrabajador.ConceptoSalarialMaestro.Codigo))
                {
                    codigosSeleccionados.Add(ConceptoSalarialTrabajador.ConceptoSalarialMaestro.Codigo);
                }
                // Because a new collection is built each time, the UI reflects a change only after
                // NotifyOfPropertyChange for this property is raised.
                return new ObservableCollection<ConceptoSalarialTrabajadorDto>(selectableConceptosSalariales.Where(c => !codigosSeleccionados.Contains(c.ConceptoSalarialMaestro.Codigo)).ToList());
            }
            set
            {
                if (Equals(value, selectableConceptosSalariales))
                    return;
                selectableConceptosSalariales = value;
                NotifyOfPropertyChange(() => SelectableConceptosSalariales);
            }
        }

        public ConceptoSalarialTrabajadorDto SelectedConceptoSalarial
        {
            get
            {
                // With nothing chosen, this falls back to the first selectable item without
                // storing it, so the add command still has a target. It is null only when no
                // candidates are left.
                if (selectedConceptoSalarial == null)
                    return SelectableConceptosSalariales.FirstOrDefault();
                return selectedConceptoSalarial;
            }
            set
            {
                if (Equals(value, selectedConceptoSalarial))
                    return;
                selectedConceptoSalarial = value;
                NotifyOfPropertyChange(() => SelectedConceptoSalarial);
            }
        }

        private ObservableCollection<ConceptoSalarialTrabajadorDto> OriginalConceptosSalariales { get; set; }
        #endregion

        #region Commands
        public void Accept()
        {
            // Associations were already changed in place while the dialog was open, so accepting
            // only closes it with a true result.
            TryClose(true);
        }

        public void Cancel()
        {
            // Replaces the edited association list with the copy taken in the constructor, which
            // discards adds and removes made in this dialog.
            ConceptoSalarialTrabajador.ConceptosAsociados = OriginalConceptosSalariales;
            TryClose(false);
        }

        public void AddConceptoSalarialAsociado()
        {
            // A duplicate is detected by master concept code, not by reference.
            if (SelectedConceptoSalarial == null || ConceptoSalarialTrabajador.ConceptosAsociados.Any(x => x.ConceptoSalarialMaestro.Codigo == SelectedConceptoSalarial.ConceptoSalarialMaestro.Codigo))
                return;
            ConceptoSalarialTrabajador.ConceptosAsociados.Add(SelectedConceptoSalarial);
            NotifyOfPropertyChange(() => SelectableConceptosSalariales);
            // The previous selection is now filtered out of the list, so selection moves to the
            // first remaining candidate.
            SelectedConceptoSalarial = SelectableConceptosSalariales.FirstOrDefault();

            ConceptoSalarialTrabajador.SetHasChanges(true);

        }

        public void AddTodosConceptoSalarialAsociado()
        {
            // The loop walks a snapshot returned by the getter, so each add can change
            // ConceptosAsociados without disturbing the enumeration. Every pass goes through the
            // same duplicate check as a single add.
            foreach (ConceptoSalarialTrabajadorDto itemConceptoTrabajador in SelectableConceptosSalariales)
            {
                SelectedConceptoSalarial = itemConceptoTrabajador;
                AddConceptoSalarialAsociado();
            }
            NotifyOfPropertyChange<ObservableCollection<ConceptoSalarialTrabajadorDto>>(() => SelectableConceptosSalariales);
            SelectedConceptoSalarial = SelectableConceptosSalariales.FirstOrDefault();

            // When every candidate has been added, the list is empty and SelectedConceptoSalarial
            // is null, so the null check guards this call.
            if (SelectedConceptoSalarial != null)
                SelectedConceptoSalarial.SetHasChanges(true);

        }

        public void RemoveConceptoSalarialAsociado()
        {
            RemoveConceptoSalarialAsociado(AsociadoSelected);

            // The selection in the associated list is cleared only while associations remain.
            if (ConceptoSalarialTrabajador.ConceptosAsociados != null && ConceptoSalarialTrabajador.ConceptosAsociados.Count > 0)
            {
                AsociadoSelected = null;
            }
        }

        private void RemoveConceptoSalarialAsociado(ConceptoSalarialTrabajadorDto selectedConcepto)
        {
            if (selectedConcepto == null)
                return;
            // The item is matched by master code rather than by reference, so a selected item that
            // is an equal-coded copy still removes the stored entry. An unknown code leaves the
            // list unchanged.
            ConceptoSalarialTrabajadorDto conceptoToDelete = ConceptoSalarialTrabajador.ConceptosAsociados.FirstOrDefault(x => x.ConceptoSalarialMaestro.Codigo == selectedConcepto.ConceptoSalarialMaestro.Codigo);
            if (conceptoToDelete == null)
                return;
            ConceptoSalarialTrabajador.ConceptosAsociados.Remove(conceptoToDelete);
            NotifyOfPropertyChange(() => SelectableConceptosSalariales);
        }

        #endregion
    }
}
