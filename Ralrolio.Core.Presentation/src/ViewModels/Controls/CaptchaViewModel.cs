/*
 * Runs a captcha dialog. Construction or Reset gets a code from CaptchaHelper.GetCode, draws it
 * with CaptchaImageMaker, writes it to a JPEG in the temp folder and reads it back as the bound
 * Image. Accept compares the typed Input with Code. A match sets Result to true and closes the
 * dialog with true; a mismatch leaves it open and shows a message through Validation. Cancel sets
 * Result to false and closes with false.
 */
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using Ralrolio.Core.Presentation.ViewModels.Interfaces.Controls;
using DevExpress.Xpf.Docking;
using Caliburn.Micro;
using System;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;


namespace Ralrolio.Core.Presentation.ViewModels.Controls
{
    public class CaptchaViewModel : DXDockingScreen, ICaptchaViewModel
    {
        private string code;
        private string input;
        private string validation;
        private BitmapImage image;
        public BitmapImage Image
        {
            get { return image; }

            set
            {
                // Raising the change notification only on a real change avoids redundant view
                // updates; the other bindable setters follow the same pattern.
                if (value != image)
                {

                    image = value;
                    NotifyOfPropertyChange(() => Image);
                }
            }
        }
        /// <summary>
        /// The name is fixed, so every instance in the process reads and writes the same temp file,
        /// and each regeneration overwrites it.
        /// </summary>
        private string fileName = "CapchaImage.jpg";
        internal static Random Random = new Random();
        private string displayName;
        private bool result;

        public override string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        public string Code
        {
            get { return code; }

            set
            {
                if (value != code)
                {
                    code = value;
                    NotifyOfPropertyChange(() => Code);
                }
            }
        }
        public string Input
        {
            get { return input; }

            set
            {
                if (value != input)
                {
                    input = value;
                    NotifyOfPropertyChange(() => Input);
                }
            }
        }
        public string Validation
        {
            get { return validation; }

            set
            {
                if (value != validation)
                {
                    validation = value;
                    NotifyOfPropertyChange(() => Validation);
                }
            }
        }

        public bool Result
        {
            get { return result; }
            set { result = value; }
        }

        public CaptchaViewModel(string displayName)
        {
            this.DisplayName = displayName;
            this.Initialize();
        }
        private void Initialize()
        {
            // Clears any earlier error message so a regenerated captcha does not show a stale one.
            Validation = null;
            string fullFileName = Path.Combine(Path.GetTempPath(), fileName);
            if (File.Exists(fullFileName))
                File.Delete(fullFileName);
            Code = CaptchaHelper.GetCode(5, CharSets.NumberAndLetters);
            this.CreateImage();
        }
        private void CreateImage()
        {
            string fullFileName = Path.Combine(Path.GetTempPath(), fileName);
            HatchBrush backgound = new HatchBrush(HatchStyle.LargeConfetti, Color.LightGray, System.Drawing.ColorTranslator.FromHtml("#FFF77422"));

            // The image is drawn 251 by 50 pixels with the hatch brush as its background.
            Bitmap b = CaptchaImageMaker.GetImage(Code, 251, 50, backgound);
            b.Save(fullFileName, ImageFormat.Jpeg);
            BitmapImage biImg = new BitmapImage();
            var bytes = File.ReadAllBytes(fullFileName);
            using (MemoryStream ms = new MemoryStream(bytes))
            {

                biImg.BeginInit();
                // OnLoad makes the image read all its bytes at EndInit, so the MemoryStream can be
                // disposed when the using block ends.
                biImg.CacheOption = BitmapCacheOption.OnLoad;
                biImg.StreamSource = ms;
                biImg.EndInit();
            }
            Image = biImg;
        }

        public void Accept()
        {
            if (Validate())
            {
                Result = true;
                TryClose(true);
            }
            else
            {
                Validation = "Código inválido";
            }
        }

        public void Reset()
        {
            Initialize();
        }

        public void Cancel()
        {
            Result = false;
            TryClose(false);
        }

        public override bool Validate()
        {
            // This is an exact, case-sensitive comparison against the backing field, so a null or
            // untouched Input never matches a non-null Code.
            return Code == input;
        }
    }
}
