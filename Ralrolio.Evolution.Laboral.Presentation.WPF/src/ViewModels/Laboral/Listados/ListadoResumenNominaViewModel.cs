/*
 * Supplies the payroll summary report with rows from ListadoService. It reuses all the selections
 * and inclusion options of the payroll detail screen it derives from, and adds only the output
 * mode.
 */
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The payroll summary of the ticked workers between the initial and final months: the payroll
    /// detail's concepts, with the workers in rows or in columns.
    /// </summary>
    [AccessPermissionRestriction("AccesoResumenNomina")]
    public class ListadoResumenNominaViewModel : ListadoDetalleNominaViewModel
    {
        public ListadoResumenNominaViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            SetReportName("ListadoResumenNominaReport");
        }

        public ModoSalidaEnum SelectedModoSalida { get; set; }

        public Dictionary<ModoSalidaEnum, string> ModosSalida => EnumExtensions.GetTranslatedValues<ModoSalidaEnum>();

        /// <summary>
        /// The summary report takes no parameters, so the detail screen's are replaced by an empty
        /// set.
        /// </summary>
        public override Dictionary<string, object> GetReportParameters()
        {
            return new Dictionary<string, object>();
        }

        public override object GetReportDataSource()
        {
            // The range runs from the start of PeriodoInicial's month to the end of
            // PeriodoFinal's, or of PeriodoInicial's when there is no final; an initial in month 3
            // with no final gives the whole of month 3.
            var filas = ListadoService.GetDatosResumenNominaDinamico(Seleccionados, CentrosSeleccionados, IncluirNomina, IncluirPagaExtra, IncluirFiniquito,
                IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, ImprimirNIFTrabajador, PeriodoInicial.StartOfMonth(),
                (PeriodoFinal ?? PeriodoInicial).EndOfMonth(), SelectedModoSalida, SelectedTipoSecuencia, ListadoPorFichas, ImprimirSoloTotales,
                IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, IncluirBonusCalculado, IncluirBonusDevengado);
            // An empty list is returned as null, the same value as no result, so callers test a
            // single case.
            return filas == null || filas.Count == 0 ? null : filas;
        }
    }
}
