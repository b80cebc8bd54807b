/*
 * Builds the days-and-hours report. The workers ticked in the inherited worker grid are passed to
 * the listing service, together with a whole-month range and the listing type chosen from the
 * translated enum values. The rows the service returns become the report source.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The days and hours of the ticked workers' payslips between the initial and final months,
    /// month by month or summed.
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoDiasHoras")]
    public class ListadoDiasYHorasViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public ListadoDiasYHorasViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            SetReportName("ListadoDiasYHorasReport");
            MostrarCheckTrabajadoresBaja = true;
        }

        public TipoListadoDiasYHorasEnum SelectedTipoListadoDiasYHoras { get; set; }

        public Dictionary<TipoListadoDiasYHorasEnum, string> TiposListadoDiasYHoras => EnumExtensions.GetTranslatedValues<TipoListadoDiasYHorasEnum>();

        public override object GetReportDataSource()
        {
            // The range always spans whole months. With no final period, the final period falls
            // back to the initial one, so an initial period of 15 March and no final period asks
            // for 1 March to the end of March.
            var filas = ListadoService.GetListadoDiasYHoras(Trabajadores.Where(t => t.IsSelected).ToList(),
                PeriodoInicial.StartOfMonth(), (PeriodoFinal ?? PeriodoInicial).EndOfMonth(), SelectedTipoListadoDiasYHoras);
            return filas.Count == 0 ? null : filas;
        }
    }
}
