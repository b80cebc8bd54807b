/*
 * A one-way WPF converter that replaces a label key with its translation from
 * ResourceProviderFactory.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Core.Presentation.Converters
{
    /// <summary>
    /// Shows a label key in the user's language.
    /// </summary>
    public class LocalizateLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = value as string;
            // A value that is not a string, or is an empty string, is returned untouched, so
            // bindings to numbers or blank keys show as they are.
            return string.IsNullOrEmpty(key) ? value : ResourceProviderFactory.TranslateLabel(key);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported, so writing a value back throws.
            throw new NotSupportedException();
        }
    }
}
