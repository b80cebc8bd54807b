namespace Ralrolio.Evolution.Presentation.Restrictions
{
    /// <summary>
    /// Marks a screen that opens only while the user has a company selected.
    /// </summary>
    public interface IEmpresaRestriction
    {
    }
}
