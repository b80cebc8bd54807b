/*
 * Builds the IRPF-rate report. The workers ticked in the inherited worker grid and the year of the
 * initial period are passed to the listing service, and its rows become the report source. The
 * regularisation causes are read from the service on first read and then cached.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The IRPF rate of each month of the year of the initial period for the ticked workers, with
    /// the regularisation causes the rates refer to.
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoPorcentajesIRPF")]
    public class ListadoPorcentajeIRPFViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        private IList<CausaRegularizacionImporteIrpfCalculadoDto> causasRegularizacion;

        public ListadoPorcentajeIRPFViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            SetReportName("ListadoPorcentajeIRPFReport");
            MostrarCheckTrabajadoresBaja = true;
        }

        public IList<CausaRegularizacionImporteIrpfCalculadoDto> CausasRegularizacion =>
            causasRegularizacion ??= ListadoService.GetCausasRegularizacion();

        public override object GetReportDataSource()
        {
            // Only the year is passed, so every initial period in the same year gives the same
            // rows.
            var filas = ListadoService.GetPorcentajeIRPF(Trabajadores.Where(t => t.IsSelected).ToList(), PeriodoInicial.Year);
            return filas.Count == 0 ? null : filas;
        }
    }
}
