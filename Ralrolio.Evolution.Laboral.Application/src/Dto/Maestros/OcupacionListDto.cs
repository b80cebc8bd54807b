using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Linq;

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

        /// <summary>
        /// Year of the newest percentages of the occupation (0 without any).
        /// </summary>
        public int AnyoUltimoEjercicio
        {
            get { return PorcentajesOcupacion == null ? 0 : PorcentajesOcupacion.Select(x => x.Anyo).DefaultIfEmpty().Max(); }
        }

        /// <summary>
        /// Year of the percentages before the newest ones (0 without them).
        /// </summary>
        public int AnyoPenultimoEjercicio
        {
            get { return PorcentajesOcupacion == null ? 0 : PorcentajesOcupacion.Select(x => x.Anyo).Distinct().OrderByDescending(x => x).Skip(1).FirstOrDefault(); }
        }
    }
}
