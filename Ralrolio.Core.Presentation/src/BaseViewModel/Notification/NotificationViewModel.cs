/*
 * Holds the header, message, colours, logo and size that a view binds to for one notification. The
 * three-argument constructor sets everything but Height and Width, while the empty constructor
 * leaves every property at its default.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Ralrolio.Core.Presentation.BaseViewModel.Notification
{
    public class NotificationViewModel
    {
        public double Height { get; set; }
        public double Width { get; set; }
        public Brush Background { get; set; }
        public string Header { get; set; }
        public string Message { get; set; }
        public bool IsError { get; set; }
        public ImageSource Image { get; set; }
        public Brush ForegroundHeader { get; set; }

        public NotificationViewModel()
        {
            
        }
        public NotificationViewModel(string header, string message, bool isError)
        {
            // A null header throws here, and the upper-casing follows the current culture.
            Header = header.ToUpper();
            Message = message;
            IsError = isError;
             // The header text is white unless isError is true, in which case it is red.
             var brushForegroundHeader = new SolidColorBrush(Colors.White);
            if (IsError)
                brushForegroundHeader = new SolidColorBrush(Colors.Red);
            
            ForegroundHeader = brushForegroundHeader;
            // The logo comes from the Ralrolio.Evolution.Presentation assembly, not this one.
            Image = new BitmapImage(new Uri("pack://application:,,,/Ralrolio.Evolution.Presentation;Component/Images/LogoInicioTransparente.png", UriKind.Absolute));
            // The hex string is read as ARGB, so the leading FF makes the background fully opaque.
            Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFF77422");

        }
    }
}
