/*
 * Adds a single flag to the shared company row for a calculations request. Its setter raises a
 * change notification only on an actual change, so assigning the same value again stays silent.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Caliburn.Micro;

    /// <summary>
    /// Información de cada empresa en una <see cref="FicheroDto">solicitud</see> SILTRA
    /// </summary>
    public class EmpresaSolicitudCalculosDto : EmpresaSolicitudDto
    {
        private bool indicadorCalculosDesglosados;
        public bool IndicadorCalculosDesglosados
        {
            get => indicadorCalculosDesglosados;
            set
            {
                if (value != indicadorCalculosDesglosados)
                {
                    indicadorCalculosDesglosados = value;
                    NotifyOfPropertyChange("IndicadorCalculosDesglosados");
                }
            }
        }
    }
}
