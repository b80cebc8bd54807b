using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// The temporary-incapacity (IT) and permanent-incapacity (IMS) rates of an activity code for a year.
    /// </summary>
    [MapFrom(typeof(PorcentajeCNAE))]
    public class PorcentajeCNAEDto : BaseDto
    {
        public int Anyo { get; set; }

        public decimal PorcentajeIT { get; set; }

        public decimal PorcentajeIMS { get; set; }
    }
}
