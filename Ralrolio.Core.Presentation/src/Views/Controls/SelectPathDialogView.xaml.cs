/*
 * Lets the user choose a folder or a file path with the Windows Forms dialogs and stores the
 * choice in the bindable Path property. SelectPath opens a folder browser when TypeBrowserDialog
 * is Folder, its default, and an open-file dialog otherwise, starting from the current Path when
 * one is set. Cancelling leaves Path as it was.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Application = System.Windows.Application;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for SelectPathDialogView.xaml
    /// </summary>
    public partial class SelectPathDialogView : System.Windows.Controls.UserControl
    {
        public static readonly DependencyProperty TypeBrowserDialogProperty = DependencyProperty.Register("TypeBrowserDialog", typeof(TypeBrowserDialogEnum), typeof(SelectPathDialogView), new PropertyMetadata(TypeBrowserDialogEnum.Folder));
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(string), typeof(SelectPathDialogView), new PropertyMetadata(null));

        public TypeBrowserDialogEnum TypeBrowserDialog
        {
            get { return (TypeBrowserDialogEnum)GetValue(TypeBrowserDialogProperty); }
            set { SetValue(TypeBrowserDialogProperty, value); }
        }
        public string Path
        {
            get { return (string)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        public SelectPathDialogView()
        {
            InitializeComponent();
        }

        public void SelectPath()
        {
            // Any value other than Folder falls through to the file dialog.
            if (TypeBrowserDialog == TypeBrowserDialogEnum.Folder)
            {
                var dialog = new FolderBrowserDialog();
                if (!String.IsNullOrEmpty(Path))
                {
                    // Pre-selecting the current path makes the browser open at the folder already
                    // chosen.
                    dialog.SelectedPath = Path;
                }
                DialogResult result = dialog.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // SetCurrentValue updates the value while leaving any binding on Path in
                    // place.
                    SetCurrentValue(PathProperty, dialog.SelectedPath);
                }
            }
            else
            {
                var dialog = new OpenFileDialog();
                if (!String.IsNullOrEmpty(Path))
                {
                    // The current path becomes the suggested file name, so the dialog opens at the
                    // previous choice.
                    dialog.FileName = Path;
                }
                DialogResult result = dialog.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    SetCurrentValue(PathProperty, dialog.FileName);
                }
            }
        }
    }
}
