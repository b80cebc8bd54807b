using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Modules
{
    /// <summary>
    /// The modules of the application: the Ralrolio assemblies beside it, loaded on first use.
    /// </summary>
    public static class Modules
    {
        private const string AssemblyPrefix = "Ralrolio";

        /// <summary>
        /// Every type of the loaded Ralrolio assemblies.
        /// </summary>
        public static IEnumerable<Type> AllClasses
        {
            get
            {
                LoadAssemblies();
                List<Type> types = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.IsDynamic && a.GetName().Name.StartsWith(AssemblyPrefix, StringComparison.Ordinal))
                    .SelectMany(Types).ToList();
                // A type that can't be laid out may only show it once a type built on it has been
                // looked at, so every type is looked at before any is kept.
                types.ForEach(t => Loads(t));
                return types.Where(Loads).ToList();
            }
        }

        private static void LoadAssemblies()
        {
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, AssemblyPrefix + "*.dll"))
            {
                if (loaded.Contains(Path.GetFileNameWithoutExtension(file))) continue;
                try { Assembly.LoadFrom(file); }
                catch (BadImageFormatException) { }
                catch (FileLoadException) { }
            }
        }

        private static IEnumerable<Type> Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>
        /// Whether the type can be laid out here: one with a field of a library this platform
        /// lacks (WPF's, under Mono) can't, and is left out.
        /// </summary>
        private static bool Loads(Type type)
        {
            try
            {
                typeof(Data.EFUnitWork).IsAssignableFrom(type);
                return true;
            }
            catch (TypeLoadException)
            {
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }
    }
}
