/*
 * Prints, for the month of PeriodoInicial, a summary of working-day hours for each ticked worker.
 * CreateReportEmpresaCentroTrabajador gets the records grouped by worker from ListadoService. It
 * builds one report per non-empty group through the base CreateReport, with that worker's company,
 * centre and personal data as parameters. It then appends every group's pages to one document.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Reports;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The monthly record of working hours of each ticked worker (the month of the initial period),
    /// one summary a worker as the worker screen prints it.
    /// </summary>
    [AccessPermissionRestriction("AccesoRegistroJornadas")]
    public class ListadoRegistroDeJornadasViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public ListadoRegistroDeJornadasViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            // The report resolved by CreateReport once for every worker.
            SetReportName("ListadoRegistroResumenHorasJornada");
        }

        /// <summary>
        /// One summary a worker of the company, centre or worker given (all ticked when none), its
        /// pages joined.
        /// </summary>
        protected override ReportBase CreateReportEmpresaCentroTrabajador(EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null, TrabajadorListadoDto trabajador = null, string cultureCode = "")
        {
            // Company and centre are matched by code and the worker by IdFichaReferida; with no
            // arguments every ticked worker stays.
            var seleccionados = Trabajadores.Where(t => t.IsSelected
                && (empresa == null || t.CodigoEmpresa == empresa.CodigoEmpresa)
                && (centro == null || t.CodigoCentro == centro.CodigoCentro)
                && (trabajador == null || t.IdFichaReferida == trabajador.IdFichaReferida)).ToList();
            // An empty report whose document is created first, so its Pages can take each worker's
            // pages. With no records it stays without pages.
            var report = new ReportBase();
            report.CreateDocument();
            // Empty groups are skipped, since each group is read through its first record.
            foreach (var registros in ListadoService.GetRegistrosResumenHorasJornadaEncapsulado(seleccionados, PeriodoInicial.StartOfMonth()).Where(r => r.Count > 0))
            {
                var primero = registros[0];
                // The group's worker is looked up among the selected rows by IdTrabajador; First
                // throws if none matches.
                var listado = seleccionados.First(t => t.Id == primero.IdTrabajador);
                // NAF and the weekly hours come from the first record. They stay null when its
                // Trabajador, Ficha or contract data is missing; the other values go through Safe.
                var parametros = new Dictionary<string, object>
                {
                    { "RazonSocial", listado.NombreEmpresa.Safe() }, { "CIFNIF", listado.CifEmpresa.Safe() }, { "CodigoEmpresa", listado.CodigoEmpresa.Safe() },
                    { "CCC", listado.CCC.Safe() }, { "CodigoCentro", listado.CodigoCentro.Safe() }, { "NombreCentro", listado.NombreCentro.Safe() },
                    { "CodigoTrabajador", listado.CodigoTrabajador.Safe() }, { "NombreTrabajador", listado.NombreCompleto.Safe() }, { "NIF", listado.NifCif.Safe() },
                    { "NAF", primero.Trabajador?.NAF.Safe() }, { "NumHorasSemana", primero.Ficha?.DatosContrato?.HorasTrabajoSemana }, { "Periodo", PeriodoInicial.StartOfMonth() }
                };
                report.Pages.AddRange(CreateReport(ReportName, parametros, registros, cultureCode).Pages);
            }
            return report;
        }
    }
}
