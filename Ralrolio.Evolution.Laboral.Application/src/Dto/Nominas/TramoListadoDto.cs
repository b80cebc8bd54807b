/*
 * Listing row that adds CCC and Centro to the tramo data. Its own Trabajador property gates both
 * the NIF and the affiliation number.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    public class TramoListadoDto : TramoDto
    {

        public string CCC { get; set; }

        public string Trabajador { get; set; }

        /// <summary>
        /// Empty whenever this type's Trabajador is null or empty, whatever NIF holds.
        /// </summary>
        public string NIFTrabajador { get { return string.IsNullOrEmpty(Trabajador) ? string.Empty : NIF; } }

        public string NAFTrabajador { get { return string.IsNullOrEmpty(Trabajador) ? string.Empty : NumeroAfiliacion; } }

        public string Centro { get; set; }
    }
}
