/*
 * Builds and edits state FLC settlements. The company grid comes from IFLCService, filtered by the
 * chosen payment form, and is reloaded whenever that form changes. ClickCrearFLC validates, then
 * has the service create the settlements of each ticked company for the settlement period, with
 * the chosen inclusions and late-payment rate. It then refreshes the list for the chosen company
 * and year and shows what was created. SelectedEmpresa and Ejercicio each reload that list, while
 * NuevoFLC and GuardarFLC work on SelectedFLC, the settlement being edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Impresos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Impresos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Impresos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Impresos;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The state FLC (construction labour foundation) settlement (menu "Modelo FLC estatal"): the
    /// companies whose centres pay the FLC are listed by payment form; for the ticked ones the
    /// settlements of the period are worked out from their payslips and saved, and shown in the
    /// result screen. The settlements of the chosen company and year are listed, and one may be
    /// added by hand for one of its contribution accounts and saved.
    /// </summary>
    [AccessPermissionRestriction("AccesoModeloFLCEstatal")]
    public class ModeloFLCEstatalViewModel : FiltroGridEmpresaViewModel
    {
        private FormaPagoFLCEnum? selectedFormaPago;
        private DateTime periodoLiquidacionDesde;
        private DateTime periodoLiquidacionHasta;
        private decimal tipoFueraDePlazo;
        /// <summary>
        /// Payslips are included by default; arrears, bonus and complementary payments are not.
        /// </summary>
        private bool incluirNominas = true;
        private bool incluirAtrasos;
        private bool incluirBonus;
        private bool incluirComplementarias;
        private EmpresaLaboralListadoDto selectedEmpresa;
        /// <summary>
        /// Defaults to the current year of the machine clock.
        /// </summary>
        private int ejercicio = DateTime.Now.Year;
        private IList<FLCCreadoDto> flcCreados;
        private FLCCreadoDto selectedFLC;
        private IList<InfoCCCDeCentrosDto> cccs;

        public ModeloFLCEstatalViewModel(IListadoService listadoService, IPreferenciaService preferenciaService, IFLCService flcService)
            : base(listadoService, preferenciaService)
        {
            FLCService = flcService;
            // Called after FLCService is assigned, because loading the companies goes through
            // ObtenerEmpresas, which uses it.
            InitializeChild();
        }

        private IFLCService FLCService { get; set; }

        public IList<FormaPagoFLCEnum> FormasPago
        {
            // Builds a fresh list of every enum value on each read.
            get { return Enum.GetValues(typeof(FormaPagoFLCEnum)).Cast<FormaPagoFLCEnum>().ToList(); }
        }

        /// <summary>No payment form lists every company that pays the FLC.</summary>
        public FormaPagoFLCEnum? SelectedFormaPago
        {
            get { return selectedFormaPago; }
            // Reloads the companies right after the change, so the grid matches the payment form
            // shown.
            set { selectedFormaPago = value; NotifyOfPropertyChange(() => SelectedFormaPago); LoadEmpresas(); }
        }

        public DateTime PeriodoLiquidacionDesde
        {
            get { return periodoLiquidacionDesde; }
            set { periodoLiquidacionDesde = value; NotifyOfPropertyChange(() => PeriodoLiquidacionDesde); }
        }

        public DateTime PeriodoLiquidacionHasta
        {
            get { return periodoLiquidacionHasta; }
            set { periodoLiquidacionHasta = value; NotifyOfPropertyChange(() => PeriodoLiquidacionHasta); }
        }

        public decimal TipoFueraDePlazo
        {
            get { return tipoFueraDePlazo; }
            set { tipoFueraDePlazo = value; NotifyOfPropertyChange(() => TipoFueraDePlazo); }
        }

        public bool IncluirNominas
        {
            get { return incluirNominas; }
            set { incluirNominas = value; NotifyOfPropertyChange(() => IncluirNominas); }
        }

        public bool IncluirAtrasos
        {
            get { return incluirAtrasos; }
            set { incluirAtrasos = value; NotifyOfPropertyChange(() => IncluirAtrasos); }
        }

        public bool IncluirBonus
        {
            get { return incluirBonus; }
            set { incluirBonus = value; NotifyOfPropertyChange(() => IncluirBonus); }
        }

        public bool IncluirComplementarias
        {
            get { return incluirComplementarias; }
            set { incluirComplementarias = value; NotifyOfPropertyChange(() => IncluirComplementarias); }
        }

        /// <summary>The company whose settlements of the year are listed.</summary>
        public EmpresaLaboralListadoDto SelectedEmpresa
        {
            get { return selectedEmpresa; }
            // Setting the company or the year reloads FLCCreados at once; with no company the list
            // becomes null.
            set { selectedEmpresa = value; NotifyOfPropertyChange(() => SelectedEmpresa); CargarFLCCreados(); }
        }

        public int Ejercicio
        {
            get { return ejercicio; }
            set { ejercicio = value; NotifyOfPropertyChange(() => Ejercicio); CargarFLCCreados(); }
        }

        public IList<FLCCreadoDto> FLCCreados
        {
            get { return flcCreados; }
            set { flcCreados = value; NotifyOfPropertyChange(() => FLCCreados); }
        }

        public FLCCreadoDto SelectedFLC
        {
            get { return selectedFLC; }
            set { selectedFLC = value; NotifyOfPropertyChange(() => SelectedFLC); }
        }

        /// <summary>The contribution accounts of the company's open centres, offered for a settlement made by hand.</summary>
        public IList<InfoCCCDeCentrosDto> CCCs
        {
            get { return cccs; }
            set { cccs = value; NotifyOfPropertyChange(() => CCCs); }
        }

        /// <summary>
        /// Overridden empty; this screen sets itself up in InitializeChild, called from the
        /// constructor.
        /// </summary>
        protected override void Initialize()
        {
        }

        protected override void InitializeChild()
        {
            // The settlement period defaults to the current month.
            PeriodoLiquidacionDesde = DateTime.Now.StartOfMonth();
            PeriodoLiquidacionHasta = PeriodoLiquidacionDesde.EndOfMonth();
            LoadEmpresas();
        }

        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            return FLCService.GetEmpresas(SelectedFormaPago);
        }

        private void CargarFLCCreados()
        {
            FLCCreados = SelectedEmpresa == null ? null : FLCService.GetFLCCreadosOfEmpresa(SelectedEmpresa.IdEmpresaOriginal, Ejercicio);
        }

        /// <summary>
        /// Needs at least one ticked company and a period whose start is not after its end; equal
        /// dates pass. Each failure shows its own message and returns false.
        /// </summary>
        public override bool Validate()
        {
            if (Empresas == null || !Empresas.Any(e => e.IsSelected))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.SeleccioneEmpresas);
                return false;
            }
            if (PeriodoLiquidacionDesde > PeriodoLiquidacionHasta)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.PeriodoInicialMenorPeriodoFinal);
                return false;
            }
            return true;
        }

        /// <summary>Works out and saves the settlements of the ticked companies, and shows them.</summary>
        public void ClickCrearFLC()
        {
            if (!Validate()) return;
            var creados = new List<FLCCreadoDto>();
            RunWithLoading(() =>
            {
                // The ticked companies are copied with ToList before the loop. Each company's
                // created settlements are added to one list that is shown afterwards.
                foreach (var empresa in Empresas.Where(e => e.IsSelected).ToList())
                {
                    creados.AddRange(FLCService.CreateFLC(empresa, PeriodoLiquidacionDesde, PeriodoLiquidacionHasta, TipoFueraDePlazo,
                        IncluirNominas, IncluirAtrasos, IncluirBonus, IncluirComplementarias));
                }
            });
            // Refreshes the saved list for the chosen company and year before the modal result
            // window opens; that company need not be among those just created.
            CargarFLCCreados();
            ContainerBootstrapper.Resolve<IWindowManager>().ShowDialog(new ModeloFLCEstatalResultadoViewModel(creados));
        }

        /// <summary>A new settlement of the chosen company, for this month and its first account.</summary>
        public void NuevoFLC()
        {
            if (SelectedEmpresa == null) return;
            // Fills CCCs with the company's accounts for the editor, then replaces SelectedFLC
            // with a new settlement from the service. Nothing is saved until GuardarFLC.
            CCCs = FLCService.GetAllCCC(SelectedEmpresa.IdEmpresaOriginal);
            SelectedFLC = FLCService.CreateFLC(SelectedEmpresa.IdEmpresaOriginal);
        }

        public void GuardarFLC()
        {
            if (SelectedFLC == null) return;
            // Contributions are recalculated on the edited object before saving. The object
            // returned by the service then replaces it, and the list is reloaded.
            SelectedFLC.CalculaCuotas();
            SelectedFLC = RunWithLoading(() => FLCService.SaveFLCCreado(SelectedFLC));
            CargarFLCCreados();
        }
    }
}
