/*
 * Backs an edit screen for a mass-variation template: the user picks a concept type and ticks
 * salary concepts, then validation and saving copy the ticked concepts into the template. The
 * constructor first receives the full concept list and then the template, because assigning the
 * template marks the concepts it already holds as selected in that list. Changing the type
 * refreshes the dependent properties and, for the retributive-report type, narrows the visible
 * concepts. Save runs Validate, rebuilds the template's concept list from the ticked visible
 * concepts, sets Guardado and closes the screen.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// ViewModel que gestiona la pantalla de plantilla de variación
    /// </summary>
    public class EditPlantillaVariacionViewModel : DXDockingScreen, IEditPlantillaVariacionViewModel
    {

        #region Propiedades

        /// <summary>
        /// Template being edited; SelectedTipo, TipoBaseVisibility, Validate and Save all read
        /// through it.
        /// </summary>
        PlantillaVariacionMasivaDto _plantilla;
        /// <summary>
        /// Lazily built caches behind Tipos and TiposBases, filled on first read.
        /// </summary>
        Dictionary<TipoConceptoSalarialEnum, string> tipos;
        Dictionary<TipoConceptoBasesEnum, string> tiposBases;

        /// <summary>
        /// Concepts currently shown for ticking; either all of _conceptosAll or a filtered subset
        /// of it.
        /// </summary>
        IList<ConceptoSalarialDto> _conceptos;
        IList<ConceptoSalarialDto> _conceptosAll;

        /// <summary>
        /// Listens to property changes on the template and calls back into this view model, used to
        /// refresh TipoBaseVisibility when TipoConcepto changes.
        /// </summary>
        protected readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        #endregion

        #region Propiedades Públicas

        public override string DisplayName
        {
            get
            {
                // Always returns the resource label, so a value stored through the setter is not
                // what this getter reports.
                return Resources.Labels.Plantilla;
            }
            set
            {
                base.DisplayName = value;
            }
        }

        public bool Guardado { get; set; }

        /// <summary>
        /// Templates that already exist, used only by Validate to reject a duplicate code for a new
        /// template.
        /// </summary>
        ObservableCollection<PlantillaVariacionMasivaDto> Plantillas { get; set; }
        public IPlantillaVariacionService PlantillaVariacionService { get; set; }

        public PlantillaVariacionMasivaDto Plantilla
        {
            get
            {
                return _plantilla;
            }
            set
            {
                _plantilla = value;
                this.NotifyOfPropertyChange(() => this.Plantilla);
                if (_plantilla != null)
                {
                    // A listener is registered each time a non-null template is assigned, so later
                    // changes to TipoConcepto refresh TipoBaseVisibility.
                    this.propertyChangedViewModel.AddPropertyToListen(() => this._plantilla.TipoConcepto, TipoChanged);
                    // Inicializamos las propiedades de los seleccionados
                    if (Plantilla.ConceptosSalarialesMaestros != null && Plantilla.ConceptosSalarialesMaestros.Count > 0)
                    {
                        // Marks every concept in ConceptosAll whose Codigo matches a concept
                        // already stored in the template, so the screen opens with those ticked;
                        // codes not present in ConceptosAll are ignored.
                        foreach (var concepto in Plantilla.ConceptosSalarialesMaestros)
                        {
                            var conceptoDos = ConceptosAll.Where(c => c.Codigo == concepto.Codigo).FirstOrDefault();
                            if (conceptoDos != null)
                            {
                                conceptoDos.IsSelected = true;
                            }
                        }
                    }
                }
            }
        }

        public TipoConceptoSalarialEnum SelectedTipo
        {
            get
            {
                if (Plantilla != null)
                {
                    return Plantilla.TipoConcepto;
                }
                // With no template, reads fall back to PLUS_CONVENCIO, which is one of the types
                // that enable concept selection.
                return TipoConceptoSalarialEnum.PLUS_CONVENCIO;
            }
            set
            {
                // With no template the setter does nothing, so Conceptos is only filled once a
                // template exists.
                if (Plantilla != null)
                {
                    Plantilla.TipoConcepto = value;
                    this.NotifyOfPropertyChange(() => this.SelectedTipo);
                    this.NotifyOfPropertyChange(() => this.TipoBaseVisibility);
                    this.NotifyOfPropertyChange(() => this.ConceptosEnabled);
                    if (Plantilla.TipoConcepto == TipoConceptoSalarialEnum.INFORME_RETRIBUTIVOS)
                    {
                        // For the retributive-report type only the seven concepts with codes 131
                        // through 137 are offered; the IsSelected flags on ConceptosAll are kept,
                        // since the same objects are reused.
                        Conceptos = ConceptosAll.Where(x => x.Codigo == 131 || x.Codigo == 132 || x.Codigo == 133 || x.Codigo == 134 || x.Codigo == 135 || x.Codigo == 136 || x.Codigo == 137).ToList();
                    }
                    else
                    {
                        Conceptos = ConceptosAll;
                    }
                }
            }
        }

        public bool ConceptosEnabled
        {
            get
            {
                // Four of the five offered types enable the concept list; OTROS_HABERES is the
                // only one left out, and it is also the only type that shows the base-type
                // selector.
                return SelectedTipo == TipoConceptoSalarialEnum.PLUS_CONVENCIO || SelectedTipo == TipoConceptoSalarialEnum.COMPL_PERSONAL
                    || SelectedTipo == TipoConceptoSalarialEnum.INFORME_RETRIBUTIVOS || SelectedTipo == TipoConceptoSalarialEnum.PAGA_EXTRA;
            }
        }

        public Dictionary<TipoConceptoSalarialEnum, string> Tipos
        {
            get
            {
                if (tipos == null)
                {
                    tipos = new Dictionary<TipoConceptoSalarialEnum, string>();
                    // Only five of the enum's values are offered, each with its translated text; a
                    // value absent from the translations would throw here on first access.
                    var translated = EnumExtensions.GetTranslatedValues<TipoConceptoSalarialEnum>(false);
                    this.tipos.Add(TipoConceptoSalarialEnum.PLUS_CONVENCIO, translated[TipoConceptoSalarialEnum.PLUS_CONVENCIO]);
                    this.tipos.Add(TipoConceptoSalarialEnum.COMPL_PERSONAL, translated[TipoConceptoSalarialEnum.COMPL_PERSONAL]);
                    this.tipos.Add(TipoConceptoSalarialEnum.OTROS_HABERES, translated[TipoConceptoSalarialEnum.OTROS_HABERES]);
                    this.tipos.Add(TipoConceptoSalarialEnum.INFORME_RETRIBUTIVOS, translated[TipoConceptoSalarialEnum.INFORME_RETRIBUTIVOS]);
                    this.tipos.Add(TipoConceptoSalarialEnum.PAGA_EXTRA, translated[TipoConceptoSalarialEnum.PAGA_EXTRA]);
                }

                return tipos;
            }
        }

        public Dictionary<TipoConceptoBasesEnum, string> TiposBases
        {
            get
            {
                if (tiposBases == null)
                {
                    tiposBases = new Dictionary<TipoConceptoBasesEnum, string>();
                    var translated = EnumExtensions.GetTranslatedValues<TipoConceptoBasesEnum>(false);
                    this.tiposBases.Add(TipoConceptoBasesEnum.CONCEPTO_APLICAR_TURNO, translated[TipoConceptoBasesEnum.CONCEPTO_APLICAR_TURNO]);
                    this.tiposBases.Add(TipoConceptoBasesEnum.CONCEPTO_COMO_PERCEPCION, translated[TipoConceptoBasesEnum.CONCEPTO_COMO_PERCEPCION]);
                    this.tiposBases.Add(TipoConceptoBasesEnum.CONCEPTO_COMO_DETRACCION, translated[TipoConceptoBasesEnum.CONCEPTO_COMO_DETRACCION]);
                }

                return tiposBases;
            }
        }

        public Visibility TipoBaseVisibility
        {
            get
            {
                // Visible only for OTROS_HABERES, and collapsed when there is no template.
                if (_plantilla != null && _plantilla.TipoConcepto == TipoConceptoSalarialEnum.OTROS_HABERES)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public IList<ConceptoSalarialDto> Conceptos
        {
            get
            {
                return _conceptos;
            }
            set
            {
                _conceptos = value;
                this.NotifyOfPropertyChange(() => this.Conceptos);
            }
        }

        public IList<ConceptoSalarialDto> ConceptosAll
        {
            get
            {
                return _conceptosAll;
            }
            set
            {
                _conceptosAll = value;
                this.NotifyOfPropertyChange(() => this.ConceptosAll);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="EditPlantillaVariacionViewModel"/>.
        /// </summary>
        public EditPlantillaVariacionViewModel(IList<ConceptoSalarialDto> conceptos, PlantillaVariacionMasivaDto plantilla, IPlantillaVariacionService service, ObservableCollection<PlantillaVariacionMasivaDto> plantillas)
        {
            // Must be assigned before Plantilla, because the Plantilla setter looks up concepts in
            // ConceptosAll to restore their selection.
            this.ConceptosAll = conceptos;
            this.PlantillaVariacionService = service;
            this.Plantilla = plantilla;
            this.Plantillas = plantillas;
            // Assigning SelectedTipo runs its setter, which fills Conceptos for the template's
            // current type; for example a template of type INFORME_RETRIBUTIVOS starts with only
            // the seven report concepts visible.
            this.SelectedTipo = Plantilla != null ? Plantilla.TipoConcepto : TipoConceptoSalarialEnum.PLUS_CONVENCIO;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Callback registered on the template's TipoConcepto; the changed value itself is not
        /// used.
        /// </summary>
        public void TipoChanged(object changed)
        {
            this.NotifyOfPropertyChange(() => this.TipoBaseVisibility);
        }

        #endregion

        #region DXDockingScreen

        /// <summary>
        /// Valida
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            var valid = true;

            // Only types that enable the concept list require at least one ticked visible concept;
            // this check returns at once, so its message is shown before the code and name check.
            if (this.ConceptosEnabled)
            {
                if (!Conceptos.Any(c => c.IsSelected))
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ElijaUnConcepto);
                    valid = false;
                    return valid;
                }
            }

            // Validar campos obligatorios            
            if (string.IsNullOrEmpty(Plantilla.Codigo) || string.IsNullOrEmpty(Plantilla.Nombre))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.CodigoYNombrePlantillaObligatorio);
                valid = false;
            }
            else
            {
                // Comprobar que no existe el cóodigo en la lista de plantillas
                if (this.Plantilla.IsNew)
                {
                    // Only new templates are compared against the existing list, with
                    // case-sensitive string equality; for example a new template with code "A1" is
                    // rejected when another template already uses "A1", while "a1" is accepted.
                    var plantilla = Plantillas.Any(p => p.Codigo.Equals(Plantilla.Codigo));
                    if (plantilla)
                    {
                        DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.CodigoUtilizadoXOtraPlantilla);
                        valid = false;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Guarda
        /// </summary>
        /// <returns></returns>
        public override bool Save()
        {
            // Aseguramos que este Ok
            if (Validate())
            {
                // The stored concepts are replaced entirely by the ticked concepts of the visible
                // list, so ticks on concepts hidden by the current type filter are not saved.
                Plantilla.ConceptosSalarialesMaestros.Clear();
                foreach (var concepto in this.Conceptos.Where(c => c.IsSelected))
                {
                    // Each saved entry is a new object from the service carrying only the code and
                    // description of the ticked concept.
                    var selected = this.PlantillaVariacionService.CreateConceptoPlantillaVariacionMasiva();
                    selected.Codigo = concepto.Codigo;
                    selected.Descripcion = concepto.Descripcion;
                    Plantilla.ConceptosSalarialesMaestros.Add(selected);
                }

                this.Guardado = true;
                // Cerramos nuestra pestaña
                this.TryClose(false);
            }
            // Returns Guardado rather than the validation result, so once a save has succeeded
            // this stays true on later calls even if validation fails.
            return this.Guardado;
        }
        #endregion
    }
}
