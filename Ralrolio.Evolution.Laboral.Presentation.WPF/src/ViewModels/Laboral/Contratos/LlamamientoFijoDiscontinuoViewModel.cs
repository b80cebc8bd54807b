using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Contratos
{
    /// <summary>
    /// The call-up of fixed-discontinuous workers: the records in service in the month of
    /// PeriodoInicial are listed, the user gives each ticked one the dates of its call-up and
    /// whether it joins the activity, and the call-ups are written into the contracts folder of the
    /// preferences as the communication form (one PDF) or as the employment office's XML file,
    /// which takes only the fixed-discontinuous contracts.
    /// </summary>
    [AccessPermissionRestriction("AccesoLlamamientoFijoDiscontinuo")]
    public class LlamamientoFijoDiscontinuoViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public LlamamientoFijoDiscontinuoViewModel(IListadoService listadoService, IPreferenciaService preferenciaService,
            IContratoTrabajoService contratoTrabajoService)
            : base(listadoService, preferenciaService)
        {
            ContratoTrabajoService = contratoTrabajoService;
            MostrarNumeroFicha = true;
            Tittle = "Llamamiento fijos discontinuos";
        }

        private IContratoTrabajoService ContratoTrabajoService { get; set; }

        /// <summary>
        /// One row per record: each record is called up on its own dates.
        /// </summary>
        protected override bool ContainTrabajador(ObservableCollection<TrabajadorListadoDto> trabajadores, TrabajadorListadoDto t)
        {
            return trabajadores.Any(tr => tr.IdFichaReferida == t.IdFichaReferida);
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
            EscribirFicheroSeleccionados("Llamamientos_", ".pdf", (trabajadores, ruta) => new ContratoTrabajoHelper(ContratoTrabajoService).GenerarLlamamientoPDF(trabajadores, ruta, CultureCode));
        }

        public void GenerarXml()
        {
            EscribirFicheroSeleccionados("Llamamientos_", ".xml", (trabajadores, ruta) => new ContratoTrabajoHelper(ContratoTrabajoService).GenerarLLamamientoXML(trabajadores, ruta));
        }
    }
}
