using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra
{
    /// <summary>
    /// Lógica de interacción para LecturaRespuestasFicheroBasesView.xaml
    /// </summary>
    public partial class LecturaRespuestasFicheroBasesView : UserControl
    {
        public LecturaRespuestasFicheroBasesView()
        {
            InitializeComponent();
        }
    }
}
