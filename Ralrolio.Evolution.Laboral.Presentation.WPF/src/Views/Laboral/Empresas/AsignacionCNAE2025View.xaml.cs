using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para AsignacionCNAE2025View.xaml
    /// </summary>
    public partial class AsignacionCNAE2025View : UserControl
    {
        public AsignacionCNAE2025View()
        {
            InitializeComponent();
        }
    }
}
