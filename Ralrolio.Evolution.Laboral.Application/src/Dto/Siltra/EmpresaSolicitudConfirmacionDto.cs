namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    /// <summary>
    /// Información de cada empresa en una <see cref="FicheroDto">solicitud</see> SILTRA
    /// </summary>
    public class EmpresaSolicitudConfirmacionDto : EmpresaSolicitudDto
    {
    }
}
