using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Ralrolio.Core.Presentation.Helpers
{
    public static class VisualElementFinder
    {
        /// <summary>
        /// Every element of type T under parent in the logical tree, depth first.
        /// </summary>
        public static IEnumerable<T> FindLogicalChildrens<T>(DependencyObject parent) where T : DependencyObject
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                if (child is T found)
                    yield return found;
                foreach (var descendant in FindLogicalChildrens<T>(child))
                    yield return descendant;
            }
        }
    }
}
