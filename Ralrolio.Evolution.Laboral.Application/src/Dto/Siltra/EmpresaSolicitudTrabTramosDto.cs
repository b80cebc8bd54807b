/*
 * Adds the count held in NumTrabajadoresAlta to the shared company row for a workers-and-tramos
 * request. A change notification is raised only when the assigned count differs from the current
 * one.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Caliburn.Micro;

    /// <summary>
    /// Información de cada empresa en una <see cref="FicheroDto">solicitud</see> SILTRA
    /// </summary>
    public class EmpresaSolicitudTrabTramosDto : EmpresaSolicitudDto
    {
        private int numTrabajadoresAlta;

        public int NumTrabajadoresAlta
        {
            get => numTrabajadoresAlta;
            set
            {
                if (value != numTrabajadoresAlta)
                {
                    numTrabajadoresAlta = value;
                    NotifyOfPropertyChange("NumTrabajadoresAlta");
                }
            }
        }
    }
}
