using System.Windows.Controls;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for CaptchaView.xaml
    /// </summary>
    public partial class CaptchaView : UserControl
    {
        public CaptchaView()
        {
            InitializeComponent();
        }
    }
}
