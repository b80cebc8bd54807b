/*
 * Code-behind for a WPF user control that holds no state or logic; its constructor only builds the
 * control's declared content.
 */
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Contratos
{
    /// <summary>
    /// Lógica de interacción para ContratoTrabajoMasivoView.xaml
    /// </summary>
    public partial class ContratoTrabajoMasivoView : UserControl
    {
        public ContratoTrabajoMasivoView()
        {
            InitializeComponent();
        }
    }
}
