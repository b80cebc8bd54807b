using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;

namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    /// <summary>
    /// Form 111 (withholdings on work and professional income): thirty box amounts, stored as
    /// they are declared; the regional variants compute some of them.
    /// </summary>
    [MapFrom(typeof(Modelo111))]
    public class Modelo111Dto : DeclaracionDto
    {
        public virtual decimal C_01 { get; set; }

        public virtual decimal C_02 { get; set; }

        public virtual decimal C_03 { get; set; }

        public virtual decimal C_04 { get; set; }

        public virtual decimal C_05 { get; set; }

        public virtual decimal C_06 { get; set; }

        public virtual decimal C_07 { get; set; }

        public virtual decimal C_08 { get; set; }

        public virtual decimal C_09 { get; set; }

        public virtual decimal C_10 { get; set; }

        public virtual decimal C_11 { get; set; }

        public virtual decimal C_12 { get; set; }

        public virtual decimal C_13 { get; set; }

        public virtual decimal C_14 { get; set; }

        public virtual decimal C_15 { get; set; }

        public virtual decimal C_16 { get; set; }

        public virtual decimal C_17 { get; set; }

        public virtual decimal C_18 { get; set; }

        public virtual decimal C_19 { get; set; }

        public virtual decimal C_20 { get; set; }

        public virtual decimal C_21 { get; set; }

        public virtual decimal C_22 { get; set; }

        public virtual decimal C_23 { get; set; }

        public virtual decimal C_24 { get; set; }

        public virtual decimal C_25 { get; set; }

        public virtual decimal C_26 { get; set; }

        public virtual decimal C_27 { get; set; }

        public virtual decimal C_28 { get; set; }

        public virtual decimal C_29 { get; set; }

        public virtual decimal C_30 { get; set; }

        /// <summary>
        /// The result of the return, box 30 (what the summary rows show and the returns screen saves).
        /// </summary>
        public override decimal Resumen
        {
            get { return C_30; }
            set { base.Resumen = value; }
        }
    }

    /// <summary>
    /// State tax agency variant of form 111.
    /// </summary>
    [MapFrom(typeof(Modelo111AEAT))]
    public class Modelo111AEATDto : Modelo111Dto
    {
    }

    /// <summary>
    /// Alava variant of form 111.
    /// </summary>
    [MapFrom(typeof(Modelo111Alava))]
    public class Modelo111AlavaDto : Modelo111ForalDto
    {
    }

    /// <summary>
    /// Guipuzcoa variant of form 111.
    /// </summary>
    [MapFrom(typeof(Modelo111Guipuzcoa))]
    public class Modelo111GuipuzcoaDto : Modelo111Dto
    {
    }

    /// <summary>
    /// Vizcaya variant of form 111.
    /// </summary>
    [MapFrom(typeof(Modelo111Vizcaya))]
    public class Modelo111VizcayaDto : Modelo111ForalDto
    {
    }

    /// <summary>
    /// Navarra variant of form 111.
    /// </summary>
    [MapFrom(typeof(Modelo111Navarra))]
    public class Modelo111NavarraDto : Modelo111Dto
    {
    }
}
