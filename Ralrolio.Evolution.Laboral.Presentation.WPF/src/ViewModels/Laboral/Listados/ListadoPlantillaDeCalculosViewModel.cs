/*
 * Extends the payroll summary listing with a user-defined template of calculations. The templates
 * are read once, in the constructor. When one is chosen, the report source comes from the template
 * service. It receives the inherited selections and switches, the chosen template, whether centre
 * totals are printed, and a whole-month range.
 */
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The calculations listing of a user-defined template (ListPlantillaListadoDeCalculos): the
    /// template's columns over the ticked workers' pay documents between the initial and final months.
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoPlantillaDeCalculos")]
    public class ListadoPlantillaDeCalculosViewModel : ListadoResumenNominaViewModel
    {
        public ListadoPlantillaDeCalculosViewModel(IListadoService listadoService, IPreferenciaService preferenciaService,
            IPlantillaListadoDeCalculosService plantillaListadoDeCalculosService)
            : base(listadoService, preferenciaService)
        {
            PlantillaListadoDeCalculosService = plantillaListadoDeCalculosService;
            SetReportName("ListadoPlantillaDeCalculosReport");
            // Read once here, so templates added later appear only in a new view model.
            Plantillas = plantillaListadoDeCalculosService.GetAll();
        }

        private IPlantillaListadoDeCalculosService PlantillaListadoDeCalculosService { get; set; }

        public IList<PlantillaListadoDeCalculosDto> Plantillas { get; private set; }

        public PlantillaListadoDeCalculosDto SelectedPlantilla { get; set; }

        public bool ImprimirTotalCentros { get; set; }

        public override object GetReportDataSource()
        {
            // With no template chosen, the result is null and the service is not called.
            if (SelectedPlantilla == null)
                return null;
            // With no final period, only the initial period's month is listed, from its first day
            // to its end.
            var filas = PlantillaListadoDeCalculosService.GetDatosListado(Seleccionados, CentrosSeleccionados, IncluirNomina, IncluirPagaExtra, IncluirFiniquito,
                IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedPlantilla, ImprimirNIFTrabajador, PeriodoInicial.StartOfMonth(),
                (PeriodoFinal ?? PeriodoInicial).EndOfMonth(), SelectedModoSalida, SelectedTipoSecuencia, ListadoPorFichas, ImprimirTotalCentros,
                IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, IncluirBonusCalculado, IncluirBonusDevengado);
            // A null result and an empty one both give null.
            return filas == null || filas.Count == 0 ? null : filas;
        }
    }
}
