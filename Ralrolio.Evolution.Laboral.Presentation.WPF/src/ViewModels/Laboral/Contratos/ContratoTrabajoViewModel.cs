/*
 * Keeps the same company, centre, worker and record cascade as the certificate screen: each
 * selection reloads the next list and clears what depends on it. Generation is enabled once a
 * record, worker and centre are chosen. It then asks for a folder, reads the record's contract
 * data, has the service write the PDF there, and opens the path the service returns.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Contratos
{
    /// <summary>
    /// The employment contract of a worker's record (menu "Contratos de trabajo - Contrat@"): the
    /// company, centre, worker and record are chosen and the contract document is generated.
    /// </summary>
    public class ContratoTrabajoViewModel : DXDockingScreen
    {
        private IList<EmpresaListDto> empresas;
        private EmpresaListDto selectedEmpresa;
        private IList<CentroListDto> centros;
        private CentroListDto selectedCentro;
        private IList<TrabajadorListDto> trabajadores;
        private TrabajadorListDto selectedTrabajador;
        /// <summary>
        /// Holds the worker's own record collection exactly as read from the worker service.
        /// </summary>
        private ObservableCollection<FichaListDto> fichas;
        private FichaListDto selectedFicha;

        public ContratoTrabajoViewModel(IWindowManager windowManager, IEventAggregator eventAggregator,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider, ITrabajadorService trabajadorService,
            IEmpresaLaboralService empresaLaboralService, IContratoTrabajoService contratoTrabajoService)
        {
            TrabajadorService = trabajadorService;
            EmpresaLaboralService = empresaLaboralService;
            ContratoTrabajoService = contratoTrabajoService;
            // Loaded off the UI thread; the worker screen waits for the list before choosing.
            Task.Run(() => Empresas = EmpresaLaboralService.GetAllEmpresas());
        }

        private ITrabajadorService TrabajadorService { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        private IContratoTrabajoService ContratoTrabajoService { get; set; }

        public IList<EmpresaListDto> Empresas
        {
            get { return empresas; }
            set { empresas = value; NotifyOfPropertyChange(() => Empresas); }
        }

        public EmpresaListDto SelectedEmpresa
        {
            get { return selectedEmpresa; }
            set
            {
                selectedEmpresa = value;
                NotifyOfPropertyChange(() => SelectedEmpresa);
                // Clearing SelectedCentro cascades through workers and records down to
                // SelectedFicha, whose setter refreshes CanGenerarContrato.
                Centros = value == null ? null : EmpresaLaboralService.GetCentrosByEmpresa(value.Id).OrderBy(x => x.Codigo).ToList();
                SelectedCentro = null;
            }
        }

        public IList<CentroListDto> Centros
        {
            get { return centros; }
            set { centros = value; NotifyOfPropertyChange(() => Centros); }
        }

        public CentroListDto SelectedCentro
        {
            get { return selectedCentro; }
            set
            {
                selectedCentro = value;
                NotifyOfPropertyChange(() => SelectedCentro);
                // Needs both a centre and a company; the service receives bare DTOs that carry
                // only their ids.
                Trabajadores = value == null || SelectedEmpresa == null ? null
                    : TrabajadorService.GetTrabajadoresByEmpresaCentro(new EmpresaDto { Id = SelectedEmpresa.Id }, new CentroDto { Id = value.Id });
                SelectedTrabajador = null;
            }
        }

        public IList<TrabajadorListDto> Trabajadores
        {
            get { return trabajadores; }
            set { trabajadores = value; NotifyOfPropertyChange(() => Trabajadores); }
        }

        public TrabajadorListDto SelectedTrabajador
        {
            get { return selectedTrabajador; }
            set
            {
                selectedTrabajador = value;
                NotifyOfPropertyChange(() => SelectedTrabajador);
                // The records come from the worker read in full by id. The first record is
                // selected automatically, so choosing a worker who has records enables generation
                // straight away.
                Fichas = value == null ? null : TrabajadorService.GetById(value.Id).Fichas;
                SelectedFicha = Fichas?.FirstOrDefault();
            }
        }

        public ObservableCollection<FichaListDto> Fichas
        {
            get { return fichas; }
            set { fichas = value; NotifyOfPropertyChange(() => Fichas); }
        }

        public FichaListDto SelectedFicha
        {
            get { return selectedFicha; }
            set
            {
                selectedFicha = value;
                NotifyOfPropertyChange(() => SelectedFicha);
                // Every change in the cascade ends in this setter, so the guard needs raising only
                // here.
                NotifyOfPropertyChange(() => CanGenerarContrato);
            }
        }

        public bool CanGenerarContrato
        {
            // A selected centre implies a selected company, since clearing the company clears the
            // centre; this is what lets GenerarContrato read SelectedEmpresa.Codigo.
            get { return SelectedFicha != null && SelectedTrabajador != null && SelectedCentro != null; }
        }

        /// <summary>
        /// Writes the contract of the chosen record as a PDF into a folder the user picks and
        /// opens it.
        /// </summary>
        public void GenerarContrato()
        {
            // The dialog is disposed by the using block, and the lambda below reads its
            // SelectedPath, so the work has to stay inside the block.
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                // The data and the PDF are produced in one loading step. The communication type is
                // always InicioBase, and the service is passed the company, centre and worker
                // codes and the record number.
                var ruta = RunWithLoading(() =>
                {
                    var datos = ContratoTrabajoService.GetDatosContrato(SelectedTrabajador.Id, SelectedFicha.Id);
                    return ContratoTrabajoService.GenerarContratoTrabajoPdf(datos, dialog.SelectedPath, SelectedEmpresa.Codigo,
                        SelectedCentro.Codigo, SelectedTrabajador.CodigoTrabajador, SelectedFicha.Numero, TipoComunicacionContratoEnum.InicioBase);
                });
                // A null or empty path from the service opens nothing and shows no message.
                if (!string.IsNullOrEmpty(ruta))
                    System.Diagnostics.Process.Start(ruta);
            }
        }
    }
}
