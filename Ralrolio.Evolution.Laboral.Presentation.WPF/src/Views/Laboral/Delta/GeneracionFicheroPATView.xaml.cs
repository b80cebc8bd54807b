using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Delta
{
    /// <summary>
    /// Lógica de interacción para GeneracionFicheroPATView.xaml
    /// </summary>
    public partial class GeneracionFicheroPATView : UserControl
    {
        public GeneracionFicheroPATView()
        {
            InitializeComponent();
        }
    }
}
