using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// An activity code (CNAE) with its accident-insurance rates by year.
    /// </summary>
    [MapFrom(typeof(LineaCodigoCNAE))]
    public class LineaCodigoCNAEDto : BaseDto
    {
        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public IList<PorcentajeCNAEDto> PorcentajesCNAE { get; set; }

        /// <summary>
        /// The code, which the contract forms' CNAE field writes.
        /// </summary>
        public override string ToString()
        {
            return Codigo;
        }
    }
}
