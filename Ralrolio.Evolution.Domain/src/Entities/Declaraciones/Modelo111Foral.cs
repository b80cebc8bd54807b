/*
 * Declares regional tax-return types as thin subclasses whose constructors only call the base
 * constructor, so most of them add nothing except a distinct type. Modelo111Foral extends
 * Modelo111 with extra decimal boxes in these ranges: C_31 to C_39, C_50 to C_58, C_60 to C_68,
 * C_70 to C_78 and C_80 to C_87. There are no boxes in the forties or at 59, 69 or 79. Every extra
 * box is virtual, so a subtype can override it.
 */
namespace Ralrolio.Evolution.Domain.Entities.Declaraciones
{
    /// <summary>
    /// Model216Alava derives from Modelo111Foral, so it carries the Modelo111 boxes plus the foral
    /// ones. The similarly named Modelo216Alava below derives from Modelo216Foral instead; choose
    /// between them by their base type, not by the name.
    /// </summary>
    public class Model216Alava : Modelo111Foral
    {
        public Model216Alava() : base() { }
    }

    /// <summary>
    /// The three Modelo296 subtypes for Alava, Guipuzcoa and Vizcaya are empty. Any code that needs
    /// to tell the regions apart must test the runtime type.
    /// </summary>
    public class Modelo296Alava : Modelo296
    {
        public Modelo296Alava() : base() { }
    }

    public class Modelo296Guipuzcoa : Modelo296
    {
        public Modelo296Guipuzcoa() : base() { }
    }

    public class Modelo296Vizcaya : Modelo296
    {
        public Modelo296Vizcaya() : base() { }
    }

    public class Modelo216Alava : Modelo216Foral
    {
        public Modelo216Alava() : base() { }
    }

    public class Modelo111Foral : Modelo111
    {
        /// <summary>
        /// Each box is a decimal, so it reads 0 until it is set, and a box that is never filled
        /// still holds a valid zero.
        /// </summary>
        public virtual decimal C_31 { get; set; }
        public virtual decimal C_32 { get; set; }
        public virtual decimal C_33 { get; set; }
        public virtual decimal C_34 { get; set; }
        public virtual decimal C_35 { get; set; }
        public virtual decimal C_36 { get; set; }
        public virtual decimal C_37 { get; set; }
        public virtual decimal C_38 { get; set; }
        public virtual decimal C_39 { get; set; }
        public virtual decimal C_50 { get; set; }
        public virtual decimal C_51 { get; set; }
        public virtual decimal C_52 { get; set; }
        public virtual decimal C_53 { get; set; }
        public virtual decimal C_54 { get; set; }
        public virtual decimal C_55 { get; set; }
        public virtual decimal C_56 { get; set; }
        public virtual decimal C_57 { get; set; }
        public virtual decimal C_58 { get; set; }

        public virtual decimal C_60 { get; set; }
        public virtual decimal C_61 { get; set; }
        public virtual decimal C_62 { get; set; }
        public virtual decimal C_63 { get; set; }
        public virtual decimal C_64 { get; set; }
        public virtual decimal C_65 { get; set; }
        public virtual decimal C_66 { get; set; }
        public virtual decimal C_67 { get; set; }
        public virtual decimal C_68 { get; set; }
        public virtual decimal C_70 { get; set; }
        public virtual decimal C_71 { get; set; }
        public virtual decimal C_72 { get; set; }
        public virtual decimal C_73 { get; set; }
        public virtual decimal C_74 { get; set; }
        public virtual decimal C_75 { get; set; }
        public virtual decimal C_76 { get; set; }
        public virtual decimal C_77 { get; set; }
        public virtual decimal C_78 { get; set; }
        public virtual decimal C_80 { get; set; }
        public virtual decimal C_81 { get; set; }
        public virtual decimal C_82 { get; set; }
        public virtual decimal C_83 { get; set; }
        public virtual decimal C_84 { get; set; }
        public virtual decimal C_85 { get; set; }
        public virtual decimal C_86 { get; set; }
        public virtual decimal C_87 { get; set; }

        /// <summary>
        /// The constructor only calls the Modelo111 constructor, so all the extra boxes start at
        /// zero.
        /// </summary>
        public Modelo111Foral() : base() { }
    }
}
