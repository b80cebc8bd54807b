using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Profesionales
{
    /// <summary>
    /// Lógica de interacción para ListadoAcumuladosActividadesEconomicasView.xaml
    /// </summary>
    public partial class ListadoAcumuladosActividadesEconomicasView : UserControl
    {
        public ListadoAcumuladosActividadesEconomicasView()
        {
            InitializeComponent();
        }
    }
}
