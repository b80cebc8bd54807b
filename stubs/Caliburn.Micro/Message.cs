// Stand-in for Caliburn.Micro written for this project: holds a Message.Attach action text on an element; actions are not parsed nor run (nothing attaches one).
using System.Windows;

namespace Caliburn.Micro
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(string), typeof(Message), new PropertyMetadata(null));

        public static void SetAttach(DependencyObject d, string attachText)
        {
            d.SetValue(AttachProperty, attachText);
        }
    }
}
