using System.Globalization;

namespace Ralrolio.Core.Infraestructure.Utils.ResourceProviders
{
    /// <summary>
    /// A module's translated texts: labels and dialog messages by key.
    /// </summary>
    public interface IResourceProvider
    {
        string Module { get; }

        void UpdateCulture(CultureInfo culture);

        /// <summary>
        /// The label for the key in the culture, or null when the module has none.
        /// </summary>
        string GetLabel(string key, CultureInfo culture);

        /// <summary>
        /// The dialog message for the key in the culture, or null when the module has none.
        /// </summary>
        string GetDialog(string key, CultureInfo culture);
    }
}
