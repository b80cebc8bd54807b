using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.VideoTutorial
{
    /// <summary>
    /// Lógica de interacción para VideoTutorialView.xaml
    /// </summary>
    public partial class VideoTutorialView : UserControl
    {
        public VideoTutorialView()
        {
            InitializeComponent();
        }
    }
}
