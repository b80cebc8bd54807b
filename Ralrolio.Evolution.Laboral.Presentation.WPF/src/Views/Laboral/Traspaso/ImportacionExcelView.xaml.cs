using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Traspaso
{
    /// <summary>
    /// Lógica de interacción para ImportacionExcelView.xaml
    /// </summary>
    public partial class ImportacionExcelView : UserControl
    {
        public ImportacionExcelView()
        {
            InitializeComponent();
        }
    }
}
