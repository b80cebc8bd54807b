using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Fila del listado de ocupaciones, con los porcentajes del último año y del anterior.
    /// </summary>
    [MapFrom(typeof(Ocupacion))]
    public class OcupacionListDto : BaseDto
    {
        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public ObservableCollection<PorcentajeOcupacionDto> PorcentajesOcupacion { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
