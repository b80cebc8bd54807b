using System.Windows.Controls;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for PreguntaView.xaml
    /// </summary>
    public partial class PreguntaView : UserControl
    {
        public PreguntaView()
        {
            InitializeComponent();
        }
    }
}
