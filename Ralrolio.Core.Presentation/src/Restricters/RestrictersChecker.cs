/*
 * Runs every restricter found by reflection against a docking view model and reports the first
 * failure. The list of concrete IRestricter classes is built once, from the non-dynamic assemblies
 * loaded at first use, and cached in a static field. CheckRestrictions resolves each class from
 * the Unity container by class name and stops at the first failing result. It shows that
 * restricter's warning when it is an IWarningRestricter; if no restricter fails, it returns
 * SuccessResult.
 */
namespace Ralrolio.Core.Presentation.Restricters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Presentation.ViewModels;

    using Unity;

    public class RestrictersChecker : IRestrictersChecker
    {
        private static IList<Type> restricters;

        private static IList<Type> Restricters
        {
            get
            {
                if (restricters == null)
                {
                    restricters = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                        .SelectMany(LoadableTypes)
                        .Where(x => x.IsClass && !x.IsAbstract && typeof(IRestricter).IsAssignableFrom(x))
                        .ToList();
                }

                return restricters;
            }
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            // When some types fail to load, the ones that did load are still scanned instead of
            // the whole assembly being dropped.
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        public RestricterResult CheckRestrictions(DXDockingScreen viewModel, bool openMenuOption = false)
        {
			foreach(var restricterType in Restricters)
			{
                if (!ContainerBootstrapper.Container.IsRegistered<IRestricter>(restricterType.Name)) continue;

				var restricter = ContainerBootstrapper.Container.Resolve<IRestricter>(restricterType.Name);

				var restricterResult = restricter.Check(viewModel);

				if (restricterResult.Success)
					continue;

				var windowRestricter = restricter as IWarningRestricter;
				if (windowRestricter != null)
					windowRestricter.ShowWarning();

				return restricterResult;
			}

			return RestricterResult.SuccessResult;
        }
    }
}
