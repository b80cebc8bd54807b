/*
 * Computes, lists, saves and deletes automatic arrears rows (DatosAtrasoDto) for the workers
 * picked in the inherited company, centre and worker grids. The user sets a calculation period, an
 * accrual month, a criterion, a percentage, a motive and other options, and several setters keep
 * these values consistent and clear results that no longer match. Refresh checks the dates, then
 * asks IDatosAtrasoService to compute rows for the selected workers. Save and DeleteItems act only
 * on the selected rows, and both then publish a CalculoNominaDtoMessage through one event
 * aggregator shared by every instance. GetReportDataSource hands the selected rows to the report
 * set in the constructor.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.ViewModels;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros;
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ralrolio.Evolution.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages.Operations;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using DevExpress.Xpf.Core;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Core.Domain.Exceptions;
using DevExpress.Data.Filtering;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System.Threading.Tasks;
using DevExpress.Xpf.Grid;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Nominas
{
     /// <summary>
     /// The class carries the AccesoAtrasosAutomaticos permission key, and the base class supplies
     /// Trabajadores, TipoCargaTrabajadores and the other members used below.
     /// </summary>
     [AccessPermissionRestriction("AccesoAtrasosAutomaticos")]
    public class CalculoAtrasosAutomaticosViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        /// <summary>
        /// The field is static, so every instance of this view model shares one aggregator once it
        /// has been resolved.
        /// </summary>
        private static IEventAggregator eventAggregator;

        /// <summary>
        /// Resolves IEventAggregator from the container on first read and returns the cached
        /// instance after that; SendCalculoNominaMessage is the only user in this class.
        /// </summary>
        public static IEventAggregator EventAggregator
        {
            get
            {
                if (eventAggregator == null)
                {
                    eventAggregator = ContainerBootstrapper.Resolve<IEventAggregator>();
                }

                return eventAggregator;
            }
        }
        

        /// <summary>
        /// The services are stored before InitializeChild runs, because InitializeChild reads
        /// ConceptosSalarialesService to fill the concept list.
        /// </summary>
        public CalculoAtrasosAutomaticosViewModel(
            IListadoService listadoService,
            IConceptosSalarialesService conceptosSalarialesService,
            IDatosAtrasoService datosAtrasoService)
            : base(listadoService)
        {
            ConceptosSalarialesService = conceptosSalarialesService;
            DatosAtrasoService = datosAtrasoService;
            SetReportName("ListadoAtrasosReport");
            // This has to stay last: InitializeChild calls GetConceptosSalarialesMaestrosNoFijos,
            // which needs the assignments above.
            InitializeChild();
        }
        private IConceptosSalarialesService ConceptosSalarialesService {get;set;}

        private IDatosAtrasoService DatosAtrasoService { get; set; }

        #region Properties

        private CriterioDeCalculoEnum selectedCriterioDeCalculo;
        /// <summary>
        /// Only Importe and Precio allow an increase percentage. Any other criterion clears
        /// PorcentajeAIncrementar, which also clears the percentage on every concept. Choosing
        /// Importe or Precio turns the Abonar flag off instead. IsEnablePorcentaje is notified
        /// because its value comes from this property.
        /// </summary>
        public CriterioDeCalculoEnum SelectedCriterioDeCalculo
        {
            get { return selectedCriterioDeCalculo; }
            set
            {
                if (value != selectedCriterioDeCalculo)
                {
                    selectedCriterioDeCalculo = value;
                    NotifyOfPropertyChange("SelectedCriterioDeCalculo");
                    if (value != CriterioDeCalculoEnum.Importe && value != CriterioDeCalculoEnum.Precio)
                    {
                        PorcentajeAIncrementar = null;
                    }
                    else
                    {
                        AbonarConceptosSalarialesNoExistentesConAnterioridad = false;
                    }
                    NotifyOfPropertyChange(() => IsEnablePorcentaje);
                }
            }
        }

        /// <summary>
        /// Starts at 1. It is sent unchanged to both GetAtrasosAutomaticos and
        /// SaveOrUpdateAtrasosAutomaticos.
        /// </summary>
        private int numero = 1;
        public int Numero
        {
            get
            {
                return numero;
            }
            set
            {
                if (value != numero)
                {
                    numero = value;
                    NotifyOfPropertyChange("Numero");
                }
            }
        }

        private decimal? porcentajeAIncrementar;
        /// <summary>
        /// A new value is copied into every concept in ConceptosIncluirExcluir before the change is
        /// announced. For example, 2.5 sets each concept's PorcentajeIncremento to 2.5, and null
        /// clears it on all of them.
        /// </summary>
        public decimal? PorcentajeAIncrementar
        {
            get { return porcentajeAIncrementar; }
            set
            {
                if (porcentajeAIncrementar != value)
                {
                    porcentajeAIncrementar = value;
                    ModifyPorcentajesOfList();
                    NotifyOfPropertyChange("PorcentajeAIncrementar");
                }
            }
        }

        /// <summary>
        /// Does nothing when the list is null or empty. Otherwise it overwrites any percentage
        /// already set on an individual concept.
        /// </summary>
        private void ModifyPorcentajesOfList()
        {
            if(ConceptosIncluirExcluir != null && ConceptosIncluirExcluir.Count >0 )
            {
                for (int i = 0; i < ConceptosIncluirExcluir.Count; i++)
                {
                    ConceptosIncluirExcluir[i].PorcentajeIncremento = PorcentajeAIncrementar;
                }
            }
        }

        private PorcentajeIRPFAtrasoEnum selectedPorcentajeIRPF;
        public PorcentajeIRPFAtrasoEnum SelectedPorcentajeIRPF
        {
            get { return selectedPorcentajeIRPF; }
            set
            {
                if (value != selectedPorcentajeIRPF)
                {
                    selectedPorcentajeIRPF = value;
                    NotifyOfPropertyChange("SelectedPorcentajeIRPF");
                }
            }
        }

        /// <summary>
        /// Follows the same rule as the SelectedCriterioDeCalculo setter: true only for Importe or
        /// Precio.
        /// </summary>
        public bool IsEnablePorcentaje
        {
            get { return this.SelectedCriterioDeCalculo == CriterioDeCalculoEnum.Importe || this.SelectedCriterioDeCalculo == CriterioDeCalculoEnum.Precio; }
        }

        private DateTime fechaDeControl;
        public DateTime FechaDeControl
        {
            get { return fechaDeControl; }
            set
            {
                if (fechaDeControl != value)
                {
                    fechaDeControl = value;
                    NotifyOfPropertyChange("FechaDeControl");
                }
            }
        }

        private decimal? recargo;
        public decimal? Recargo
        {
            get { return recargo; }
            set
            {
                if (value != recargo)
                {
                    recargo = value;
                    NotifyOfPropertyChange("Recargo");
                }
            }
        }

        private bool calcularBonificaciones;
        public bool CalcularBonificaciones
        {
            get { return calcularBonificaciones; }
            set
            {
                if (value != calcularBonificaciones)
                {
                    calcularBonificaciones = value;
                    NotifyOfPropertyChange("CalcularBonificaciones");
                }
            }
        }

        private bool calcularPrestacion;
        public bool CalcularPrestacion
        {
            get { return calcularPrestacion; }
            set
            {
                if (value != calcularPrestacion)
                {
                    calcularPrestacion = value;
                    NotifyOfPropertyChange("CalcularPrestacion");
                }
            }
        }

        private bool cotizacionACargoEmpresa;
        public bool CotizacionACargoEmpresa
        {
            get
            {
                return cotizacionACargoEmpresa;
            }
            set
            {
                if (cotizacionACargoEmpresa != value)
                {
                    cotizacionACargoEmpresa = value;
                    NotifyOfPropertyChange("CotizacionACargoEmpresa");
                }
            }
        }

        private DateTime periodoDeCalculoDesde;
        public DateTime PeriodoDeCalculoDesde
        {
            get { return periodoDeCalculoDesde; }
            set
            {
                if (periodoDeCalculoDesde != value)
                {
                    periodoDeCalculoDesde = value;
                    // Writes the backing field directly, which skips the Hasta setter's checks.
                    // This moves Hasta into Desde's year and keeps its month and day. For example,
                    // a Hasta in May of the following year becomes May of Desde's year. A Hasta
                    // that now falls before Desde is caught later by Validate.
                    periodoDeCalculoHasta = periodoDeCalculoHasta.AddYears(PeriodoDeCalculoDesde.Year - periodoDeCalculoHasta.Year); 
                    NotifyOfPropertyChange("PeriodoDeCalculoDesde");
                    NotifyOfPropertyChange(() => PeriodoDeCalculoHasta);
                    // PeriodoInicial is not declared in this class; it follows Desde, moved to the
                    // start of its month.
                    PeriodoInicial = periodoDeCalculoDesde.StartOfMonth();
                    // A new calculation year can change the IRPF option, and it throws away rows
                    // computed with the old dates.
                    EjercicioOrPeriodoDevengoChanged();
                }
            }
        }

        private DateTime periodoDeCalculoHasta;
        public DateTime PeriodoDeCalculoHasta
        {
            get { return periodoDeCalculoHasta; }
            set
            {
                // Values that fall outside Desde's year, or that are not strictly after Desde, are
                // dropped with no message and no notification. For example, a Hasta equal to Desde
                // is ignored.
                if (periodoDeCalculoHasta != value && value.Year == periodoDeCalculoDesde.Year
                    && value > periodoDeCalculoDesde)
                {
                    periodoDeCalculoHasta = value;
                    NotifyOfPropertyChange("PeriodoDeCalculoHasta");
                }
            }
        }

        private DateTime periodoDeDevengo;
        public DateTime PeriodoDeDevengo
        {
            // The getter always returns StartOfMonth of the stored value, so Validate and the
            // service calls see the month start, not the day that was picked.
            get { return periodoDeDevengo.StartOfMonth(); }
            set
            {
                if (periodoDeDevengo != value)
                {
                    periodoDeDevengo = value;
                    // FechaDeControl follows the accrual month by writing its field directly; the
                    // explicit notification below updates the bound control.
                    fechaDeControl = value.EndOfMonth();
                    NotifyOfPropertyChange(() => FechaDeControl);
                    NotifyOfPropertyChange("PeriodoDeDevengo");
                    EjercicioOrPeriodoDevengoChanged();
                }
            }
        }

        private PorcentajeIRPFAtrasoEnum selectedPorcentajeIRPFAplicar;
        public PorcentajeIRPFAtrasoEnum SelectedPorcentajeIRPFAplicar
        {
            get { return selectedPorcentajeIRPFAplicar; }
            set
            {
                if (value != selectedPorcentajeIRPFAplicar)
                {
                    selectedPorcentajeIRPFAplicar = value;
                    NotifyOfPropertyChange("SelectedPorcentajeIRPFAplicar");
                }
            }
        }

        private MotivoAtrasoEnum selectedMotivo;
        public MotivoAtrasoEnum SelectedMotivo
        {
            get { return selectedMotivo; }
            set
            {
                if (value != selectedMotivo)
                {
                    selectedMotivo = value;
                    NotifyOfPropertyChange("SelectedMotivo");
                }
            }
        }

        private bool calcularTrabajadoresEnBaja;
        /// <summary>
        /// Turning this on loads every worker (Trabajadores) and turning it off loads only
        /// TrabajadoresEnAlta. UpdateTrabajadores then reloads the grid, and ObtenerTrabajadores
        /// uses the same flag to choose its date range.
        /// </summary>
        public bool CalcularTrabajadoresEnBaja
        {
            get { return calcularTrabajadoresEnBaja; }
            set
            {
                if (value != calcularTrabajadoresEnBaja)
                {
                    calcularTrabajadoresEnBaja = value;
                    TipoCargaTrabajadores = value
                                                ? TipoCargaTrabajadores.Trabajadores
                                                : TipoCargaTrabajadores.TrabajadoresEnAlta;
                    UpdateTrabajadores();
                    NotifyOfPropertyChange("CalcularTrabajadoresEnBaja");
                }
            }
        }


        private bool abonarConceptosSalarialesNoExistentesConAnterioridad;
        public bool AbonarConceptosSalarialesNoExistentesConAnterioridad
        {
            get { return abonarConceptosSalarialesNoExistentesConAnterioridad; }
            set
            {
                if (value != abonarConceptosSalarialesNoExistentesConAnterioridad)
                {
                    abonarConceptosSalarialesNoExistentesConAnterioridad = value;
                    NotifyOfPropertyChange("AbonarConceptosSalarialesNoExistentesConAnterioridad");
                }
            }
        }

        private bool descontarAtrasosAnteriores;
        public bool DescontarAtrasosAnteriores
        {
            get { return descontarAtrasosAnteriores; }
            set
            {
                if (value != descontarAtrasosAnteriores)
                {
                    descontarAtrasosAnteriores = value;
                    NotifyOfPropertyChange("DescontarAtrasosAnteriores");
                }
            }
        }

        /// <summary>
        /// Starts as true, so NoIncluirImportesNegativos is sent as true unless the user unchecks
        /// it.
        /// </summary>
        private bool noIncluirImportesNegativos = true;
        public bool NoIncluirImportesNegativos
        {
            get { return noIncluirImportesNegativos; }
            set
            {
                if (value != noIncluirImportesNegativos)
                {
                    noIncluirImportesNegativos = value;
                    NotifyOfPropertyChange("NoIncluirImportesNegativos");
                }
            }
        }


        private IDictionary<CriterioDeCalculoEnum, string> criteriosDeCalculo;
        /// <summary>
        /// Built once from the translated enum values and cached. Ajuste is removed, so this screen
        /// never offers it.
        /// </summary>
        public IDictionary<CriterioDeCalculoEnum, string> CriteriosDeCalculo
        {
            get
            {
                if (criteriosDeCalculo == null)
                {
                    criteriosDeCalculo = EnumExtensions.GetTranslatedValues<CriterioDeCalculoEnum>();
                    criteriosDeCalculo.Remove(CriterioDeCalculoEnum.Ajuste);
                }

                return criteriosDeCalculo;
            }
        }

        private IDictionary<PorcentajeIRPFAtrasoEnum, string> porcentajesIRPFAplicar;
        public IDictionary<PorcentajeIRPFAtrasoEnum, string> PorcentajesIRPFAplicar
        {
            get
            {
                if (porcentajesIRPFAplicar == null)
                {
                    porcentajesIRPFAplicar = EnumExtensions.GetTranslatedValues<PorcentajeIRPFAtrasoEnum>();
                }

                return porcentajesIRPFAplicar;
            }
        }

        private IDictionary<MotivoAtrasoEnum, string> motivos;
        /// <summary>
        /// Built once and cached. Adelanto is removed when the translated values contain it.
        /// </summary>
        public IDictionary<MotivoAtrasoEnum, string> Motivos
        {
            get
            {
                if (motivos == null)
                {
                    motivos = EnumExtensions.GetTranslatedValues<MotivoAtrasoEnum>();
                    if (motivos.ContainsKey(MotivoAtrasoEnum.Adelanto))
                    {
                        motivos.Remove(MotivoAtrasoEnum.Adelanto);
                    }
                }

                return motivos;
            }
        }

        private bool datosAtrasosSelectAll;
        /// <summary>
        /// There is no equality check, so setting the same value again still pushes it to every row
        /// in DatosAtrasos.
        /// </summary>
        public bool DatosAtrasosSelectAll
        {
            get { return datosAtrasosSelectAll; }
            set
            {
                datosAtrasosSelectAll = value;
                //Se modifican todos los trab. de la lista.
                //Para el resto hay que hacerlo con el filtro.
                NotifyOfPropertyChange("DatosAtrasosSelectAll");

                if (DatosAtrasos != null)
                {
                    foreach (var item in DatosAtrasos)
                    {
                        item.IsSelected = datosAtrasosSelectAll;
                    }
                }
            }
        }


        private ObservableCollection<DatosAtrasoDto> datosAtrasos;
        /// <summary>
        /// Refresh, DeleteItems and EjercicioOrPeriodoDevengoChanged replace this collection as a
        /// whole. Null means there are no results, and ValidateDatosAtraso treats that as nothing
        /// selected.
        /// </summary>
        public ObservableCollection<DatosAtrasoDto> DatosAtrasos
        {
            get { return datosAtrasos; }
            set
            {
                datosAtrasos = value;
                NotifyOfPropertyChange("DatosAtrasos");
            }
        }

       


        /// <summary>
        /// There is no change notification. The list is filled once in InitializeChild, and the
        /// same instance is passed to both service calls with whatever percentages it holds at that
        /// time.
        /// </summary>
        public ObservableCollection<ConceptoSalarialDto> ConceptosIncluirExcluir { get; set; }


        private ConceptoSalarialDto  selectedConceptoIncluirExcluir;
        public ConceptoSalarialDto SelectedConceptoIncluirExcluir
        {
            get { return selectedConceptoIncluirExcluir; }
            set
            {
                if (value != selectedConceptoIncluirExcluir)
                {
                    selectedConceptoIncluirExcluir = value;
                    NotifyOfPropertyChange("SelectedConceptoIncluirExcluir");
                }
            }
        }

        #endregion

        /// <summary>
        /// Chooses the IRPF option from Desde's year alone, even when the accrual month caused the
        /// change. If that year is the current year or later, the current-year option is chosen; an
        /// earlier year chooses the previous-year option. It also sets DatosAtrasos to null so
        /// results from old dates cannot be saved.
        /// </summary>
        private void EjercicioOrPeriodoDevengoChanged()
        {
            if (this.PeriodoDeCalculoDesde.Year >= DateTime.Now.Year)
            {
                this.SelectedPorcentajeIRPFAplicar = PorcentajeIRPFAtrasoEnum.PorcentajeIRPFEjercicioActual;
            }
            else
            {
                this.SelectedPorcentajeIRPFAplicar = PorcentajeIRPFAtrasoEnum.PorcentajeIRPFEjercicioAnterior;
            }
            DatosAtrasos = null;
        }

        #region Métodos

        /// <summary>
        /// Sets defaults on the backing fields, not through the setters. This avoids the Desde
        /// setter's year shift and its clearing of results, and the notifications at the end update
        /// the view instead.
        /// </summary>
        protected override void InitializeChild()
        {
            CalcularBonificaciones = true;
            CalcularPrestacion = true;

            // For example, if today is in June, the accrual month is June, FechaDeControl is the
            // end of June, Desde is the start of May and Hasta is the end of May. periodoInicial
            // and periodoFinal are inherited fields.
            periodoDeDevengo = DateTime.Now.StartOfMonth();
            fechaDeControl = periodoDeDevengo.EndOfMonth();

            periodoFinal = periodoDeDevengo.EndOfMonth();
            periodoDeCalculoDesde = periodoDeDevengo.AddMonths(-1).StartOfMonth();
            periodoInicial = periodoDeCalculoDesde;

            periodoDeCalculoHasta = periodoDeCalculoDesde.EndOfMonth();

            SelectedMotivo = MotivoAtrasoEnum.Atraso;
            // This runs while ConceptosIncluirExcluir is still unset, so any percentage clearing
            // done by the setter has no concepts to change.
            SelectedCriterioDeCalculo = CriterioDeCalculoEnum.RevisionSalarial;
            Numero = 1;
            SelectedPorcentajeIRPFAplicar = PorcentajeIRPFAtrasoEnum.PorcentajeIRPFEjercicioActual;
            // Loads the master concepts once. PorcentajeAIncrementar and both service calls use
            // this same list later.
            ConceptosIncluirExcluir = new ObservableCollection<ConceptoSalarialDto>(ConceptosSalarialesService.GetConceptosSalarialesMaestrosNoFijos());

            NotifyOfPropertyChange(() => PeriodoDeDevengo);
            NotifyOfPropertyChange(() => PeriodoDeCalculoDesde);
            NotifyOfPropertyChange(() => PeriodoDeCalculoHasta);

            // Companies load on a background task, so the constructor returns without waiting for
            // them.
            Task.Factory.StartNew(() =>
            {
                LoadEmpresas();
            });
        }

        
        /// <summary>
        /// Returns all selected rows, provided at least one of them has a non-empty Atrasos list.
        /// Selected rows with no Atrasos are still included. With no rows, no selection, or no
        /// Atrasos anywhere, it throws ReportEmptyException with the translated "InformeSinDatos"
        /// label.
        /// </summary>
        public override object GetReportDataSource()
        {
            if (DatosAtrasos != null && DatosAtrasos.Count > 0)
            {
                var lines = DatosAtrasos.Where(x => x.IsSelected == true).ToList();
                if (lines != null && lines.Count > 0)
                {
                    if (lines.Any(x => x.Atrasos != null && x.Atrasos.Count > 0))
                    {
                        return lines;
                    }
                }
            }

            throw new ReportEmptyException(ResourceProviderFactory.TranslateLabel("InformeSinDatos"));
        }

        /// <summary>
        /// The table argument is not used; printing goes through the base Print with the report
        /// name set in the constructor.
        /// </summary>
        public override void Print(TableView table)
        {
            base.Print();
        }

    protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
    {
        // When workers on leave are included, the search covers the whole calculation period.
        // Otherwise it covers only the accrual month, from FirstDayOfMonth to EndOfMonth.
        var fIni = CalcularTrabajadoresEnBaja ? PeriodoDeCalculoDesde : PeriodoDeDevengo.FirstDayOfMonth();
        var fFin = CalcularTrabajadoresEnBaja ? PeriodoDeCalculoHasta : PeriodoDeDevengo.EndOfMonth();

        var trabajadores = RunWithLoading(() => ListadoService.GetTrabajadores(centros, fIni, fFin));
        // TrabajadoresFiltrados is replaced with the same list that is returned.
        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListadoDto>(trabajadores);
        return trabajadores;
    }

        /// <summary>
        /// Runs the base checks first, then three date rules in order. The first rule that fails
        /// shows its message and returns false. Desde equal to Hasta is allowed.
        /// </summary>
        public override bool Validate()
        {
            var isValid = base.Validate();
            if (isValid)
            {
                if (PeriodoDeCalculoDesde > PeriodoDeCalculoHasta)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.FechaDesdeMenorFechaHasta, MessageBoxImage.Warning);
                    return false;
                }
                else if (PeriodoDeCalculoDesde.Year != PeriodoDeCalculoHasta.Year)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.FechasMismoEjercicio, MessageBoxImage.Warning);
                    return false;
                }
                else if (PeriodoDeDevengo < PeriodoDeCalculoHasta)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.FechaDistribucionHastaMenorFechaDevengo);
                    return false;
                }
                
            }
            return isValid;
        }

        /// <summary>
        /// Used by Save and DeleteItems. It passes only when the base checks pass and at least one
        /// row is selected.
        /// </summary>
        public bool ValidateDatosAtraso()
        {
            var isValid = base.Validate();
            if (isValid)
            {
                if( DatosAtrasos == null || DatosAtrasos.Where(x=>x.IsSelected).Count() == 0)
                {
                    DisplayMessagesHelper.ShowMessageBox(Labels.Error, Labels.AtrasosError, MessageBoxImage.Warning);
                    return false;
                }
                
            }
            return isValid;
        }

        /// <summary>
        /// Each rebuild creates new row objects, so the edit listeners must be attached again after
        /// it. If validation fails, the old results are cleared.
        /// </summary>
        public override void Refresh()
        {
            if (Validate())
            {
                var datosAtrasos = RunWithLoading(() => GetDatosAtrasos());
                DatosAtrasos = new ObservableCollection<DatosAtrasoDto>(datosAtrasos);
                InitListenerAtrasos();
            }
            else
            {
                DatosAtrasos = null;
            }
        }

        /// <summary>
        /// Una fila cuyas líneas de atraso se editan queda seleccionada, para que Guardar la recoja.
        /// </summary>
        private void InitListenerAtrasos()
        {
            foreach (var datoAtraso in DatosAtrasos)
            {
                // Each handler captures its own row, so an edit selects the row it belongs to and
                // no other.
                var fila = datoAtraso;
                foreach (var atraso in fila.Atrasos)
                    atraso.PropertyChanged += (sender, e) => fila.IsSelected = true;
            }
        }

        /// <summary>
        /// Only the workers checked in the inherited grid are sent, together with every calculation
        /// setting on the screen and the shared concept list.
        /// </summary>
        private IList<DatosAtrasoDto> GetDatosAtrasos()
        {
            var datosAtrasos = DatosAtrasoService.GetAtrasosAutomaticos(Trabajadores.Where(x => x.IsSelected).ToList(),
                                                    PeriodoDeDevengo, Numero,
                                                    PeriodoDeCalculoDesde, PeriodoDeCalculoHasta, FechaDeControl,
                                                    SelectedMotivo, SelectedCriterioDeCalculo, ConceptosIncluirExcluir,
                                                    AbonarConceptosSalarialesNoExistentesConAnterioridad,
                                                    DescontarAtrasosAnteriores, NoIncluirImportesNegativos,
                                                    SelectedPorcentajeIRPFAplicar).ToList();
            // The rows keep the screen's other settings, as SaveOrUpdateAtrasosAutomaticos sets them.
            foreach (var datoAtraso in datosAtrasos)
            {
                datoAtraso.Recargo = Recargo;
                datoAtraso.CalcularBonificaciones = CalcularBonificaciones;
                datoAtraso.CalcularPrestacion = CalcularPrestacion;
                datoAtraso.CotizacionACargoEmpresa = CotizacionACargoEmpresa;
            }
            return datosAtrasos;
        }

        /// <summary>
        /// Handles each selected row on its own. Rows that fail validation show their Error text
        /// and are skipped, and the loop goes on. Saved rows are deselected. Refresh then rebuilds
        /// the list, which also runs Validate again. The notification appears only if something was
        /// saved, but the message is published in every case.
        /// </summary>
        public override void Save()
        {
            if (ValidateDatosAtraso())
            {
                if (DatosAtrasos.Where(x => x.IsSelected).ToList().Count() > 0)
                {
                    var refresh = false;

                    foreach (var datoAtraso in DatosAtrasos.Where(x => x.IsSelected == true))
                    {
                        // CheckBeforeSave has already called Validate, so the Validate call right
                        // after it gives the same result for an unchanged row.
                        if (!CheckBeforeSave(datoAtraso))
                        {
                            DisplayMessagesHelper.ShowMessageBox("Error", datoAtraso.Error, MessageBoxImage.Warning);
                        }

                        datoAtraso.Validate();
                        if (datoAtraso.IsValid)
                        {
                            // A stored row whose Atrasos lines carry changes is deleted by Id
                            // first, so the save that follows writes it again.
                            if (!datoAtraso.IsNew && datoAtraso.Atrasos != null && datoAtraso.Atrasos.Count > 0)
                            {
                                if (datoAtraso.Atrasos.Any(x => x.HasChanges))
                                {
                                    DatosAtrasoService.Delete(datoAtraso.Id);
                                }
                            }

                            // The remote path sends the matching selected worker and the screen
                            // settings, not the edited row. The worker is looked up among the
                            // selected workers by Id, so a row whose worker is no longer selected
                            // passes null. The local path saves the row object directly.
                            if (InitHelper.ShouldUseRemoteServices)
                            {
                                RunWithLoading(() => DatosAtrasoService.SaveOrUpdateAtrasosAutomaticos(
                                			Trabajadores.Where(x => x.IsSelected && x.Id == datoAtraso.Trabajador.Id).FirstOrDefault() , PeriodoDeDevengo, Numero,
                                                    PeriodoDeCalculoDesde, PeriodoDeCalculoHasta, FechaDeControl,
                                                    SelectedMotivo, SelectedCriterioDeCalculo, ConceptosIncluirExcluir,
                                                    AbonarConceptosSalarialesNoExistentesConAnterioridad,
                                                    DescontarAtrasosAnteriores, NoIncluirImportesNegativos,
                                                    SelectedPorcentajeIRPFAplicar, Recargo,
                                                    CalcularBonificaciones, CalcularPrestacion,
                                                    CotizacionACargoEmpresa));
                            }
                            else
                            {
                                RunWithLoading(() => DatosAtrasoService.SaveOrUpdate(datoAtraso));
                            }

                            datoAtraso.IsSelected = false;
                            refresh = true;
                        }
                    }

                    //Forzamos el listado para que recargue los porcentajes de impuestos, etc.
                    Refresh();
                    if (refresh)
                    {
                        DisplayMessagesHelper.ShowNotificationCustom(Labels.AtrasosGuardados);
                    }
                    SendCalculoNominaMessage();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation first, then deletes each selected row by Id, one service call per
        /// row.
        /// </summary>
        public override void DeleteItems()
        {
            if (ValidateDatosAtraso())
            {
                if (DatosAtrasos.Where(x => x.IsSelected).ToList().Count() > 0
                    && DisplayMessagesHelper.ShowMessageConfirmation(Labels.DeseaEliminarElementosSeleccionados)
                    )
                {
                    var refresh = false;
                    // Rows are collected first and removed after the loop, because removing from
                    // DatosAtrasos while the Where query enumerates it would throw.
                    IList<DatosAtrasoDto> toRemove = new List<DatosAtrasoDto>();
                    foreach (var datoAtraso in DatosAtrasos.Where(x => x.IsSelected))
                    {
                        RunWithLoading(() => DatosAtrasoService.Delete(datoAtraso.Id));
                        toRemove.Add(datoAtraso);
                    }
                    foreach (var item in toRemove)
                    {
                        DatosAtrasos.Remove(item);
                        refresh = true;
                    }

                    // The copy makes the DatosAtrasos property itself raise a change, in addition
                    // to the collection's own remove events.
                    DatosAtrasos = new ObservableCollection<DatosAtrasoDto>(DatosAtrasos.ToList());

                    if (refresh)
                    {
                        DisplayMessagesHelper.ShowNotificationCustom(Labels.AtrasosEliminados);
                    }
                    SendCalculoNominaMessage();
                }
            }
        }

        /// <summary>
        /// Validates the row and returns its IsValid flag. On false, Save shows datoAtraso.Error.
        /// </summary>
        private bool CheckBeforeSave(DatosAtrasoDto datoAtraso)
        {
            datoAtraso.Validate();
            return datoAtraso.IsValid;
        }

        /// <summary>
        /// The message carries a null payload and is published on the UI thread through the shared
        /// aggregator after every Save or DeleteItems that gets past its checks.
        /// </summary>
        private void SendCalculoNominaMessage()
        {
            EventAggregator.PublishOnUIThread(new CalculoNominaDtoMessage(null));
        }
        #endregion
    }
}
