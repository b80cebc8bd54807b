/*
 * Carries a paga extra code and an optional day count, where null NumeroDias means no value was
 * supplied.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    public class DatosReciboPagaExtraDto : BaseDto
    {
        [DataMember]
        public string CodigoPagaExtra { get; set; }

        [DataMember]
        public decimal? NumeroDias { get; set; }
    }
}
