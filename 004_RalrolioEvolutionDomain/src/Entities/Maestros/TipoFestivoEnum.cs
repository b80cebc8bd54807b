namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// Implicit values from 0 in declaration order.
    /// </summary>
    public enum TipoFestivoEnum
    {
        Estatal,
        Comunitaria,
        Provincial,
        Local,
        Convenio,
        Centro
    }
}
