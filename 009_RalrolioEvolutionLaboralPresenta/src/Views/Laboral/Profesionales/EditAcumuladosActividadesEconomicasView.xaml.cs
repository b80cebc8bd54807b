using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Profesionales
{
    /// <summary>
    /// Lógica de interacción para EditAcumuladosActividadesEconomicasView.xaml
    /// </summary>
    public partial class EditAcumuladosActividadesEconomicasView : UserControl
    {
        public EditAcumuladosActividadesEconomicasView()
        {
            InitializeComponent();
        }
    }
}
