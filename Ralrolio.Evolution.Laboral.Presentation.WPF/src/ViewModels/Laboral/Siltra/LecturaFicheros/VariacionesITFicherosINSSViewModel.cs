/*
 * Lets the user tick rows from a list of variation records and import the ticked ones through the
 * worker service. The constructor puts the given rows into an observable collection, and SelectAll
 * sets IsSelected on each row in it. Save first runs Validate, which stops with a warning when no
 * row is ticked. It then runs the import as a background task behind a loading screen. On success
 * the screen closes and a notification shows; on an exception an error box shows and the screen
 * stays open.
 */
using System.Collections.Generic;
using System.Windows;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using DevExpress.Xpf.Core;
using System.Linq;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.LecturaFicheros
{
    public class VariacionesITFicherosINSSViewModel : DXDockingScreen 
    {
        /// <summary>
        /// Puts the given rows into a new observable collection, so later adds or removes on that
        /// collection do not change the caller's list.
        /// </summary>
        public VariacionesITFicherosINSSViewModel(List<VariacionPeriodoITListadoDto> variaciones, ITrabajadorService trabajadorService)
        {
            TrabajadorService = trabajadorService;

            Variaciones = new ObservableCollection<VariacionPeriodoITListadoDto>(variaciones);

            DisplayName = "";
        }

        #region Propiedades y Atributos

        #region CheckBox
        public bool selectAll;
        #endregion


        #region Propiedades Servicios
        public ITrabajadorService TrabajadorService { get; set; }
        #endregion

        #region Propiedades ViewModel
        public ObservableCollection<VariacionPeriodoITListadoDto> Variaciones { get; set; }

        /// <summary>
        /// Rows change only when the value really changes, so setting true twice does not re-tick
        /// rows the user has since unticked one by one.
        /// </summary>
        public bool SelectAll { 
            get => selectAll; 
            set
            {
                if (value != selectAll)
                {
                    selectAll = value;

                    if (Variaciones != null)
                    {
                        foreach (var variacion in Variaciones)
                        {
                            variacion.IsSelected = selectAll;
                        }
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Metodos especificos ViewModel

        #region Guardado

        public override bool Save()
        {
            // Returns false without starting any work when validation fails; otherwise it returns
            // true at once, before the background import has finished.
            if (Validate())
            {
                RunBackgroundTaskWithLoading(() =>
                {
                    try
                    {
                        // Only ticked rows are sent, as a new list.
                        TrabajadorService.AgregarIncidenciasFicherosINSS(Variaciones.Where(x => x.IsSelected).ToList());
                    }
                    catch (System.Exception ex)
                    {
                        DisplayMessagesHelper.ShowMessageBoxError(ex);
                        // On failure the screen stays open with its selection intact, so Save can
                        // be run again.
                        return;
                    }

                    // The screen closes and the success notice shows once the import has finished;
                    // both go to the UI thread themselves.
                    TryClose();
                    DisplayMessagesHelper.ShowNotification(Labels.ImportacionIncidenciasCorrecto);
                }, SplashScreenLock.Full, false);

                return true;
            }

            return false;
        }

        public override bool Validate()
        {
            var validar = true;

            // A null collection skips the check and passes validation.
            if (Variaciones != null) 
            {
                if (!Variaciones.Any(x => x.IsSelected))
                {
                    DisplayMessagesHelper.ShowMessageBox(Labels.Error, Labels.DebeSeleccionarAlMenosUnaIncidencia, MessageBoxImage.Warning);
                    return false;
                }
            }

            return validar;
        }

        #endregion

        #endregion
    }
}
