namespace Ralrolio.Core.Presentation.Restricters
{
    using Ralrolio.Core.Presentation.ViewModels;

    /// <summary>
    /// Verificador de restricciones de acceso a ventanas.
    /// </summary>
    public interface IRestrictersChecker
    {
        /// <summary>
        /// Verifica las restricciones del viewModel pasado como parámetro.
        /// </summary>
        /// <param name="viewModel">viewModel a verificar.</param>
        /// <returns>RestricterResult</returns>
        RestricterResult CheckRestrictions(DXDockingScreen viewModel, bool openMenuOption = false);
    }
}
