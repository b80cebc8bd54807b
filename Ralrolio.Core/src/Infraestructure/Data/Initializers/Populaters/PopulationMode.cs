namespace Ralrolio.Core.Infraestructure.Data.Initializers.Populaters
{
    /// <summary>
    /// The values of the PopulationMode setting, which tells the start what filling the database
    /// gets.
    /// </summary>
    public enum PopulationMode
    {
        UPDATE,
        SOLOADD,
        Update,
        Development
    }
}
