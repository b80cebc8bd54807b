/*
 * Builds the month-by-month IRPF listing on top of the accumulated-IRPF list screen. The base
 * class supplies the company, centre, year, worker list, Service and RunWithLoading, and
 * AcumuladoIRPFService is added for stored accumulations. ListarEmpresa and ListarTrabajador each
 * collect the stored accumulations for the relevant worker ids in SelectedEjercicio and pass them,
 * with SelectedPeriodo, to the service's listing builders. The result is published through
 * Listados, whose setter raises the change notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The detail of the workers' accumulated IRPF: the company, centre and year chosen as in the
    /// accumulated-IRPF list, the listing of the whole company or of the chosen worker (its total
    /// and one per record), month by month, limited to the chosen period (the whole year when none).
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoDetallesAcumuladosTrabajadores")]
    public class ListadoAcumuladoIRPFViewModel : ListAcumuladoIRPFViewModel
    {
        /// <summary>
        /// This is the cache behind Periodos. It stays null until the first read and is never
        /// reset, so the periods are fetched from the service at most once per instance.
        /// </summary>
        private IList<TipoPeriodoDto> periodos;
        private IList<ListadosAcumuladosIRPFTrabajadorDto> listados;

        public ListadoAcumuladoIRPFViewModel
        (
            ITrabajadorService service,
            IEventAggregator eventAggregator,
            IEmpresaLaboralService empresaLaboralService,
            IEmpresaService empresaService,
            ILayoutService layoutService,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            IWindowManager windowManager,
            IRalrolioSuperAdminProvider superAdminProvider,
            IAcumuladoIRPFService acumuladoIRPFService
        ) : base(service, eventAggregator, empresaLaboralService, empresaService, layoutService, ralrolioAuthenticationProvider, windowManager, superAdminProvider)
        {
            AcumuladoIRPFService = acumuladoIRPFService;
        }

        private IAcumuladoIRPFService AcumuladoIRPFService { get; }

        /// <summary>
        /// Null entries from the service are filtered out before caching. An empty result is cached
        /// as well, since ??= tests only for null, not for an empty list.
        /// </summary>
        public IList<TipoPeriodoDto> Periodos => periodos ??= ((ITrabajadorService)Service).GetAllTiposPeriodo().Where(p => p != null).ToList();

        public TipoPeriodoDto SelectedPeriodo { get; set; }

        public TrabajadorListDto SelectedTrabajador { get; set; }

        /// <summary>
        /// This is the only flag in the worker listing call that the user can change. It starts
        /// true, so extra payments are included unless it is switched off.
        /// </summary>
        public bool IncluirPagasExtras { get; set; } = true;

        public IList<ListadosAcumuladosIRPFTrabajadorDto> Listados
        {
            get => listados;
            set
            {
                listados = value;
                // The notification is raised on every assignment, even when the same list is
                // assigned again, so bindings are told to re-read Listados after each listing run.
                NotifyOfPropertyChange(() => Listados);
            }
        }

        /// <summary>The stored accumulations of the year of the worker's records.</summary>
        private ObservableCollection<AcumuladoIRPFDto> Acumulados(IEnumerable<int> idsTrabajadores) =>
            new ObservableCollection<AcumuladoIRPFDto>(idsTrabajadores.SelectMany(id => AcumuladoIRPFService.GetDatosAcumuladoIRPF(id, SelectedEjercicio)).SelectMany(d => d.Acumulados));

        public void ListarEmpresa()
        {
            // Without a company or a worker list, the method returns and Listados keeps its
            // previous value.
            if (SelectedEmpresa == null || ListTrabajadores == null) return;
            // The company listing is always a single DTO built from the accumulations of every
            // worker in ListTrabajadores. An empty worker list still makes one builder call, with
            // an empty collection of accumulations.
            Listados = RunWithLoading(() => new List<ListadosAcumuladosIRPFTrabajadorDto>
            {
                AcumuladoIRPFService.CreateListadoAcumuladosIRPFTrabajadorNewByEmpresa(SelectedEjercicio, SelectedEmpresa.NombreEmpresa, Acumulados(ListTrabajadores.Select(t => t.Id)), SelectedPeriodo)
            });
        }

        public void ListarTrabajador()
        {
            if (SelectedTrabajador == null) return;
            // The selection is copied into a local, so the lambda works with one worker
            // throughout, whatever SelectedTrabajador is later set to.
            var t = SelectedTrabajador;
            Listados = RunWithLoading(() =>
            {
                // The ByTrabajador result always sits at index 0. The entries returned by
                // GetDatosAcumuladoIRPFNew are appended after it in the order the service returns
                // them.
                var resultado = new List<ListadosAcumuladosIRPFTrabajadorDto>
                {
                    AcumuladoIRPFService.CreateListadoAcumuladosIRPFTrabajadorNewByTrabajador(SelectedEjercicio, Service.GetById(t.Id), Acumulados(new[] { t.Id }), SelectedPeriodo)
                };
                // With no centre selected, 0 is passed as the centre id. The boolean arguments are
                // positional, so the constant true values and IncluirPagasExtras must keep their
                // places to match the service's parameter order.
                resultado.AddRange(AcumuladoIRPFService.GetDatosAcumuladoIRPFNew(t.NombreEmpresa, t.CentroTrabajo, t.NombreCompleto, t.Id, SelectedCentro?.Id ?? 0, SelectedEjercicio,
                    true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true,
                    true, true, true, true, true, true, true, true, true, true, IncluirPagasExtras, SelectedPeriodo));
                return resultado;
            });
        }
    }
}
