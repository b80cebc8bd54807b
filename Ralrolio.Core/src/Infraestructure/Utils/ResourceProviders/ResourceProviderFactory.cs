using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Modules;

namespace Ralrolio.Core.Infraestructure.Utils.ResourceProviders
{
    /// <summary>
    /// Translates keys through the resource providers of the loaded Ralrolio modules; a key that
    /// no module knows is returned as it is.
    /// </summary>
    public static class ResourceProviderFactory
    {
        private static readonly object Sync = new object();
        private static IList<IResourceProvider> providers;

        private static IEnumerable<IResourceProvider> Providers
        {
            get
            {
                if (providers == null)
                {
                    lock (Sync)
                    {
                        if (providers == null) providers = FindProviders();
                    }
                }
                return providers;
            }
        }

        public static string TranslateLabel(string key, string cultureCode = null)
        {
            CultureInfo culture = Culture(cultureCode);
            return Providers.Select(p => p.GetLabel(key, culture)).FirstOrDefault(t => t != null) ?? key;
        }

        public static string TranslateDialogLabel(string key, string cultureCode = null)
        {
            CultureInfo culture = Culture(cultureCode);
            return Providers.Select(p => p.GetDialog(key, culture)).FirstOrDefault(t => t != null) ?? key;
        }

        /// <summary>
        /// The label followed by a colon, as it heads a value.
        /// </summary>
        public static string TranslateLabelWithColon(string key, string cultureCode = null)
        {
            return TranslateLabel(key, cultureCode) + ":";
        }

        /// <summary>
        /// The culture of a report: the worker's language first, then the centre's, then the
        /// company's; the current UI culture when none is set.
        /// </summary>
        public static string GetCultureCodeReport(string idiomaEmpresa, string idiomaCentro, string idiomaTrabajador)
        {
            return new[] { idiomaTrabajador, idiomaCentro, idiomaEmpresa }.FirstOrDefault(i => !string.IsNullOrWhiteSpace(i))
                   ?? CultureInfo.CurrentUICulture.Name;
        }

        private static CultureInfo Culture(string cultureCode)
        {
            return string.IsNullOrEmpty(cultureCode) ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(cultureCode);
        }

        private static IList<IResourceProvider> FindProviders()
        {
            var found = new List<IResourceProvider>();
            foreach (Type type in Modules.AllClasses.Where(t => typeof(IResourceProvider).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
                found.Add((IResourceProvider)Activator.CreateInstance(type));
            return found;
        }
    }
}
