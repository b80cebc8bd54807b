namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Codes of the centre's calculation conditions (TipoCondicionCalculoEmpresa.Codigo) that the
    /// code names. The code of this condition is in no data of this version: 46 is the next free
    /// one after the conditions the updaters add (13, 27 to 45).
    /// </summary>
    public enum CondicionCalculoEnum
    {
        EmpresaEnAutorregimen180DiasObligadaCotizarRegistradaExtranjero = 46,
    }
}
