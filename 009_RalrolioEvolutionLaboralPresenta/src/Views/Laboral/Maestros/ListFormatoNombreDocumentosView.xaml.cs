using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para ListFormatoNombreDocumentosView.xaml
    /// </summary>
    public partial class ListFormatoNombreDocumentosView : UserControl
    {
        public ListFormatoNombreDocumentosView()
        {
            InitializeComponent();
        }
    }
}
