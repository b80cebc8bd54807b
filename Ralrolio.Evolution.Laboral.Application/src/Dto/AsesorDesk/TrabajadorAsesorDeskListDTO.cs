/*
 * A worker list row mapped from the Trabajador entity. Its FichaId is set afterwards through a
 * chainable method visible only inside this assembly.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.AsesorDesk;

namespace Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk
{
    [MapFrom(typeof(Trabajador))]
    public class TrabajadorAsesorDeskListDto : BaseDto
    {
        public string CodigoTrabajador { get; set; }
        public string Nombre { get; set; }
        public string Apellido { get; set; }
        public string SegundoApellido { get; set; }
        public string NifCif { get; set; }
        public int FichaId { get; set; }

        internal TrabajadorAsesorDeskListDto WithFichaId(int id)
        {
            this.FichaId = id;
            return this;
        }

        public override string ToString()
        {
            // Renders as "code - name surname second-surname". A null part becomes empty, so a
            // missing second surname leaves a trailing space.
            return string.Format("{0} - {1} {2} {3}", this.CodigoTrabajador, this.Nombre, this.Apellido, this.SegundoApellido);
        }
    }
}
