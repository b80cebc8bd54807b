// Test-only stand-in for the few value types of WPF's PresentationCore that the DTOs hold (a holiday's colour),
// so that they load under Mono, which has no WPF. It holds values only: no drawing, no dependency properties.
// The program itself runs on Windows with the real PresentationCore; this assembly is copied into the test output only.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return new Color { A = 255, R = r, G = g, B = b };
        }
    }

    public abstract class Brush
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    /// <summary>The named brushes the DTOs use, with WPF's colour values, one shared instance each as in WPF.</summary>
    public static class Brushes
    {
        private static readonly SolidColorBrush black = Solid(0x00, 0x00, 0x00), chartreuse = Solid(0x7F, 0xFF, 0x00),
            green = Solid(0x00, 0x80, 0x00), orange = Solid(0xFF, 0xA5, 0x00), pink = Solid(0xFF, 0xC0, 0xCB),
            turquoise = Solid(0x40, 0xE0, 0xD0), yellow = Solid(0xFF, 0xFF, 0x00);

        public static SolidColorBrush Black => black;
        public static SolidColorBrush Chartreuse => chartreuse;
        public static SolidColorBrush Green => green;
        public static SolidColorBrush Orange => orange;
        public static SolidColorBrush Pink => pink;
        public static SolidColorBrush Turquoise => turquoise;
        public static SolidColorBrush Yellow => yellow;

        private static SolidColorBrush Solid(byte r, byte g, byte b)
        {
            return new SolidColorBrush(Color.FromRgb(r, g, b));
        }
    }
}
