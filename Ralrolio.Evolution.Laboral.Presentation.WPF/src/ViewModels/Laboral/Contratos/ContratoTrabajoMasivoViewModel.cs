using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Contratos
{
    /// <summary>
    /// The contracts of many workers in one file (menu "Contratos de trabajo - Contrat@ masivo"):
    /// the records that start between PeriodoInicial and PeriodoFinal are listed, and the ticked
    /// ones' contract data are written as one XML file of the chosen communication into the
    /// contracts folder of the preferences, then checked against its schema.
    /// </summary>
    [AccessPermissionRestriction("AccesoGeneracionContratosTrabajo")]
    public class ContratoTrabajoMasivoViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        private TipoComunicacionContratoEnum selectedTipoComunicacion = TipoComunicacionContratoEnum.InicioBase;

        public ContratoTrabajoMasivoViewModel(IListadoService listadoService, IPreferenciaService preferenciaService,
            IContratoTrabajoService contratoTrabajoService)
            : base(listadoService, preferenciaService)
        {
            ContratoTrabajoService = contratoTrabajoService;
            MostrarNumeroFicha = true;
            Tittle = "Contrat@ masivo";
        }

        private IContratoTrabajoService ContratoTrabajoService { get; set; }

        /// <summary>
        /// The communications the contracts file is written for.
        /// </summary>
        public Dictionary<TipoComunicacionContratoEnum, string> TiposComunicacion
        {
            get
            {
                return new[] { TipoComunicacionContratoEnum.InicioBase, TipoComunicacionContratoEnum.InicioBonificado, TipoComunicacionContratoEnum.Transformacion,
                    TipoComunicacionContratoEnum.Llamamiento, TipoComunicacionContratoEnum.CopiaBasica, TipoComunicacionContratoEnum.HorasComplementarias }
                    .ToDictionary(t => t, t => ResourceProviderFactory.TranslateLabel(t.ToString()));
            }
        }

        public TipoComunicacionContratoEnum SelectedTipoComunicacion
        {
            get { return selectedTipoComunicacion; }
            set { selectedTipoComunicacion = value; NotifyOfPropertyChange(() => SelectedTipoComunicacion); }
        }

        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            return ListadoService.GetTrabajadoresConNuevaContratacion(centros, PeriodoInicial, PeriodoFinal ?? PeriodoInicial.EndOfMonth());
        }

        /// <summary>
        /// One row per record: each record is its own contract.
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

        /// <summary>
        /// Writes the ticked records' contracts as one XML file (named by the service) and says
        /// where, then the schema's objection when the file does not follow it.
        /// </summary>
        public void GenerarXml()
        {
            string error = null;
            EscribirFicheroSeleccionados("Contratos_", ".xml", (trabajadores, ruta) =>
            {
                IList<ContratoTrabajoDto> contratos = trabajadores.Select(t =>
                {
                    var datos = ContratoTrabajoService.GetDatosContrato(t.Id, t.IdFichaReferida);
                    datos.TipoComunicacion = SelectedTipoComunicacion;
                    return datos;
                }).ToList();
                string fichero = ContratoTrabajoService.GenerarContratoTrabajoXml(contratos, Path.GetDirectoryName(ruta));
                error = ContratoTrabajoService.ValidarContratoTrabajoXml(fichero, contratos);
                return fichero;
            });
            if (!string.IsNullOrEmpty(error))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, error, MessageBoxImage.Warning);
            }
        }
    }
}
