/*
 * Static helpers that create Layout entities. Each overload sets only the properties it is given
 * and leaves the rest at their defaults.
 */
using Ralrolio.Core.Domain.Entities.SaveLayouts;

namespace Ralrolio.Core.Domain.Entities.Factory
{
    /// <summary>
    /// Creates grid layouts.
    /// </summary>
    public static class LayoutFactory
    {
        public static Layout CreateLayout()
        {
            return new Layout();
        }

        public static Layout CreateLayout(string name)
        {
            return new Layout { Name = name };
        }

        /// <summary>
        /// None of the values are checked.
        /// </summary>
        public static Layout CreateLayout(int userId, string grid, string screen, string name)
        {
            return new Layout { UserId = userId, Grid = grid, Screen = screen, Name = name };
        }
    }
}
