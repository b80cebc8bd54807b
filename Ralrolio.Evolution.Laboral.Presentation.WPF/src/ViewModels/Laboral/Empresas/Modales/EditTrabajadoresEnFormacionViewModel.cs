/*
 * Shows a modal step in which the user picks which workers of a work centre take part in the
 * continuous-training bonus of a selected variation. The constructor starts GetList on a
 * background task. GetList loads the centre's workers for the variation's year, choosing the
 * service filter by matching the variation's contribution account against the centre's account
 * codes, and pre-marks workers already linked to the variation. Grid filter events keep
 * TrabajadoresFiltrados in step, so select-all only touches the visible rows. Next writes the
 * selection back into the variation's list of bonus workers, then opens the screen where values
 * are assigned per worker, and closes this one when that screen reports it saved.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas.Modales;
using Caliburn.Micro;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors;
using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Presentation.BaseViewModel;
using System.Threading.Tasks;
using System.ComponentModel;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas.Modales
{
    /// <summary>
    /// Next changes the collection of the VariacionDto received here in place, so the caller's
    /// object reflects the selection as soon as Next passes its check.
    /// </summary>
    public class EditTrabajadoresEnFormacionViewModel : DXDockingScreen, IEditTrabajadoresEnFormacionViewModel
    {
        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        /// <summary>
        /// The centre must be non-null and have a ConfiguracionSeguridadSocial, and
        /// selectedVariacion must be non-null, because GetList dereferences both. IListadoService
        /// comes from the container, while the company service passed in is handed on to the next
        /// screen.
        /// </summary>
        public EditTrabajadoresEnFormacionViewModel(CentroDto centro, VariacionDto selectedVariacion, IEmpresaLaboralService service)
        {
            this.DisplayName = Labels.SeleccioneTrabajadores;
            Centro = centro;
            ListadoService = ContainerBootstrapper.Resolve<IListadoService>();
            SelectedVariacion = selectedVariacion;
            EmpresaLaboralService = service;

            // Loading runs off the calling thread. Until it finishes, Trabajadores is an empty
            // collection and the label stays unset; the grid picks up the loaded list through the
            // change notification raised in GetList.
            Task.Run(() => { this.GetList(); });
        }

        private CentroDto Centro { get; set; }

        private IListadoService ListadoService { get; set; }

        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        private VariacionDto selectedVariacion;
        /// <summary>
        /// Raises change notification only when a different reference is assigned.
        /// </summary>
        public VariacionDto SelectedVariacion
        {
            get { return selectedVariacion; }
            set
            {
                if (value != selectedVariacion)
                {
                    selectedVariacion = value;
                    NotifyOfPropertyChange(() => SelectedVariacion);
                }
            }
        }

        /// <summary>
        /// Resolved from the container the first time Next needs it and reused afterwards.
        /// </summary>
        private IWindowManager WindowManager { get; set; }

        private ObservableCollection<TrabajadorListadoDto> trabajadores;
        public ObservableCollection<TrabajadorListadoDto> Trabajadores
        {
            get
            {
                // Created lazily so that bindings read before GetList finishes get an empty
                // collection instead of null. GetList replaces it by writing the backing field
                // directly.
                if (trabajadores == null) { trabajadores = new ObservableCollection<TrabajadorListadoDto>(); }
                return trabajadores;
            }
        }

        /// <summary>
        /// Holds the rows the grid currently shows after filtering. It stays null until a grid
        /// event sets it, and while null, select-all applies to every worker.
        /// </summary>
        private ObservableCollection<TrabajadorListadoDto> trabajadoresFiltrados;
        public ObservableCollection<TrabajadorListadoDto> TrabajadoresFiltrados
        {
            get { return trabajadoresFiltrados; }
            set { trabajadoresFiltrados = value; NotifyOfPropertyChange(() => TrabajadoresFiltrados); }
        }

        #region Propiedades Trabajadores SelectAll
        private string labelSeleccioneTrabajadores;
        public string LabelSeleccioneTrabajadores
        {
            get
            {
                return labelSeleccioneTrabajadores;
            }
            set
            {
                labelSeleccioneTrabajadores = value;
                NotifyOfPropertyChange(() => LabelSeleccioneTrabajadores);
            }
        }

        private bool gridViewTrabajadoresSelectAll;
        /// <summary>
        /// Setting this marks or unmarks every worker in the filtered list. For example, with a
        /// filter showing 3 of 10 workers, checking it selects only those 3.
        /// </summary>
        public bool GridViewTrabajadoresSelectAll
        {
            get { return gridViewTrabajadoresSelectAll; }
            set
            {
                gridViewTrabajadoresSelectAll = value;
                NotifyOfPropertyChange(() => GridViewTrabajadoresSelectAll);
                if (Trabajadores != null)
                    SetIsSelectedByFilterTrabajadores(Trabajadores, TrabajadoresFiltrados, value);
            }
        }
        #endregion

        #region Métodos Trabajadores SelectAll
        /// <summary>
        /// Membership in listaFiltrada is tested with the == operator, so filtered rows must
        /// compare equal to items of lista under that operator. A null listaFiltrada means no
        /// filter, and every item gets the value.
        /// </summary>
        public virtual void SetIsSelectedByFilterTrabajadores<TListDto>(ObservableCollection<TListDto> lista, ObservableCollection<TListDto> listaFiltrada, bool value) where TListDto : TrabajadorListadoDto
        {
            foreach (var item in lista)
            {
                if (listaFiltrada == null || listaFiltrada.Any(x => x == item))
                    item.IsSelected = value;
            }
        }
        #endregion


        /// <summary>
        /// Recogemos la información de los trabajadores
        /// </summary>
        private void GetList()
        {
            IList<TrabajadorListadoDto> trabajadoresComposite = new List<TrabajadorListadoDto>();
            // Each service call below is limited to this single centre and to the variation's
            // year.
            IList<int> centros = new List<int>() { Centro.Id };
            var codCuenCotizCont = this.Centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Contingencias, false);
            var codCuenCotizFpR = this.Centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.FormacionProfesionalRegimenGeneral, true);
            var codCuenCotizFpS = this.Centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.FormacionProfesionalRegimenespecial_delMar, true);

            // The variation's CuentaCotizacion is compared with the contingencies code, then the
            // general-regime training code, then the special-regime training code. The first match
            // sets the corresponding one of the three flags; an empty code never matches, and with
            // no match all three flags are false.
            if (!string.IsNullOrEmpty(codCuenCotizCont) && codCuenCotizCont.Equals(this.SelectedVariacion.CuentaCotizacion))
            {
                trabajadoresComposite = ListadoService.GetTrabajadores(centros, this.SelectedVariacion.Anyo, true, false, false);
            }
            else if (!string.IsNullOrEmpty(codCuenCotizFpR) && codCuenCotizFpR.Equals(this.SelectedVariacion.CuentaCotizacion))
            {
                trabajadoresComposite = ListadoService.GetTrabajadores(centros, this.SelectedVariacion.Anyo, false, true, false);
            }
            else if (!string.IsNullOrEmpty(codCuenCotizFpS) && codCuenCotizFpS.Equals(this.SelectedVariacion.CuentaCotizacion))
            {
                trabajadoresComposite = ListadoService.GetTrabajadores(centros, this.SelectedVariacion.Anyo, false, false, true);
            }
            else
            {
                trabajadoresComposite = ListadoService.GetTrabajadores(centros, this.SelectedVariacion.Anyo, false, false, false);
            }

            // Workers already linked to the variation, matched by Trabajador.Id, start out
            // selected, so reopening the step shows the earlier choice. The lambda reads
            // t.Trabajador.Id, so every linked entry needs a non-null Trabajador.
            if (SelectedVariacion.TrabajadoresBonificacionFormacionContinua != null && SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Count > 0)
            {
                foreach (var trab in trabajadoresComposite)
                {
                    if (SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Where(t => t.Trabajador.Id == trab.Id).Count() > 0)
                    {
                        trab.IsSelected = true;
                    }
                }
            }

            // Trabajadores has no setter, so the backing field is replaced and the change is
            // announced by hand.
            trabajadores = new ObservableCollection<TrabajadorListadoDto>(trabajadoresComposite);
            NotifyOfPropertyChange(() => Trabajadores);

            // Marks the previously linked ids again on the items of the published collection,
            // which wraps the same objects that the service returned.
            if (SelectedVariacion.TrabajadoresBonificacionFormacionContinua != null && SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Count > 0)
            {
                var idsTrabajadoresAgregados = SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Select(tx => tx.Trabajador.Id).ToList();

                foreach (var item in Trabajadores.Where(t => idsTrabajadoresAgregados.Contains(t.Id)))
                {
                    item.IsSelected = true;
                }
            }
            // Refreshes the count label once the initial marks are in place.
            ActualizarEtiquetas();
        }

        /// <summary>
        /// Actualizamos las etiquetas
        /// </summary>
        public void ActualizarEtiquetas()
        {
            // Both counts fall back to zero without a list. For example, 2 selected out of 5
            // workers produces the translated SeleccioneTrabajadores text followed by " (2/5)".
            var lineasCount = Trabajadores == null ? 0 : Trabajadores.Count();
            var seleccionadosCount = Trabajadores == null ? 0 : Trabajadores.Where(t => t.IsSelected).Count();

            LabelSeleccioneTrabajadores = ResourceProviderFactory.TranslateLabel("SeleccioneTrabajadores") + " (" + seleccionadosCount.ToString() + "/" + lineasCount.ToString() + ")";
        }

        public void Next()
        {           

            // At least one worker must be selected; otherwise an error message is shown and
            // nothing is changed.
            if (Trabajadores.Where(t => t.IsSelected).Count() == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.TrabajadoresError);
                return;
            }

          

            // The selection is written into the variation before the value screen is built,
            // because that screen receives the same VariacionDto and works on its list of bonus
            // workers.
            this.AsignacionTrabajadoresEnFormacion();

            if (SelectedVariacion == null)
                return;

            //Asignamos los valores para la pantalla de asignación del valor a los trabajadores
            var next = new EditTrabajadoresEnFormacionValoresViewModel(this.Centro, this.SelectedVariacion, EmpresaLaboralService);

            if (WindowManager == null)
            {
                WindowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            }

            // ShowDialog blocks until the value screen closes. Guardado then decides whether this
            // screen closes too; otherwise the user stays here with the selection already applied
            // to the variation.
            WindowManager.ShowDialog(next);
            if (next.Guardado)
            { this.TryClose(null); }
        }

        #region métodos

        /// <summary>
        /// Gestionamos el reparto de trabajadores específicos de un determinado listado.
        /// </summary>
        private void AsignacionTrabajadoresEnFormacion()
        {
            // Creates the collection on first use so that ids can be read from it and entries
            // added.
            if (SelectedVariacion.TrabajadoresBonificacionFormacionContinua == null)
                SelectedVariacion.TrabajadoresBonificacionFormacionContinua = new ObservableCollection<TrabajadorBonificacionFormacionContinuaDto>();

            // The ids are captured before any add or remove, so both passes below compare against
            // the state on entry.
            var idsTrabajadoresAgregados = SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Select(i => i.Trabajador.Id).ToList();

            // New entries copy only identifying fields from the list row into a fresh
            // TrabajadorListDto, and no Importe is set here. For example, linked ids {1,2} with
            // selected {2,3} adds 3 here and removes 1 below.
            var nuevosSeleccionados = this.Trabajadores.Where(t => t.IsSelected && !idsTrabajadoresAgregados.Contains(t.Id));
            foreach (var seleccionado in nuevosSeleccionados)
            {
                SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Add(new TrabajadorBonificacionFormacionContinuaDto()
                {
                    Trabajador = new TrabajadorListDto()
                    {
                        Id = seleccionado.Id,
                        Nombre = seleccionado.Nombre,
                        Apellido = seleccionado.Apellido,
                        SegundoApellido = seleccionado.SegundoApellido,
                        NifCif = seleccionado.NifCif,
                        NAF = seleccionado.NAF,
                        CodigoTrabajador = seleccionado.CodigoTrabajador  
                    },
                });
            }

            // Deselected workers that were linked lose their entry. Entries whose id does not
            // appear in Trabajadores are left untouched.
            var noSeleccionados = this.Trabajadores.Where(t => ((!t.IsSelected && idsTrabajadoresAgregados.Contains(t.Id))));
            foreach (var seleccionado in noSeleccionados)
            {
                // Entries with a null Trabajador are skipped, and only the first match per id is
                // removed.
                var eliminado = this.SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Where(tx => tx.Trabajador != null && tx.Trabajador.Id == seleccionado.Id).FirstOrDefault();
                if (eliminado != null)
                {
                    this.SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Remove(eliminado);
                }
            }
        }
        #endregion

        #region Propiedades Trabajadores SelectAll

        /// <summary>
        /// Both grid handlers read the visible rows through GetItemsFiltered from the GridControl
        /// that raised the event. The event source must therefore be a GridControl, or the cast
        /// throws.
        /// </summary>
        public void ListFilterChangedTrabajadores(RoutedEventArgs e)
        {
            TrabajadoresFiltrados = GetItemsFiltered<TrabajadorListadoDto>((GridControl)e.Source);
        }

        public void ListItemsSourceChangedTrabajadores(ItemsSourceChangedEventArgs e)
        {
            TrabajadoresFiltrados = GetItemsFiltered<TrabajadorListadoDto>((GridControl)e.Source);
        }

        #endregion

        

        /// <summary>
        /// Reparte el importe de la bonificación de formación continua entre los trabajadores.
        /// </summary>
        private void RecalcularRepartoFormacionContinua(object obj)
        {
            // Resynchronises the selection first, so the share is computed over the current list
            // of linked workers.
            if (SelectedVariacion != null)
            {
                AsignacionTrabajadoresEnFormacion();

                if (SelectedVariacion.TrabajadoresBonificacionFormacionContinua != null && SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Count > 0)
                {
                    // Each entry gets the total divided by the number of entries, rounded by
                    // Redondear. The remainder left by rounding goes to the last entry, so the
                    // shares add up to the total. For example, if 100 split among 3 rounds to
                    // 33.33, resto is 0.01 and the last worker gets 33.34.
                    var importe = (SelectedVariacion.BonificacionFormacionContinua.Safe() / SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Count).Redondear();
                    var resto = SelectedVariacion.BonificacionFormacionContinua.Safe() - (importe * SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Count);
                    foreach (var x in SelectedVariacion.TrabajadoresBonificacionFormacionContinua)
                    {
                        x.Importe = importe;

                        // The last entry is recognised by its position, using IndexOf.
                        if (SelectedVariacion.TrabajadoresBonificacionFormacionContinua.IndexOf(x) == SelectedVariacion.TrabajadoresBonificacionFormacionContinua.Count() - 1)
                        {
                            x.Importe += resto;
                        }
                    }
                }

            }
        }
    }
}
