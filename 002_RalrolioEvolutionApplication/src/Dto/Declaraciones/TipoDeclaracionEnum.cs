namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    /// <summary>
    /// Members are numbered implicitly, so a new filing type should be appended at the end to keep
    /// stored values stable.
    /// </summary>
    public enum TipoDeclaracionEnum
    {
        Modelo111,
        Modelo216,
        Modelo111Navarra,
        Modelo216Navarra,
        Modelo111Vizcaya,
        Modelo216Vizcaya,
        Modelo111Guipuzcoa,
        Modelo216Guipuzcoa,
        Modelo111Alava,
        Modelo216Alava,
        Modelo190,
        Modelo190Navarra,
        Modelo190Guipuzcoa,
        Modelo190Vizcaya,
        Modelo190Alava,
        Modelo296
    }
}
