/*
 * Carries an identification type mapped from its domain entity as a code and a description, shown
 * together as one string.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Application.Dto.Base;


namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof(TipoIdentificacion))]
    public class TipoIdentificacionDto : BaseDto
    {
        public TipoIdentificacionDto() { }

        public string Codigo { get; set; }
        
        public string Descripcion { get; set; }

        public override string ToString()
        {
            // Null parts render as empty text, so code 01 with no description gives "01 - ".
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
        }
    }
}
