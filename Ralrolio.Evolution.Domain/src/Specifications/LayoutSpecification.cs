/*
 * Builds ISpecification<Layout> filters by wrapping a predicate in DirectSpecification. All three
 * methods match the same UserId, Grid and Screen triple. The second also requires an equal Name
 * and the third a true IsActive, so their results are always subsets of the first.
 */
using Ralrolio.Core.Domain.Entities.SaveLayouts;
using Ralrolio.Core.Domain.Specification;

namespace Ralrolio.Evolution.Domain.Specifications
{
    /// <summary>
    /// Finds saved grid layouts by their logical key: user, grid and screen.
    /// </summary>
    public static class LayoutSpecification
    {
        public static ISpecification<Layout> LayoutByLogicalKey(int userId, string grid, string screen)
        {
            // Returns every layout of the triple, whatever its Name or IsActive value.
            return new DirectSpecification<Layout>(x => x.UserId == userId && x.Grid == grid && x.Screen == screen);
        }

        public static ISpecification<Layout> LayoutByLogicalKeyAndName(int userId, string grid, string screen, string name)
        {
            return new DirectSpecification<Layout>(x => x.UserId == userId && x.Grid == grid && x.Screen == screen && x.Name == name);
        }

        public static ISpecification<Layout> LayoutByLogicalKeyAndActive(int userId, string grid, string screen)
        {
            return new DirectSpecification<Layout>(x => x.UserId == userId && x.Grid == grid && x.Screen == screen && x.IsActive);
        }
    }
}
