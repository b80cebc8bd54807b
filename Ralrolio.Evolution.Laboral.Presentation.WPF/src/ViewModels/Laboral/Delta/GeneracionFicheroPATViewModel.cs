/*
 * Holds the state of a screen that chooses a date range and a list of FicheroPATList entries. The
 * dates are stored as set and are passed through StartOfMonth or EndOfMonth only when read.
 * Changing SelectAll pushes its value onto every entry in the list.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Delta;

using ClosedXML.Excel;

using System;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Delta
{
    public class GeneracionFicheroPATViewModel : DXDockingScreen
    {
        private bool selectAll;
        private DateTime fechaDesde;
        private DateTime fechaHasta;
        private ObservableCollection<FicheroPATList> ficheroPATList;
        public GeneracionFicheroPATViewModel()
        {
            this.ficheroPATList = new ObservableCollection<FicheroPATList>();
        }
        /// <summary>
        /// Setting this copies the value onto IsSelected of each entry in the current list. A null
        /// list is skipped. Entries added afterwards keep their own value.
        /// </summary>
        public bool SelectAll
        {
            get => selectAll;
            set 
            {
                this.selectAll = value;
                NotifyOfPropertyChange("SelectAll");
                if (this.FicheroPATList!= null)
                {
                    this.FicheroPATList.ForEach(x => x.IsSelected = value);
                }
            }
        }
        public DateTime FechaDesde
        {
            // The raw date is stored and converted only on read, so the setter's equality check
            // compares against the raw value, not this converted one.
            get => this.fechaDesde.StartOfMonth();
            set
            {
                if (value != this.fechaDesde)
                {
                    this.fechaDesde = value;
                    NotifyOfPropertyChange("FechaDesde");
                }
            }
        }
        public DateTime FechaHasta
        { 
            // As with FechaDesde, EndOfMonth applies only to the value read, never to the stored
            // field.
            get => this.fechaHasta.EndOfMonth();
            set
            {
                if (value != this.fechaHasta)
                {
                    this.fechaHasta = value;
                    NotifyOfPropertyChange("FechaHasta");
                }
            }
        }
        public ObservableCollection<FicheroPATList> FicheroPATList
        {
            get => ficheroPATList;
            set
            {
                // The field is replaced only when a different reference is given, and no change
                // notification is raised here.
                if(value != this.ficheroPATList)
                {
                    this.ficheroPATList = value;
                }
            }
        }
    }
}
