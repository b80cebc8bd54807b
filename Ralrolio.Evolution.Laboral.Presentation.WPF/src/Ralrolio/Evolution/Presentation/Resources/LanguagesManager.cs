using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralrolio.Evolution.Presentation.Resources
{
    /// <summary>
    /// The languages the labels are available in: the language they are written in and each
    /// culture a satellite resource assembly translates them into.
    /// </summary>
    public static class LanguagesManager
    {
        private const string IdiomaNeutro = "es-ES";

        private static IList<MenuItemLanguage> availableLanguages;

        public static IList<MenuItemLanguage> AvailableLanguages
        {
            get
            {
                if (availableLanguages == null)
                {
                    availableLanguages = LoadLanguages();
                }
                return availableLanguages;
            }
        }

        private static IList<MenuItemLanguage> LoadLanguages()
        {
            var cultures = new List<CultureInfo> { CultureInfo.GetCultureInfo(IdiomaNeutro) };
            cultures.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Where(c => c.Name != IdiomaNeutro && Labels.ResourceManager.GetResourceSet(c, true, false) != null));
            return cultures.Select(c => new MenuItemLanguage { Code = c.Name, Name = c.NativeName }).ToList();
        }
    }
}
