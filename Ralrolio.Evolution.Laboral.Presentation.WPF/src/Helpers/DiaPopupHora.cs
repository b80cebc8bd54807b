/*
 * Extends the calendar day with an hours amount; assigning it caps the value at 24, rounds it with
 * Redondear, selects the day when a value is present and deselects it when cleared, then raises
 * OnChanged and the Importe notification.
 */
using Ralrolio.Core.Infraestructure.Utils;
using DevExpress.Xpf.Core;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class DiaPopupHora : DiaPopup
    {
        private decimal? importe;
        public decimal? Importe
        {
            get { return importe; }
            set
            {
                int maximoHorasDia = 24;
                // Same value, including null to null, returns without any events.
                if (importe == value) return;
                if (!(value == null))
                {
                    // For example 30 shows the message and stores 24, skipping rounding.
                    if (value > maximoHorasDia)
                    {
                        DXMessageBox.Show("No se pueden indicar más de 24 horas en un día");
                        importe = maximoHorasDia;
                        IsSelected = true;
                        NotifyChanges();
                        NotifyOfPropertyChange(() => Importe);
                        return;
                    }
                    importe = value.Value.Redondear();
                    IsSelected = true;
                    NotifyChanges();
                    NotifyOfPropertyChange(() => Importe);
                    return;
                }

                // Clearing the amount deselects the day here without the target-month check in
                // SetAsUnSelected.
                importe = value;
                IsSelected = false;
                NotifyChanges();
                NotifyOfPropertyChange(() => Importe);
            }
        }
    }
}
