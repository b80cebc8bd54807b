/*
 * Builds the staff-movement report. For each company's ticked centres, the listing service is
 * called once with the company, the centre, the initial period and the three movement switches,
 * all of which start on. Each call's result becomes one report row.
 */
using System.Linq;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The staff movements (hirings, leaves, leaves of absence) of each ticked centre in the month
    /// of the initial period, with the centre's head counts.
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoMovimientosPersonal")]
    public class ListadoMovimientoPersonalViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public ListadoMovimientoPersonalViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            SetReportName("ListadoMovimientoPersonalReport");
            Altas = Bajas = Excedencias = true;
        }

        public bool Altas { get; set; }

        public bool Bajas { get; set; }

        public bool Excedencias { get; set; }

        public override object GetReportDataSource()
        {
            // All companies are walked, and those with no ticked centre add no row. The final
            // period is not used here.
            var movimientos = Empresas.SelectMany(e => e.Centros.Where(c => c.IsSelected)
                .Select(c => ListadoService.GetMovimientoPersonal(e, c, PeriodoInicial, Altas, Bajas, Excedencias))).ToList();
            return movimientos.Count == 0 ? null : movimientos;
        }

        public override object GetReportDataSource(string codigoEmpresa, string codigoCentro = null, string codigoTrabajador = null)
        {
            // Limits the rows to the company with the given code and, when a centre code is given,
            // to that centre as well. The worker code is not used.
            var movimientos = Empresas.Where(e => e.CodigoEmpresa == codigoEmpresa).SelectMany(e => e.Centros.Where(c => c.IsSelected && (codigoCentro == null || c.CodigoCentro == codigoCentro))
                .Select(c => ListadoService.GetMovimientoPersonal(e, c, PeriodoInicial, Altas, Bajas, Excedencias))).ToList();
            return movimientos.Count == 0 ? null : movimientos;
        }
    }
}
