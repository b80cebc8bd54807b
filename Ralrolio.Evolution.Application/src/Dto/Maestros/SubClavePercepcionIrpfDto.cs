using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// A subkey of an income-tax payment key, with the reduction it carries.
    /// </summary>
    [MapFrom(typeof(SubClavePercepcionIrpf))]
    public class SubClavePercepcionIrpfDto : BaseDto
    {
        public string Codigo { get; set; }

        public decimal PorcentajeReduccion { get; set; }
    }
}
