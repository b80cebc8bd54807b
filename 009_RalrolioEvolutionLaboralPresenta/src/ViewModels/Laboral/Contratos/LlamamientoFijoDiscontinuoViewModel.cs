using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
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
            var preferencia = PreferenciaService.GetPreferenciasComun();
            if (preferencia != null && !string.IsNullOrEmpty(preferencia.RutaContratos) && Directory.Exists(preferencia.RutaContratos))
            {
                return preferencia.RutaContratos;
            }
            throw new DirectoryNotFoundException(ResourceProviderFactory.TranslateLabel("ErrorRutaInformes"));
        }

        public void GenerarPdf()
        {
            Generar(".pdf", (trabajadores, ruta) => new ContratoTrabajoHelper(ContratoTrabajoService).GenerarLlamamientoPDF(trabajadores, ruta, CultureCode));
        }

        public void GenerarXml()
        {
            Generar(".xml", (trabajadores, ruta) => new ContratoTrabajoHelper(ContratoTrabajoService).GenerarLLamamientoXML(trabajadores, ruta));
        }

        /// <summary>
        /// Writes the ticked records' call-ups into the folder; says where, or why nothing was written.
        /// </summary>
        private void Generar(string formato, Func<List<TrabajadorListadoDto>, string, string> generar)
        {
            var seleccionados = (Trabajadores ?? new ObservableCollection<TrabajadorListadoDto>()).Where(t => t.IsSelected).ToList();
            if (seleccionados.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.NoSeleccionadoNingunTrabajador);
                return;
            }
            string ruta;
            try
            {
                ruta = Path.Combine(GetRuta(), GetNombreFichero("Llamamientos_", formato));
            }
            catch (DirectoryNotFoundException ex)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, ex.Message, MessageBoxImage.Warning);
                return;
            }
            ruta = RunWithLoading(() => generar(seleccionados, ruta));
            DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Labels.FicheroGeneradoEn, Path.GetFileName(ruta), Path.GetDirectoryName(ruta)));
        }
    }
}
