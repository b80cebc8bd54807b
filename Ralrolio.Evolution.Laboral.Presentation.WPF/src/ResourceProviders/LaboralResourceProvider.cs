/*
 * Hands the Labels and Dialogs resource managers to the base provider and reports the module name
 * "Laboral".
 */
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Presentation.ResourceProviders;
using System.Globalization;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ResourceProviders
{
    public class LaboralResourceProvider : BaseResourceProvider
    {
        public LaboralResourceProvider() : base (Labels.ResourceManager, Dialogs.ResourceManager)
        {
        }

        public override string Module
        {
            get
            {
                return "Laboral";
            }
        }

        /// <summary>
        /// Both generated classes get the culture because each keeps its own static Culture for
        /// lookups; setting only one would leave the other resolving with its previous culture.
        /// </summary>
        public override void UpdateCulture(CultureInfo culture)
        {
            Labels.Culture = culture;
            Dialogs.Culture = culture;
        }
    }
}
