// Stand-in for Caliburn.Micro written for this project: finds and creates a view model's view by name (Foo.ViewModels.XViewModel -> Foo.Views.XView, or XView beside it) and binds the two (data context, then the named elements by ConventionBinder).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>
    /// Assemblies searched for views besides the view model's own; the bootstrapper adds its
    /// SelectAssemblies.
    /// </summary>
    public static class AssemblySource
    {
        public static readonly List<Assembly> Instance = new List<Assembly>();
    }

    public static class ViewLocator
    {
        /// <summary>The full names a view of the model type may have, in the order tried.</summary>
        internal static IEnumerable<string> ViewTypeNames(Type modelType)
        {
            var name = modelType.Name;
            var arity = name.IndexOf('`');
            if (arity >= 0)
                name = name.Substring(0, arity);
            if (name.EndsWith("ViewModel", StringComparison.Ordinal))
                name = name.Substring(0, name.Length - "ViewModel".Length) + "View";
            var segments = (modelType.Namespace ?? string.Empty).Split('.');
            var viewsNamespace = string.Join(".", segments.Select(s => s == "ViewModels" ? "Views" : s));
            return new[] { viewsNamespace, modelType.Namespace }
                .Distinct()
                .Select(ns => string.IsNullOrEmpty(ns) ? name : ns + "." + name)
                .Where(viewName => viewName != modelType.FullName);
        }

        public static Type LocateTypeForModelType(Type modelType, DependencyObject displayLocation, object context)
        {
            var assemblies = new[] { modelType.Assembly }.Concat(AssemblySource.Instance).Distinct().ToList();
            return ViewTypeNames(modelType)
                .SelectMany(viewName => assemblies.Select(a => a.GetType(viewName)))
                .FirstOrDefault(type => type != null && typeof(UIElement).IsAssignableFrom(type));
        }

        public static UIElement LocateForModelType(Type modelType, DependencyObject displayLocation, object context)
        {
            var viewType = LocateTypeForModelType(modelType, displayLocation, context);
            if (viewType == null)
                return new TextBlock { Text = "No view found for " + modelType.FullName + "." };
            return (UIElement)Activator.CreateInstance(viewType);
        }

        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            return LocateForModelType(model.GetType(), displayLocation, context);
        }
    }

    public static class ViewModelBinder
    {
        /// <summary>
        /// Makes the model the view's data context, binds the view's named elements to the model's
        /// members of their names and attaches the view to the model.
        /// </summary>
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            XamlPlatformProvider.Install();
            if (view is FrameworkElement element)
                element.DataContext = viewModel;
            ConventionBinder.Bind(viewModel, view);
            (viewModel as IViewAware)?.AttachView(view, context);
        }
    }
}
