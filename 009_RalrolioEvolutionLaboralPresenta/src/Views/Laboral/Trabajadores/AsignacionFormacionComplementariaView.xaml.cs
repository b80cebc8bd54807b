using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// Lógica de interacción para AsignacionFormacionComplementariaView.xaml
    /// </summary>
    public partial class AsignacionFormacionComplementariaView : UserControl
    {
        public AsignacionFormacionComplementariaView()
        {
            InitializeComponent();
        }
    }
}
