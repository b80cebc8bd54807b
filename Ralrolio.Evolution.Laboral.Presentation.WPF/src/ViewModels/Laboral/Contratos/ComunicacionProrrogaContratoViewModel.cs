using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Contratos
{
    /// <summary>
    /// The communication of the contract extensions of a month: the extensions starting in the
    /// month of PeriodoInicial are listed, and the ticked ones are written into the contracts folder
    /// of the preferences, as the filled-in notice forms (one PDF) or as the employment office's
    /// XML file.
    /// </summary>
    [AccessPermissionRestriction("AccesoGeneracionProrrogasContrato")]
    public class ComunicacionProrrogaContratoViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public ComunicacionProrrogaContratoViewModel(IListadoService listadoService, IPreferenciaService preferenciaService,
            IContratoTrabajoService contratoTrabajoService)
            : base(listadoService, preferenciaService)
        {
            ContratoTrabajoService = contratoTrabajoService;
            MostrarNumeroFicha = true;
            Tittle = "Comunicación de prórrogas de contrato";
        }

        private IContratoTrabajoService ContratoTrabajoService { get; set; }

        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            return ListadoService.GetTrabajadoresConProrroga(centros, PeriodoInicial);
        }

        /// <summary>
        /// One row per extension: two extensions of a worker in the month are two rows.
        /// </summary>
        protected override bool ContainTrabajador(ObservableCollection<TrabajadorListadoDto> trabajadores, TrabajadorListadoDto t)
        {
            return trabajadores.Any(tr => tr.IdFichaReferida == t.IdFichaReferida && tr.FechaInicioVto == t.FechaInicioVto);
        }

        /// <summary>
        /// The contracts folder of the preferences; it must exist.
        /// </summary>
        public override string GetRuta()
        {
            return CarpetaExistente(PreferenciaService.GetPreferenciasComun()?.RutaContratos);
        }

        public void GenerarPdf()
        {
            EscribirFicheroSeleccionados("Prorrogas_", ".pdf", (trabajadores, ruta) => ContratoTrabajoService.GenerarNotificacionProrrogaPdf(trabajadores, ruta));
        }

        public void GenerarXml()
        {
            EscribirFicheroSeleccionados("Prorrogas_", ".xml", (trabajadores, ruta) =>
            {
                ContratoTrabajoService.GenerarNotificacionProrrogaXML(trabajadores, ruta);
                return ruta;
            });
        }
    }
}
