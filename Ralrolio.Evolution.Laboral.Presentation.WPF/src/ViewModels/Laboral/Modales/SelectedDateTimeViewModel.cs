/*
 * Holds a picked date and a date-to-text dictionary for a docked modal screen. Accept and Cancel
 * both close it, passing true or false to TryClose so the opener can tell the two exits apart.
 */
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Modales;
using Ralrolio.Core.Presentation;
using Caliburn.Micro;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.LayoutControl;
using System;
using System.Windows;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Modales;
using Ralrolio.Core.Infraestructure.CrossCutting;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Modales
{
    public class SelectedDateTimeViewModel : DXDockingScreen, ISelectedDateTimeViewModel
    {
        #region Propiedades
        private DateTime selectedtedFecha;
        private Dictionary<DateTime, string> selectedDateTimes;

        public SelectedDateTimeViewModel()
        {

        }
        #endregion

        #region Propiedades
        public DateTime SelectedFecha
        {
            get { return selectedtedFecha; }
            set
            {
                // Setting the same date again is ignored, so no change notification fires when the
                // value hasn't changed.
                if (value != selectedtedFecha)
                {
                    selectedtedFecha = value;
                    this.NotifyOfPropertyChange("SelectedFecha");
                }
            }
        }

        public Dictionary<DateTime, string> SelectedDateTimes
        {
            get { return selectedDateTimes; }
            set
            {
                // This compares by reference, so a new dictionary with identical entries still
                // replaces the old one. This setter never raises a change notification.
                if (value != selectedDateTimes)
                {
                    selectedDateTimes = value;
                }
            }
        }
        #endregion
        #region Metodos

        public void Accept()
        {
            // Cancel passes false instead.
            this.TryClose(true);
        }

        public void Cancel()
        {
            this.TryClose(false);
        }

        #endregion
    }
}
