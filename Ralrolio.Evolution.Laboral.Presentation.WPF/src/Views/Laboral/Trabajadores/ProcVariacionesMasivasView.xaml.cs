/*
 * Code-behind for a WPF user control that holds no state or logic; its constructor only builds the
 * control's declared content.
 */
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// Lógica de interacción para ProcVariacionesMasivasView.xaml
    /// </summary>
    public partial class ProcVariacionesMasivasView : UserControl
    {
        public ProcVariacionesMasivasView()
        {
            InitializeComponent();
        }
    }
}
