/*
 * Lets the user attach one file to bound data by keeping its name and its full contents in two
 * dependency properties, FileName and Data. Upload reads a file picked in an open-file dialog into
 * memory and sets both; Download writes the bytes to a file through FileHelper, with the extension
 * taken from FileName, and opens it with the shell; Delete clears both after the user confirms
 * with Yes. Each handler is wired to a bar item click.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using Microsoft.Win32;
using IDataPropertyProvider = Ralrolio.Core.Application.Dto.Base.IDataPropertyProvider;


namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for FileUpload.xaml
    /// </summary>
    public partial class FileUpload : UserControl, IDataPropertyProvider
    {
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(string), typeof(FileUpload), new PropertyMetadata(null));
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(byte[]), typeof(FileUpload), new PropertyMetadata(null));

        public string FileName
        {
            get { return (string)GetValue(FileNameProperty); }
            set { SetValue(FileNameProperty, value); }
        }

        public byte[] Data
        {
            get { return (byte[])GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public FileUpload()
        {
            InitializeComponent();
        }

        private void Delete(object sender, ItemClickEventArgs e)
        {
            // There is nothing to confirm when no file is attached; the prompt text is a
            // translated label shown with an empty caption.
            if (String.IsNullOrEmpty(FileName)) return;

            var options = ResourceProviderFactory.TranslateDialogLabel("DeleteFileConfirmation", null);
            var result = DXMessageBox.Show(options, "", MessageBoxButton.YesNo, MessageBoxImage.Warning);

            if (result == MessageBoxResult.Yes)
            {
                FileName = null;
                Data = null;
            }
        }

        private void Download(object sender, ItemClickEventArgs e)
        {
            // Example: report.final.pdf splits on dots and keeps the last part, giving .pdf; a
            // name without a dot, such as readme, gives .readme.
            if (String.IsNullOrEmpty(FileName) || Data == null) return;

            string extension = "." + FileName.Split('.').ToList().LastOrDefault();
            string filePath = FileHelper.BytesToFile(Data, extension);

            if (!String.IsNullOrEmpty(filePath))
                Process.Start(filePath);
        }

        private void Upload(object sender, ItemClickEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            bool? result = dialog.ShowDialog();
            
            // ShowDialog returns true only when the user confirms a file; false or null means the
            // dialog was cancelled.
            if (result.GetValueOrDefault() && result.HasValue)
            {
                // Only the bare file name is stored, not the folder it came from.
                string file = Path.GetFileName(dialog.FileName);

                // FileName is set only after the read succeeds. If opening or copying throws,
                // both FileName and Data keep their earlier values.
                byte[] bytes;

                try
                {
                    // Read file from selected path
                    using (FileStream fs = File.Open(dialog.FileName, FileMode.Open, FileAccess.Read))
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        fs.CopyTo(memoryStream);
                        bytes = memoryStream.ToArray();
                    }
                }
                catch (IOException ex)
                {
                    // Read failures are shown to the user and leave the control unchanged; other
                    // exception types are not caught here.
                    DXMessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                catch (UnauthorizedAccessException ex)
                {
                    DXMessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // SetCurrentValue keeps any binding on these properties instead of replacing it
                // with a local value, so the new file flows back to the bound source.
                SetCurrentValue(FileNameProperty, file);
                SetCurrentValue(DataProperty, bytes);
            }
        }
    }
}
