namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Colectivo por el que el contrato está bonificado; su número es el código que se comunica.
    /// </summary>
    public enum TipoColectivoBonificadoEnum
    {
    }
}
