namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// Implicit values from 0 in declaration order. The later names stand for the same kinds as
    /// the first ones where they mean the same (national, regional, local, holiday period).
    /// </summary>
    public enum TipoFestivoEnum
    {
        Estatal,
        Comunitaria,
        Provincial,
        Local,
        Convenio,
        Centro,
        Local2,
        Vacacional,
        Lectivo,
        Fiesta,
        LibreDisposicion,
    }
}
