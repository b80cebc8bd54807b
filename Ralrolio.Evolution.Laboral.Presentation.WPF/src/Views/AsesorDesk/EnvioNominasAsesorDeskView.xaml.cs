using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.AsesorDesk
{
    /// <summary>
    /// The screen sending the payslips to the advisor desk.
    /// </summary>
    public partial class EnvioNominasAsesorDeskView : UserControl
    {
        public EnvioNominasAsesorDeskView()
        {
            InitializeComponent();
        }
    }
}
