/*
 * Code-behind for a WPF user control that holds no state or logic; its constructor only builds the
 * control's declared content.
 */
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Nominas
{
    /// <summary>
    /// Lógica de interacción para ResultadoCalculoNominasView.xaml
    /// </summary>
    public partial class ResultadoCalculoNominasView : UserControl
    {
        public ResultadoCalculoNominasView()
        {
            InitializeComponent();
        }
    }
}
