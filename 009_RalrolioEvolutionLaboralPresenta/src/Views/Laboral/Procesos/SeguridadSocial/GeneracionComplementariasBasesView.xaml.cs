using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Procesos.SeguridadSocial
{
    /// <summary>
    /// Lógica de interacción para GeneracionComplementariasBasesView.xaml
    /// </summary>
    public partial class GeneracionComplementariasBasesView : UserControl
    {
        public GeneracionComplementariasBasesView()
        {
            InitializeComponent();
        }
    }
}
