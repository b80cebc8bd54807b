/*
 * Lists the variations of the ticked workers over a range of whole months, with the check for
 * workers that have left enabled.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The variations (days and hours, incidents) of the ticked workers between the initial and
    /// final months.
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoVariaciones")]
    public class ListadoVariacionesViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public ListadoVariacionesViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            SetReportName("ListadoVariacionesReport");
            // Shows the check bound to VisualizarTrabajadoresConFechaDeBaja; changing it rebuilds
            // the worker grid.
            MostrarCheckTrabajadoresBaja = true;
        }

        public override object GetReportDataSource()
        {
            // Whole months are used: from the start of PeriodoInicial's month to the end of
            // PeriodoFinal's, or of PeriodoInicial's when no final is set. No rows gives null,
            // which the base CreateReport turns into a ReportEmptyException.
            var variaciones = ListadoService.GetVariaciones(Trabajadores.Where(t => t.IsSelected).ToList(),
                PeriodoInicial.StartOfMonth(), (PeriodoFinal ?? PeriodoInicial).EndOfMonth());
            return variaciones.Count == 0 ? null : variaciones;
        }
    }
}
