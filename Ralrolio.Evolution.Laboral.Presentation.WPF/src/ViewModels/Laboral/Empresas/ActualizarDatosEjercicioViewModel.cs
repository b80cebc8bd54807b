/*
 * Copies calendars from one year to a later one through the service, after checking the two years
 * entered on screen; Sobreescribir is passed through unchanged. A successful copy shows a
 * notification, and an exception from the service is shown as a warning.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using System;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// The year's data brought forward: every centre's calendars of the source year copied to the target year
    /// (onto that year's calendars of the same code).
    /// </summary>
    [AccessPermissionRestriction("AccesoActualizarDatosEjercicio")]
    public class ActualizarDatosEjercicioViewModel : DXDockingScreen
    {
        public ActualizarDatosEjercicioViewModel(IActualizarDatosEjercicioService actualizarDatosEjercicioService)
        {
            ActualizarDatosEjercicioService = actualizarDatosEjercicioService;
            // Defaults are the next year as target and the current year as source, a pair that
            // already passes the check in CopiarCalendarios.
            EjercicioDestino = DateTime.Today.Year + 1;
            EjercicioOrigen = DateTime.Today.Year;
        }

        private IActualizarDatosEjercicioService ActualizarDatosEjercicioService { get; set; }

        private int ejercicioOrigen;
        public int EjercicioOrigen
        {
            get { return ejercicioOrigen; }
            set { ejercicioOrigen = value; NotifyOfPropertyChange(() => EjercicioOrigen); }
        }

        private int ejercicioDestino;
        public int EjercicioDestino
        {
            get { return ejercicioDestino; }
            set { ejercicioDestino = value; NotifyOfPropertyChange(() => EjercicioDestino); }
        }

        private bool sobreescribir;
        public bool Sobreescribir
        {
            get { return sobreescribir; }
            set { sobreescribir = value; NotifyOfPropertyChange(() => Sobreescribir); }
        }

        public void CopiarCalendarios()
        {
            // The source must be strictly earlier than the target. An equal year, or a source
            // after the target, stops with a warning before the service runs.
            if (EjercicioOrigen >= EjercicioDestino)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.EjercicioOrigenMenorQueEjercicioDestino, MessageBoxImage.Warning);
                return;
            }
            try
            {
                // The notification follows only a true result; a false result ends silently.
                if (RunWithLoading(() => ActualizarDatosEjercicioService.CopiarCalendariosParaAnyo(EjercicioOrigen, EjercicioDestino, Sobreescribir)))
                    DisplayMessagesHelper.ShowNotificationCustom(Labels.ProcesoRealizadoConExito);
            }
            catch (Exception ex)
            {
                // A target year without the calendar of a centre's code stops the copy with its message.
                DisplayMessagesHelper.ShowMessageBox(Labels.Error, ex.Message, MessageBoxImage.Warning);
            }
        }
    }
}
