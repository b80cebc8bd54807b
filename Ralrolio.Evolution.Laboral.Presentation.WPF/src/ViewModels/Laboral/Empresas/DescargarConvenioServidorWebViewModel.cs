/*
 * Lets the user pick one convenio from the list the web download service provides, choose which of
 * its salary concepts to bring in, and map each to a master salary concept. The constructor loads
 * the convenio list and the full master concept list. Choosing a convenio reloads its concept rows
 * and resets the master list and the free-concept flag. The bulk setters (SelectAll,
 * NumeroMensualidadesConceptosAnuales, AsignarConceptosLibres) change the current rows in place.
 * Validate turns away the states in which GetConvenioDownloader would have no convenio or no
 * selected row; that method sends the selected rows to the service.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    public class DescargarConvenioServidorWebViewModel : DescargarConvenioBaseWebViewModel, IDescargarConvenioServidorWebViewModel
    {
        public ObservableCollection<ConvenioWebListDto> convenios;
        private ConceptoSalarialWebConvenioRelacionDto selectedConcepto;
        /// <summary>
        /// Holds the full, unfiltered master list; the ConceptosMaestros getter builds a filtered
        /// copy from it on each read.
        /// </summary>
        private IList<ConceptoSalarialListDto> conceptosMaestros;
        private IList<ConceptoSalarialWebConvenioRelacionDto> conceptos;
        private bool selectAll;
        private int? numeroMensualidadesConceptosAnuales;
        private bool asignarConceptosLibres;
        private bool asignarAntiguedaACategorias;
        private DatosAntiguedadDto datosAntiguedad;
        private DatosAntiguedadData datosAntiguedadData;
        private LineaAntiguedadCategoriaDto selectedLineaAntiguedad;

        public DescargarConvenioServidorWebViewModel(IConvenioService convenioService, ICategoriaService categoriaService, IWindowManager windowManager)
            : base(convenioService)
        {
            WindowManager = windowManager;
            CategoriaService = categoriaService;

            Convenios = new ObservableCollection<ConvenioWebListDto>(ConvenioService.GetConveniosWebDownloader());
            // Conceptos is still null here, so the ConceptosMaestros getter reads null, and the
            // master list is loaded from the service.
            LoadSelectableConceptosSalariales();
            // Seniority data starts with automatic application on, but GetConvenioDownloader
            // passes it only while AsignarAntiguedaACategorias is true.
            DatosAntiguedad = new DatosAntiguedadDto
            {
                AplicarDeFormaAutomatica = true
            };
        }

        private IWindowManager WindowManager { get; set; }
        private ICategoriaService CategoriaService { get; set; }
        #region Propiedades

        public ObservableCollection<ConvenioWebListDto> Convenios
        {
            get { return this.convenios; }
            set
            {
                if (this.convenios != value)
                {
                    this.convenios = value;
                    NotifyOfPropertyChange("Convenios");
                }
            }
        }

        public override ConvenioWebListDto SelectedConvenio
        {
            get
            {
                return base.SelectedConvenio;
            }
            set
            {
                base.SelectedConvenio = value;

                // Runs on every assignment, even of the same convenio. ConceptosMaestros is
                // cleared right after so that LoadSelectableConceptosSalariales below fetches a
                // fresh master list.
                Conceptos = ConvenioService.GetConceptosSalarialConvenioRelacion(SelectedConvenio);
                ConceptosMaestros = null;
                // Writes the field rather than the property, so the free-concept assignment
                // routine does not run on the new rows; the change is then announced by hand.
                asignarConceptosLibres = false;
                NotifyOfPropertyChange(() => this.AsignarConceptosLibres);

                this.RunWithLoading(action: () => { LoadSelectableConceptosSalariales(); }, splashScreenLock: SplashScreenLock.Full);
            }
        }

        public ConceptoSalarialWebConvenioRelacionDto SelectedConcepto
        {
            get { return this.selectedConcepto; }
            set
            {
                if (this.selectedConcepto != value)
                {
                    this.selectedConcepto = value;
                    NotifyOfPropertyChange("SelectedConcepto");
                    // The filtered master list depends on the selected row, so the bound editor
                    // must re-read it.
                    NotifyOfPropertyChange(() => ConceptosMaestros);
                }
            }
        }

        public IList<ConceptoSalarialListDto> ConceptosMaestros
        {
            get
            {
                // Collects the codes already taken by rows other than the selected one. Example:
                // rows mapped to 10 and 20, with the row holding 20 selected, gives [10]; a master
                // list of {10, 20, 30} then yields {20, 30}, so the selected row can keep its own
                // code.
                var codigosConceptosSeleccionados = Conceptos != null ? Conceptos.Where(x => x.Concepto != null && (SelectedConcepto != null && SelectedConcepto.Concepto != null ? x.Concepto.Codigo != SelectedConcepto.Concepto.Codigo : true)).Select(x => x.Concepto.Codigo).ToList() : new List<int>();
                // Returns a new list on each read, or null while no master list is loaded.
                return this.conceptosMaestros != null ? this.conceptosMaestros.Where(x => !codigosConceptosSeleccionados.Contains(x.Codigo)).ToList() : this.conceptosMaestros;
            }
            set
            {
                if (this.conceptosMaestros != value)
                {
                    this.conceptosMaestros = value;
                    NotifyOfPropertyChange("ConceptosMaestros");
                }
            }
        }
        public Dictionary<ClaveCalculoConceptoSalarial, string> ClavesCalculoConceptosSalariales
        {
            get
            {
                // Queries the service on each read; nothing is cached here.
                return ConvenioService.GetClavesCalculoConceptoSalarial();
            }
        }

        public IList<ConceptoSalarialWebConvenioRelacionDto> Conceptos
        {
            get { return this.conceptos; }
            set
            {
                if (this.conceptos != value)
                {
                    this.conceptos = value;
                    NotifyOfPropertyChange("Conceptos");
                }
            }
        }
        public bool SelectAll
        {
            get
            {
                return selectAll;
            }
            set
            {
                if (selectAll != value)
                {
                    selectAll = value;
                    NotifyOfPropertyChange("SelectAll");

                    if (Conceptos != null)
                    {
                        // Sets IsSelected on every current row, so clearing the box unselects them
                        // all; nothing happens while Conceptos is null.
                        Conceptos.ToList().ForEach(x => x.IsSelected = value);
                    }
                }
            }
        }
        public int? NumeroMensualidadesConceptosAnuales
        {
            get { return numeroMensualidadesConceptosAnuales.ValueOrNull(); }
            set
            {
                if (numeroMensualidadesConceptosAnuales != value)
                {
                    numeroMensualidadesConceptosAnuales = value;
                    NotifyOfPropertyChange("NumeroMensualidadesConceptosAnuales");

                    // Only rows present now are updated. Rows loaded for a later convenio keep
                    // their own value until this property changes again.
                    ActualizarNumMensualidadesConceptosAnuales(value);
                }
            }
        }
        public bool AsignarConceptosLibres
        {
            get
            {
                return asignarConceptosLibres;
            }
            set
            {
                if (value != asignarConceptosLibres)
                {
                    asignarConceptosLibres = value;
                    NotifyOfPropertyChange("AsignarConceptosLibres");
                    // The assignment routine runs after each change of the flag, in either
                    // direction.
                    AsignarConceptosLibresConceptosSinRelacion();
                }
            }
        }

        public bool AsignarAntiguedaACategorias
        {
            get { return asignarAntiguedaACategorias; }
            set
            {
                if (value != asignarAntiguedaACategorias)
                {
                    asignarAntiguedaACategorias = value;
                    NotifyOfPropertyChange("AsignarAntiguedaACategorias");
                }
            }
        }

        public DatosAntiguedadDto DatosAntiguedad
        {
            get { return datosAntiguedad; }
            set
            {
                // Reference comparison, so only assigning the same instance is skipped.
                if (value == datosAntiguedad) return;
                datosAntiguedad = value;
                NotifyOfPropertyChange("DatosAntiguedad");
            }
        }
        public DatosAntiguedadData DatosAntiguedadData
        {
            get
            {
                if (datosAntiguedadData == null)
                {
                    // Created lazily on first read, so the getter never returns null.
                    datosAntiguedadData = new DatosAntiguedadData();
                }
                return datosAntiguedadData;
            }
            set
            {
                // The assigned value is discarded. The cache is cleared, and the next read creates
                // a new instance.
                datosAntiguedadData = null;
                NotifyOfPropertyChange("DatosAntiguedadData");
            }
        }

        public LineaAntiguedadCategoriaDto SelectedLineaAntiguedad
        {
            get { return selectedLineaAntiguedad; }
            set
            {
                if (Equals(value, selectedLineaAntiguedad)) return;
                selectedLineaAntiguedad = value;
                NotifyOfPropertyChange(() => SelectedLineaAntiguedad);
            }
        }

        #endregion

        public override bool Validate()
        {
            if (SelectedConvenio == null)
            {
                DisplayMessagesHelper.ShowMessageBoxValidation(Labels.DebeSeleccionarConvenio);
                return false;
            }

            // At least one row must be selected; an empty or all-unselected grid is rejected.
            if (Conceptos == null || Conceptos.Count == 0 || Conceptos.All(x => x.IsSelected == false))
            {
                DisplayMessagesHelper.ShowMessageBoxValidation(Labels.SeleccionarConcepto);
                return false;
            }
            return true;
        }


        protected override ConvenioMaestroDto GetConvenioDownloader()
        {
            // Only selected rows are sent, and seniority data only when the category option is on.
            return ConvenioService.GetConvenioWebDownloader(SelectedConvenio
                , Conceptos.Where(x => x.IsSelected).ToList(), AsignarAntiguedaACategorias ? DatosAntiguedad : null);
        }

        public void LoadSelectableConceptosSalariales()
        {
            // The getter returns null only while the backing list is null, so an existing master
            // list is not fetched again.
            if (ConceptosMaestros == null)
            {
                ConceptosMaestros = ConvenioService.GetConceptosSalarialesMaestroList();
            }
        }

        public void FiltrarConceptos()
        {
            // Conceptos must be loaded here. The result replaces the stored master list itself, so
            // the codes removed here stay out, including the selected row's own code, until the
            // list is reloaded on the next convenio change.
            var codigosSeleccionados = Conceptos.Where(x => x.Concepto != null).Select(x => x.Concepto.Codigo).ToList();

            if (SelectedConvenio != null && codigosSeleccionados != null && codigosSeleccionados.Count > 0)
            {
                ConceptosMaestros = new ObservableCollection<ConceptoSalarialListDto>(ConceptosMaestros.Where(x => !codigosSeleccionados.Contains(x.Codigo)));
            }
        }

        private void AsignarConceptosLibresConceptosSinRelacion()
        {
            if (Conceptos == null) return;
            // Only selected rows are considered, handled from the highest CodigoWebExterno down.
            var conceptosFilaSinRelacion = Conceptos.Where(x => x.IsSelected).OrderByDescending(x => x.CodigoWebExterno);
            foreach (var concepto in conceptosFilaSinRelacion)
            {
                // Rebuilt on each pass so that a master concept assigned on an earlier pass is
                // excluded from later ones. Example: unmapped rows with external codes 5 and 3,
                // and free masters 901 and 902; row 5 gets 902, then row 3 gets 901.
                IList<int> codigosConceptosIncluidos = Conceptos.Where(x => x.Concepto != null).Select(x => x.Concepto.Codigo).ToList();

                if (concepto.Concepto == null)
                {
                    // Searches the full unfiltered list for the highest-coded unused master whose
                    // description contains LIBRE, in any letter case. Rows that already have a
                    // concept are left unchanged; an unmapped row stays empty when no free master
                    // is left.
                    var conceptoMaestroLibre = conceptosMaestros.Where(x => !codigosConceptosIncluidos.Contains(x.Codigo) && x.Descripcion.ToUpper().Contains("LIBRE")).OrderByDescending(x => x.Codigo).FirstOrDefault();
                    if (conceptoMaestroLibre != null)
                    {
                        concepto.Concepto = conceptoMaestroLibre;
                        // The new mapping changes which masters the filtered list excludes.
                        NotifyOfPropertyChange(() => ConceptosMaestros);
                    }
                }
            }
        }

        public void NewLineaAntiguedad(InitNewRowEventArgs args)
        {
            // Uses the grid's new-item row object, or a fresh line from the service when none
            // exists or it holds neither value, to seed the Aplicar and TipoCambio cells.
            var lineaAntiguedad = ((TableView)args.Source).NewItemRowData.Row as LineaAntiguedadCategoriaDto;
            if (lineaAntiguedad == null || (lineaAntiguedad.Aplicar == null && lineaAntiguedad.TipoCambio == null))
            {
                lineaAntiguedad = CategoriaService.NewLineaAntiguedad();
            }

            ((TableView)args.Source).Grid.SetCellValue(args.RowHandle, "Aplicar", lineaAntiguedad.Aplicar);
            ((TableView)args.Source).Grid.SetCellValue(args.RowHandle, "TipoCambio", lineaAntiguedad.TipoCambio);

        }

        public void EditConceptosIncluidos()
        {
            if (SelectedConvenio == null)
            {
                return;
            }

            // Builds the convenio from the selected rows without seniority data. The cast below
            // only succeeds if the returned object is a ConvenioDto at runtime.
            var convenio = ConvenioService.GetConvenioWebDownloader(SelectedConvenio, Conceptos.Where(x => x.IsSelected).ToList(), null);

            // Resolves the dialog from the container. The concept list and the currently selected
            // seniority line are supplied as its constructor arguments by parameter name.
            IEditConceptosSalarialesIncluidosLineasCategoriaViewModel visorDocumentos = ContainerBootstrapper.Resolve<IEditConceptosSalarialesIncluidosLineasCategoriaViewModel>(
                new ParameterOverride("selectableConceptos", ((ConvenioDto)convenio).ConceptosSalariales), new ParameterOverride("selectedLineaAntiguedad", SelectedLineaAntiguedad));
            WindowManager.ShowDialog(visorDocumentos);
        }

        private void ActualizarNumMensualidadesConceptosAnuales(int? value)
        {
            if (Conceptos == null) return;
            foreach (var concepto in Conceptos)
            {
                // Only rows of type "A" take the count; assigning null clears it on those rows.
                if (concepto.Tipo == "A") concepto.NumMensualidades = value;
            }
        }
    }
}
