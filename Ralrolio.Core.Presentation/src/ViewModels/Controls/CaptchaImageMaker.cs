/*
 * Renders a captcha bitmap with GDI+. It fills the background, then draws each character in bold
 * sans-serif in its own slot, with a random vertical shift and tilt taken from
 * CaptchaHelper.Random. The font is half the image height in pixels. The caller receives the
 * bitmap and owns it, since only the graphics and font are disposed here.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Ralrolio.Core.Presentation.ViewModels.Controls
{
    /// <summary>
    /// Draws a captcha code over a background, each character slightly turned and shifted.
    /// </summary>
    internal static class CaptchaImageMaker
    {
        internal static Bitmap GetImage(string code, int width, int height, Brush background)
        {
            var bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, height * 0.5f, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                graphics.FillRectangle(background, 0, 0, width, height);

                // Splits the width into Length + 1 slots and centres the characters in the first
                // ones; for width 200 and four characters, step is 40, so x is 20, 60, 100 and
                // 140.
                var step = (float)width / (code.Length + 1);
                for (var i = 0; i < code.Length; i++)
                {
                    var state = graphics.Save();
                    // The vertical offset is a fifth of the height plus a random amount below
                    // height / 5, because the upper bound of Next is exclusive.
                    graphics.TranslateTransform(step * (i + 0.5f), height * 0.2f + CaptchaHelper.Random.Next(0, height / 5));
                    // The tilt is a whole number of degrees from -20 to 20.
                    graphics.RotateTransform(CaptchaHelper.Random.Next(-20, 21));
                    graphics.DrawString(code[i].ToString(), font, Brushes.Black, 0, 0);
                    // Restoring the saved state keeps each character's shift and turn from adding
                    // onto the next character's.
                    graphics.Restore(state);
                }
            }
            return bitmap;
        }
    }
}
