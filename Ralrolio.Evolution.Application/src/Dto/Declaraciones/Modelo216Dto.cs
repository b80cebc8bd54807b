using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;

namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    /// <summary>
    /// Form 216 (withholdings on non-residents' income), with the boxes of form 111.
    /// </summary>
    [MapFrom(typeof(Modelo216))]
    public class Modelo216Dto : Modelo111Dto
    {
        /// <summary>
        /// The result of the return, box 7 (the withholdings less a previous return's result).
        /// </summary>
        public override decimal Resumen
        {
            get { return C_07; }
            set { base.Resumen = value; }
        }
    }

    /// <summary>
    /// State tax agency variant of form 216.
    /// </summary>
    [MapFrom(typeof(Modelo216AEAT))]
    public class Modelo216AEATDto : Modelo216Dto
    {
    }

    /// <summary>
    /// Navarra variant of form 216.
    /// </summary>
    [MapFrom(typeof(Modelo216Navarra))]
    public class Modelo216NavarraDto : Modelo216Dto
    {
    }
}
