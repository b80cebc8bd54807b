namespace Ralrolio.Evolution.Presentation.Helpers
{
    /// <summary>
    /// Fills in the location of an address as its postal code is typed.
    /// </summary>
    public interface ILocationAssignator
    {
        /// <summary>
        /// Sets the province of the address (a located DTO) from its postal code.
        /// </summary>
        void AssignProvincia(object changed);
    }
}
