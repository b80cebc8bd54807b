using System;
using System.IO;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The advisory firm's management file: for the chosen year, one line per company and month
    /// with its calculated payslips, settlements, hires, leavers and workers on the payroll (the
    /// rows of the management listing), written to the chosen file.
    /// </summary>
    [AccessPermissionRestriction("AccesoGestionDespacho")]
    public class GestionDespachoViewModel : DXDockingScreen
    {
        public GestionDespachoViewModel(IListadoService listadoService)
        {
            ListadoService = listadoService;
            Ejercicio = DateTime.Now.Year;
            RutaFichero = Path.Combine(Path.GetTempPath(), "GestionDespacho.txt");
        }

        private IListadoService ListadoService { get; }

        public int Ejercicio { get; set; }

        public string RutaFichero { get; set; }

        public void Generar()
        {
            if (string.IsNullOrEmpty(RutaFichero)) return;
            if (RunWithLoading(() => ListadoService.GenerarFicheroGestionDespacho(Ejercicio, RutaFichero)))
                DisplayMessagesHelper.ShowNotificationCustom(Resources.Labels.FicheroGeneradoEn, RutaFichero, false, RutaFichero);
        }
    }
}
