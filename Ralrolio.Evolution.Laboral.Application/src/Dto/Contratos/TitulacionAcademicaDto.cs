/*
 * Carries a Codigo and a Descripcion, declared by MapFrom as mapped from TitulacionAcademica, and
 * renders both as one line of text.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Titulación académica del trabajador para el contrato.
    /// </summary>
    [MapFrom(typeof(TitulacionAcademica))]
    public class TitulacionAcademicaDto : BaseDto
    {
        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public override string ToString()
        {
            // Gives "Codigo - Descripcion", for example "03 - Grado"; a null part prints as empty
            // text, as string.Format does.
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
