/*
 * Derives from the DevExpress text editor and, on construction, loads its XAML, creates an empty
 * PressedKeys list and attaches its own preview key-down and key-up handlers.
 */
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Xpf.Editors;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for MultiLineTextEdit.xaml
    /// </summary>
    public partial class MultiLineTextEdit : TextEdit
    {
        /// <summary>
        /// Each control instance gets its own list.
        /// </summary>
        private IList<Key> PressedKeys { get; set; }

        public MultiLineTextEdit()
        {
            InitializeComponent();
            PressedKeys = new List<Key>();
            PreviewKeyDown += OnPreviewKeyDown;
            PreviewKeyUp += OnPreviewKeyUp;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
        }

        private void OnPreviewKeyUp(object sender, KeyEventArgs keyEventArgs)
        {
        }
    }
}
