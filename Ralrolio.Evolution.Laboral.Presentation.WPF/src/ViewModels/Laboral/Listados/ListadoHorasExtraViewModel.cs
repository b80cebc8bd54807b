/*
 * Builds the overtime report. The workers ticked in the inherited worker grid and a whole-month
 * range are passed to the listing service, and the workers of its result become the report source.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The overtime hours of the ticked workers' variations, month by month between the initial
    /// and final months.
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoHorasExtras")]
    public class ListadoHorasExtraViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public ListadoHorasExtraViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            SetReportName("ListadoHorasExtraReport");
            MostrarCheckTrabajadoresBaja = true;
        }

        public override object GetReportDataSource()
        {
            // With no final period, only the initial period's month is listed, from its first day
            // to its end.
            var listado = ListadoService.ObtenerListadoHorasExtra(Trabajadores.Where(t => t.IsSelected).ToList(),
                PeriodoInicial.StartOfMonth(), (PeriodoFinal ?? PeriodoInicial).EndOfMonth());
            // A null result, a null worker list or an empty one all give null; otherwise the
            // worker list is returned, not the result that wraps it.
            return listado?.Trabajadores == null || listado.Trabajadores.Count == 0 ? null : listado.Trabajadores;
        }
    }
}
