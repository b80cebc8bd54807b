using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra
{
    /// <summary>
    /// Lógica de interacción para FicheroSolicitudBorradorView.xaml
    /// </summary>
    public partial class FicheroSolicitudBorradorView : UserControl
    {
        public FicheroSolicitudBorradorView()
        {
            InitializeComponent();
        }
    }
}
