using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Contratos
{
    /// <summary>
    /// The contract extensions of a month: the records whose contract (or last extension) expires
    /// in the month of PeriodoInicial are listed, the user gives each ticked one its months, days,
    /// contract key and indicators, and Save adds the next extension to each.
    /// </summary>
    [AccessPermissionRestriction("AccesoGeneracionProrrogasContrato")]
    public class GeneracionProrrogaContratoViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public GeneracionProrrogaContratoViewModel(IListadoService listadoService, IPreferenciaService preferenciaService,
            IContratoTrabajoService contratoTrabajoService)
            : base(listadoService, preferenciaService)
        {
            ContratoTrabajoService = contratoTrabajoService;
            MostrarNumeroFicha = true;
            Tittle = "Generación de prórrogas de contrato";
        }

        private IContratoTrabajoService ContratoTrabajoService { get; set; }

        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            return ListadoService.GetEmpresasCentrosConFechaBaja(TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_SinFechaDeVencimiento, PeriodoInicial);
        }

        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            return ListadoService.GetTrabajadoresConFechaBaja(centros, TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_SinFechaDeVencimiento, PeriodoInicial);
        }

        /// <summary>
        /// One row per record: each record gets its own extension.
        /// </summary>
        protected override bool ContainTrabajador(ObservableCollection<TrabajadorListadoDto> trabajadores, TrabajadorListadoDto t)
        {
            return trabajadores.Any(tr => tr.IdFichaReferida == t.IdFichaReferida);
        }

        /// <summary>
        /// The companies depend on the month, so a new month reloads them (and their workers).
        /// </summary>
        protected override void OnPeriodoChanged()
        {
            LoadEmpresas();
        }

        public override void Save()
        {
            var seleccionados = (Trabajadores ?? new ObservableCollection<TrabajadorListadoDto>()).Where(t => t.IsSelected).ToList();
            if (seleccionados.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.NoSeleccionadoNingunTrabajador);
                return;
            }
            RunWithLoading(() => ContratoTrabajoService.GenerarProrroga(seleccionados));
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ProcesoFinalizado);
            LoadEmpresas();
        }
    }
}
