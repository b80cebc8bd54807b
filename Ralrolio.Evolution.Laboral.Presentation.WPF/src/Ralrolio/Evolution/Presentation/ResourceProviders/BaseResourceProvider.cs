/*
 * Answers label and dialog lookups from two ResourceManagers supplied by the subclass. Subclasses
 * name their module through Module and define how a culture change is handled.
 */
using System.Globalization;
using System.Resources;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Presentation.ResourceProviders
{
    /// <summary>
    /// A module's texts read from its two resource classes: labels and dialog messages.
    /// </summary>
    public abstract class BaseResourceProvider : IResourceProvider
    {
        private readonly ResourceManager labels;
        private readonly ResourceManager dialogs;

        protected BaseResourceProvider(ResourceManager labels, ResourceManager dialogs)
        {
            this.labels = labels;
            this.dialogs = dialogs;
        }

        public abstract string Module { get; }

        public abstract void UpdateCulture(CultureInfo culture);

        public string GetLabel(string key, CultureInfo culture)
        {
            // ResourceManager.GetString returns null for a key it cannot find in the culture or
            // its fallbacks. A null culture means the current UI culture.
            return labels.GetString(key, culture);
        }

        public string GetDialog(string key, CultureInfo culture)
        {
            // Same lookup rules as GetLabel, read from the dialog resources.
            return dialogs.GetString(key, culture);
        }
    }
}
