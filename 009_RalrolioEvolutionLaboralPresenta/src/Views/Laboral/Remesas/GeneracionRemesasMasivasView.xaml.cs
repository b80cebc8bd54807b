using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Remesas
{
    /// <summary>
    /// Lógica de interacción para GeneracionRemesasMasivasView.xaml
    /// </summary>
    public partial class GeneracionRemesasMasivasView : UserControl
    {
        public GeneracionRemesasMasivasView()
        {
            InitializeComponent();
        }
    }
}
