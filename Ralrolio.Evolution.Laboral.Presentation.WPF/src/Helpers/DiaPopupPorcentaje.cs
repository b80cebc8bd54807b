/*
 * Holds a day's percentage for a popup. Values above 100 show a message and are capped at 100,
 * other values pass through Redondear, and null clears the selection. Every accepted change sets
 * IsSelected, calls NotifyChanges, then raises the change notice for Importe.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    using DevExpress.Xpf.Core;
    using global::Ralrolio.Core.Infraestructure.Utils;

    /// <summary>
    /// Clase que sirve como origen de datos para el componente <see cref="DiaPopupPorcentaje"/>.
    /// </summary>
    public class DiaPopupPorcentaje : DiaPopup
    {
        private decimal? importe;

        /// <summary>
        /// Obtiene o establece el importe seleccionado.
        /// </summary>
        public decimal? Importe
        {
            get
            {
                return this.importe;
            }

            set
            {
                var m = 100;

                // An unchanged value, including null replacing null, returns early, so no message
                // or notification is raised.
                if (this.importe == value)
                {
                    return;
                }

                if (value.HasValue)
                {
                    // For example, 120 shows the message and stores 100 without Redondear, while
                    // exactly 100 takes the else branch.
                    if (value > m)
                    {
                        DXMessageBox.Show("El porcentaje del día no puede ser superior al 100%");
                        this.importe = m;
                        this.IsSelected = true;
                        this.NotifyChanges();
                        this.NotifyOfPropertyChange(() => this.Importe);
                    }
                    else
                    {
                        this.importe = value.Value.Redondear();
                        this.IsSelected = true;
                        this.NotifyChanges();
                        this.NotifyOfPropertyChange(() => this.Importe);
                    }
                }
                else
                {
                    // A null value marks the day as not selected.
                    this.importe = value;
                    this.IsSelected = false;
                    this.NotifyChanges();
                    this.NotifyOfPropertyChange(() => this.Importe);
                }
            }
        }
    }
}
