// Stand-in for Caliburn.Micro written for this project: binds a view's named elements to its view model by name, the
// conventions the views rely on (a method of the name runs on a button's or menu item's Click, guarded by Can<Name>; a
// property of the name binds to the element's default property; Name_Part names the path Name.Part).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    internal static class ConventionBinder
    {
        private static readonly ConditionalWeakTable<DependencyObject, object> BoundViews = new ConditionalWeakTable<DependencyObject, object>();

        /// <summary>The names given in the view's own XAML (its name scope, or its content's for a window made around it).</summary>
        private static IEnumerable<FrameworkElement> NamedElements(DependencyObject view)
        {
            var scope = NameScope.GetNameScope(view);
            if (scope == null)
                return view is ContentControl host && host.Content is DependencyObject content ? NamedElements(content) : Enumerable.Empty<FrameworkElement>();
            var elements = scope is IEnumerable<KeyValuePair<string, object>> names ? names.Select(pair => pair.Value) : LogicalDescendants(view);
            return elements.OfType<FrameworkElement>().Where(e => e != view && !string.IsNullOrEmpty(e.Name) && scope.FindName(e.Name) == e).ToList();
        }

        private static IEnumerable<object> LogicalDescendants(DependencyObject parent)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                yield return child;
                foreach (var descendant in LogicalDescendants(child))
                    yield return descendant;
            }
        }

        public static void Bind(object viewModel, DependencyObject view)
        {
            if (viewModel == null || view == null || BoundViews.TryGetValue(view, out _))
                return;
            BoundViews.Add(view, null);
            var type = viewModel.GetType();
            foreach (var element in NamedElements(view))
            {
                var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => m.Name == element.Name && !m.IsSpecialName && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                // In this stub, a matching method is bound only on a button or menu item; on any
                // other element it gives neither an action nor a property binding. Caliburn.Micro
                // instead attaches the method to that element's default event.
                if (method != null && (element is ButtonBase || element is MenuItem))
                    BindAction(viewModel, view, element, method);
                else if (method == null)
                    BindProperty(viewModel, element);
            }
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).ToList();
            return properties.FirstOrDefault(p => p.Name == name)
                ?? properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The properties along Name_Part_..., or null when one of them is missing.</summary>
        private static List<PropertyInfo> ResolvePath(Type type, string name)
        {
            var path = new List<PropertyInfo>();
            foreach (var part in name.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var property = FindProperty(type, part);
                if (property == null)
                    return null;
                path.Add(property);
                type = property.PropertyType;
            }
            return path.Count == 0 ? null : path;
        }

        private static DependencyProperty FindDependencyProperty(DependencyObject element, string name)
        {
            for (var type = element.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field?.GetValue(null) is DependencyProperty property && !property.ReadOnly)
                    return property;
            }
            return null;
        }

        private static bool IsList(Type type)
        {
            return type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type);
        }

        /// <summary>The element's default property for a value of the type: an editor's EditValue, a text box's Text...</summary>
        private static DependencyProperty ValueProperty(FrameworkElement element, Type valueType)
        {
            if (IsList(valueType) && FindDependencyProperty(element, "ItemsSource") is DependencyProperty itemsSource)
                return itemsSource;
            if (FindDependencyProperty(element, "EditValue") is DependencyProperty editValue)
                return editValue;
            switch (element)
            {
                case TextBox _: return TextBox.TextProperty;
                case TextBlock _: return TextBlock.TextProperty;
                case ToggleButton _: return ToggleButton.IsCheckedProperty;
                case ButtonBase _: return null;
                case RangeBase _: return RangeBase.ValueProperty;
                case DatePicker _: return DatePicker.SelectedDateProperty;
                case Image _: return Image.SourceProperty;
                case Expander _: return Expander.IsExpandedProperty;
                case ContentControl _ when element is Label || valueType.IsValueType || valueType == typeof(string):
                    return ContentControl.ContentProperty;
                case ContentControl _: return View.ModelProperty;
            }
            return valueType == typeof(bool) || valueType == typeof(Visibility) ? UIElement.VisibilityProperty : null;
        }

        private static void BindProperty(object viewModel, FrameworkElement element)
        {
            var path = ResolvePath(viewModel.GetType(), element.Name);
            if (path == null)
                return;
            var last = path[path.Count - 1];
            var target = ValueProperty(element, last.PropertyType);
            if (target == null || BindingOperations.GetBindingBase(element, target) != null)
                return;
            element.SetBinding(target, NewBinding(viewModel, path, target));
            if (target.Name == "ItemsSource")
                BindSelection(viewModel, element, path);
        }

        private static Binding NewBinding(object viewModel, List<PropertyInfo> path, DependencyProperty target)
        {
            var last = path[path.Count - 1];
            var binding = new Binding(string.Join(".", path.Select(p => p.Name)))
            {
                Source = viewModel,
                Mode = last.CanWrite && last.GetSetMethod() != null ? BindingMode.TwoWay : BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                ValidatesOnExceptions = true,
                ValidatesOnDataErrors = typeof(IDataErrorInfo).IsAssignableFrom(path.Count > 1 ? path[path.Count - 2].PropertyType : viewModel.GetType()),
            };
            if (target == UIElement.VisibilityProperty && last.PropertyType == typeof(bool))
                binding.Converter = new BooleanToVisibilityConverter();
            return binding;
        }

        /// <summary>A list's selection goes to Active/Selected/Current and the singular of its name, beside the list.</summary>
        private static void BindSelection(object viewModel, FrameworkElement element, List<PropertyInfo> path)
        {
            var selected = FindDependencyProperty(element, "EditValue") ?? FindDependencyProperty(element, "SelectedItem");
            if (selected == null || BindingOperations.GetBindingBase(element, selected) != null)
                return;
            var owner = path.Count > 1 ? path[path.Count - 2].PropertyType : viewModel.GetType();
            var name = path[path.Count - 1].Name;
            // Singulars: Categories -> Category, Empresas -> Empresa, and the Spanish Trabajadores -> Trabajador.
            var singulars = name.EndsWith("ies", StringComparison.Ordinal) ? new[] { name.Substring(0, name.Length - 3) + "y" }
                : name.EndsWith("es", StringComparison.Ordinal) ? new[] { name.TrimEnd('s'), name.Substring(0, name.Length - 2) } : new[] { name.TrimEnd('s') };
            // Caliburn.Micro's singular only turns a final "ies" into "y" and trims trailing s.
            // This stub also tries dropping "es", so Trabajadores finds ActiveTrabajador as well
            // as ActiveTrabajadore.
            var property = singulars.SelectMany(singular => new[] { "Active", "Selected", "Current" }.Select(prefix => FindProperty(owner, prefix + singular)))
                .FirstOrDefault(p => p != null);
            if (property != null)
                element.SetBinding(selected, NewBinding(viewModel, path.Take(path.Count - 1).Concat(new[] { property }).ToList(), selected));
        }

        private static void BindAction(object viewModel, DependencyObject view, FrameworkElement element, MethodInfo method)
        {
            var guard = GuardOf(viewModel, method.Name, out var guardIsMethod);
            if (guard != null && BindingOperations.GetBindingBase(element, UIElement.IsEnabledProperty) == null)
            {
                element.IsEnabled = guard();
                if (viewModel is INotifyPropertyChanged notifying)
                    notifying.PropertyChanged += (sender, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "Can" + method.Name || guardIsMethod)
                            element.Dispatcher.BeginInvoke(new Action(() => element.IsEnabled = guard()));
                    };
            }
            var handler = new RoutedEventHandler((sender, e) =>
            {
                // This stub checks the guard again on every click. Caliburn.Micro checks it at
                // invocation only when ActionMessage.EnforceGuardsDuringInvocation is set.
                if (guard != null && !guard())
                    return;
                var parameters = method.GetParameters().Select(p => ParameterValue(p, view, element, e)).ToArray();
                try
                {
                    // The method's return value is dropped in this stub. Caliburn.Micro runs a
                    // returned IResult, IEnumerable<IResult> or Task as a coroutine.
                    method.Invoke(viewModel, parameters);
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            });
            if (element is ButtonBase button)
                button.Click += handler;
            else
                ((MenuItem)element).Click += handler;
        }

        /// <summary>Can<Name> as a property, or as a method without parameters.</summary>
        private static Func<bool> GuardOf(object viewModel, string name, out bool isMethod)
        {
            isMethod = false;
            var type = viewModel.GetType();
            var property = FindProperty(type, "Can" + name);
            if (property != null && property.Name == "Can" + name && property.PropertyType == typeof(bool))
                return () => (bool)property.GetValue(viewModel, null);
            var method = type.GetMethod("Can" + name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            isMethod = method != null && method.ReturnType == typeof(bool);
            if (isMethod)
                return () => (bool)method.Invoke(viewModel, null);
            return null;
        }

        /// <summary>A parameter by its name: eventArgs, source, dataContext, view, or a named element of the view.</summary>
        private static object ParameterValue(ParameterInfo parameter, DependencyObject view, FrameworkElement source, RoutedEventArgs e)
        {
            object value;
            switch (parameter.Name.ToLowerInvariant())
            {
                case "eventargs": value = e; break;
                case "source": value = source; break;
                case "datacontext": value = source.DataContext; break;
                case "view": value = view; break;
                default:
                    value = NamedElements(view).FirstOrDefault(n => string.Equals(n.Name, parameter.Name, StringComparison.OrdinalIgnoreCase));
                    break;
            }
            if (value != null && parameter.ParameterType.IsInstanceOfType(value))
                return value;
            if (parameter.HasDefaultValue)
                return parameter.DefaultValue;
            return parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null;
        }
    }
}
