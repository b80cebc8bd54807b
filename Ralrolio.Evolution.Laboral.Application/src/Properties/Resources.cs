namespace Ralrolio.Evolution.Laboral.Application.Properties
{
    /// <summary>
    /// Texts of the application services.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Between code and description in a category's "code - description" text
        /// (CategoriaComparableListDto.CodigoDescripcion).
        /// </summary>
        internal static string Separator
        {
            get { return " - "; }
        }
    }
}
