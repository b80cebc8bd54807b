using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Profesionales
{
    /// <summary>
    /// Lógica de interacción para ListadoDetalleActividadesEconomicasView.xaml
    /// </summary>
    public partial class ListadoDetalleActividadesEconomicasView : UserControl
    {
        public ListadoDetalleActividadesEconomicasView()
        {
            InitializeComponent();
        }
    }
}
