namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Colectivo de fomento del empleo del contrato; su número es el código de colectivo que se
    /// comunica.
    /// </summary>
    public enum TipoColectivoFomentoEmpleoEnum
    {
    }
}
