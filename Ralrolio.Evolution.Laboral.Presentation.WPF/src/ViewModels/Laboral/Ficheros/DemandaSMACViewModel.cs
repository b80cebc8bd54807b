using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Ficheros
{
    /// <summary>
    /// The conciliation claim (SMAC) of the ticked workers' records (menu "Demanda SMAC"): the
    /// claim's data of the worker, the company and the centre, printed one per record.
    /// </summary>
    [AccessPermissionRestriction("AccesoDemanSMAC")]
    public class DemandaSMACViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public DemandaSMACViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            SetReportName("DemandaSMACReport");
            MostrarNumeroFicha = true;
            Tittle = "Demanda SMAC";
        }

        public override object GetReportDataSource()
        {
            return GetReportDataSource(null);
        }

        /// <summary>The claims of the ticked workers (of the company, centre or worker given); null when none is ticked.</summary>
        public override object GetReportDataSource(string codigoEmpresa, string codigoCentro = null, string codigoTrabajador = null)
        {
            var demandas = (Trabajadores ?? new ObservableCollection<TrabajadorListadoDto>())
                .Where(t => t.IsSelected && (codigoEmpresa == null || t.CodigoEmpresa == codigoEmpresa)
                    && (codigoCentro == null || t.CodigoCentro == codigoCentro) && (codigoTrabajador == null || t.CodigoTrabajador == codigoTrabajador))
                .Select(t => ListadoService.GetDemandaSMAC(t.Id, t.IdFichaReferida)).ToList();
            return demandas.Count == 0 ? null : demandas;
        }
    }
}
