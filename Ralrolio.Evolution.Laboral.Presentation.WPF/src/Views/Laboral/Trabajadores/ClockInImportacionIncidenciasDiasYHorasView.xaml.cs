using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// The screen importing the time-clock incidents.
    /// </summary>
    public partial class ClockInImportacionIncidenciasDiasYHorasView : UserControl
    {
        public ClockInImportacionIncidenciasDiasYHorasView()
        {
            InitializeComponent();
        }
    }
}
