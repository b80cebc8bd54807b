using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra
{
    /// <summary>
    /// Lógica de interacción para ConsultaEnviosRealizadosFicherosBasesView.xaml
    /// </summary>
    public partial class ConsultaEnviosRealizadosFicherosBasesView : UserControl
    {
        public ConsultaEnviosRealizadosFicherosBasesView()
        {
            InitializeComponent();
        }
    }
}
