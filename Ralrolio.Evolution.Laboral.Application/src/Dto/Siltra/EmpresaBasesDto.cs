/*
 * Holds per-company worker counts for a SILTRA bases request on top of the inherited company
 * fields. Each setter stores the value and raises a change notification only when the new value
 * differs from the stored one.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Caliburn.Micro;

    /// <summary>
    /// Información de cada empresa en una <see cref="FicheroDto">solicitud</see> SILTRA
    /// </summary>
    public class EmpresaBasesDto : EmpresaSolicitudDto
    {
        private int numTrabajadores;
        public int NumTrabajadores { get => numTrabajadores; set { if (numTrabajadores != value) { numTrabajadores = value; NotifyOfPropertyChange("NumTrabajadores"); } } }

        private int numTrabajadoresGenerados;
        public int NumTrabajadoresGenerados { get => numTrabajadoresGenerados; set { if (numTrabajadoresGenerados != value) { numTrabajadoresGenerados = value; NotifyOfPropertyChange("NumTrabajadoresGenerados"); } } }
    }
}
