using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The pay register by sex: for each group (department, category, job or tariff group) of the
    /// ticked workers, the number of men and women and their salaries and salary and non-salary
    /// supplements of the pay documents chosen between the initial and final months.
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoRetributivo")]
    public class ListadoRegistroRetributivoViewModel : ListadoDetalleNominaViewModel
    {
        public ListadoRegistroRetributivoViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            SetReportName("ListadoRegistroRetributivoReport");
            IncluirPagaExtra = true;
        }

        public TipoCategoriaDepartamento SelectedTipoAgrupacion { get; set; }

        public Dictionary<TipoCategoriaDepartamento, string> TiposAgrupacion => EnumExtensions.GetTranslatedValues<TipoCategoriaDepartamento>();

        public override Dictionary<string, object> GetReportParameters()
        {
            return new Dictionary<string, object>();
        }

        public override object GetReportDataSource()
        {
            var filas = ListadoService.GetDatosListadoDesgregacionPorSexo(CentrosSeleccionados, Seleccionados, IncluirNomina, IncluirPagaExtra, IncluirFiniquito,
                IncluirAtrasoDevengado, IncluirAtrasoCalculado, TipoDatosListadoEnum.TipoDatosListado_RegistroRetributivoSexo, PeriodoInicial.StartOfMonth(),
                (PeriodoFinal ?? PeriodoInicial).EndOfMonth(), IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, IncluirBonusCalculado, IncluirBonusDevengado,
                SelectedTipoSecuencia, SelectedTipoAgrupacion);
            return filas == null || filas.Count == 0 ? null : filas;
        }
    }
}
