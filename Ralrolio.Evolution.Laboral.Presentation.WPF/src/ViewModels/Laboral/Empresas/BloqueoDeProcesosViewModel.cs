using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// The payroll calculation locks: each company's centres with their locks of the period (and a row for the
    /// period where none matches it); a row ticked locked or unticked is locked or unlocked on save.
    /// </summary>
    [AccessPermissionRestriction("AccesoBloqueoProcesos")]
    public class BloqueoDeProcesosViewModel : FiltroGridEmpresaViewModel
    {
        public BloqueoDeProcesosViewModel(IListadoService listadoService, IBloqueoDeProcesosService bloqueoDeProcesosService)
            : base(listadoService)
        {
            BloqueoDeProcesosService = bloqueoDeProcesosService;
            periodoFinal = periodoInicial.EndOfMonth();
            LoadEmpresas();
        }

        private IBloqueoDeProcesosService BloqueoDeProcesosService { get; set; }

        /// <summary>
        /// The companies with their centres' locks of the period (none before the service is set, as the base's
        /// constructor loads them).
        /// </summary>
        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            if (BloqueoDeProcesosService == null)
                return null;
            return RunWithLoading(() => BloqueoDeProcesosService.GetEmpresasCentros(PeriodoInicial.StartOfMonth(), PeriodoFinal.HasValue ? PeriodoFinal.Value.EndOfMonth() : (DateTime?)null));
        }

        protected override void OnPeriodoChanged()
        {
            LoadEmpresas();
        }

        public override void Refresh()
        {
            LoadEmpresas();
        }

        public override void Save()
        {
            if (PeriodoFinal.HasValue && PeriodoFinal.Value < PeriodoInicial)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.FechaDesdeMenorFechaHasta);
                return;
            }
            var centros = Empresas == null ? new List<CentroListadoDto>() : Empresas.SelectMany(e => e.Centros).ToList();
            RunWithLoading(() => BloqueoDeProcesosService.BloquearDesbloquear(centros));
            LoadEmpresas();
            DisplayMessagesHelper.ShowNotificationCustom(Labels.BloqueoExitoso);
        }
    }
}
