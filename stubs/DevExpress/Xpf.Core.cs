// Stand-in for DevExpress written for this project: DevExpress.Xpf.Core windows, tabs and message box on plain WPF (no drawing).
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public enum SplashScreenLock { None, Full, LoadingContent, Window, Start }

    /// <summary>Shows the plain WPF message box.</summary>
    public static class DXMessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) { return MessageBox.Show(messageBoxText); }
        public static MessageBoxResult Show(string messageBoxText, string caption) { return MessageBox.Show(messageBoxText, caption); }
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button) { return MessageBox.Show(messageBoxText, caption, button); }
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon) { return MessageBox.Show(messageBoxText, caption, button, icon); }
    }

    public class DXWindow : Window { }

    public class WaitIndicator : ContentControl { }

    public class DXTabControl : TabControl { }

    public class DXTabItem : TabItem { }
}
