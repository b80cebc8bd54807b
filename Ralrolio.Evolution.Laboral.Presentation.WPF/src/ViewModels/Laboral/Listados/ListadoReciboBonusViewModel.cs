/*
 * Reuses the arrears-receipt screen for bonuses. It keeps the month period, the Numero filter,
 * printing and file writing, and swaps the four lookups for their bonus versions, so companies,
 * centres, workers, receipts and files all come from bonus calls. The constructor differs only in
 * Tittle, which also changes the prefix of the printed file names.
 */
using System.Collections.Generic;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// Bonus receipts of a month (of one bonus number or all), as the arrears receipts.
    /// </summary>
    [AccessPermissionRestriction("AccesoRecibosBonus")]
    public class ListadoReciboBonusViewModel : ListadoReciboAtrasoViewModel
    {
        public ListadoReciboBonusViewModel(IListadoService listadoService, INominasService nominasService,
            IPreferenciaService preferenciaService, IAsesorDeskService asesorDeskService)
            : base(listadoService, nominasService, preferenciaService, asesorDeskService)
        {
            Tittle = "Recibo de bonus";
        }

        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            // Here Numero is the bonus number; null lists every bonus of the month.
            return ListadoService.GetEmpresasCentrosConBonus(PeriodoInicial, Numero);
        }

        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            return ListadoService.GetTrabajadoresConBonus(centros, PeriodoInicial, Numero, VisualizarTrabajadoresConFechaDeBaja);
        }

        protected override IList<NominaDto> ObtenerRecibos(IList<TrabajadorListadoDto> trabajadores)
        {
            return ListadoService.GetDatosReciboBonus(trabajadores, PeriodoInicial, SelectedTipoImpresion, Numero, NumeroCopias);
        }

        protected override string CrearFichero(TrabajadorListadoDto trabajador, string ruta)
        {
            // As with the arrears file, the range is the whole month of PeriodoInicial.
            return NominasService.CrearFicheroDeBonus(trabajador, PeriodoInicial, PeriodoInicial.EndOfMonth(), ruta);
        }
    }
}
