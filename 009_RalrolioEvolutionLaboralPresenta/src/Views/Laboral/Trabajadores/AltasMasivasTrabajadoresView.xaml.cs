using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// Lógica de interacción para AltasMasivasTrabajadoresView.xaml
    /// </summary>
    public partial class AltasMasivasTrabajadoresView : UserControl
    {
        public AltasMasivasTrabajadoresView()
        {
            InitializeComponent();
        }
    }
}
