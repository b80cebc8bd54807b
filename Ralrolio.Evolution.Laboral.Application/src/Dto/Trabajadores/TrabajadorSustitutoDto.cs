/*
 * Carries a substitute worker's name parts and NAF; NombreCompleto joins the three names with
 * single spaces, so a missing second surname leaves a trailing space, and ToString returns only
 * the NAF.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    public class TrabajadorSustitutoDto : BaseDto
    {
        public string Nombre { get; set; }

        public string Apellido { get; set; }

        public string SegundoApellido { get; set; }

        public string NombreCompleto
        {
            get { return string.Format("{0} {1} {2}", Nombre, Apellido, SegundoApellido); }
        }

        public string NAF { get; set; }

        public override string ToString()
        {
            return NAF;
        }
    }
}
