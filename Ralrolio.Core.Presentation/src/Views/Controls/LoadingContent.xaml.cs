using DevExpress.Xpf.Core;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interacción lógica para LoadingContent.xaml
    /// </summary>
    public partial class LoadingContent : WaitIndicator
    {
        /// <summary>
        /// The wait indicator comes entirely from its XAML markup.
        /// </summary>
        public LoadingContent()
        {
            InitializeComponent();
        }
    }
}
