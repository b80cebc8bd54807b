/*
 * Declares Modelo216 subtypes for regional returns. Modelo216Foral and Modelo216Vizcaya override a
 * subset of the base boxes with accessors that only forward to the base property, so reading or
 * writing these boxes works exactly as it does on Modelo216. Modelo216Guipuzcoa adds nothing to
 * Modelo216Foral. Modelo216Vizcaya derives directly from Modelo216, not from Modelo216Foral, so it
 * does not get the foral overrides.
 */
namespace Ralrolio.Evolution.Domain.Entities.Declaraciones
{
    public class Modelo216Guipuzcoa : Modelo216Foral
    {
        public Modelo216Guipuzcoa() : base() { }
    }

    public class Modelo216Vizcaya : Modelo216
    {
        /// <summary>
        /// Modelo216Vizcaya overrides only C_01 to C_06 and C_14. Every other box comes unchanged
        /// from Modelo216.
        /// </summary>
        public override decimal C_01 { get => base.C_01; set => base.C_01 = value; }
        public override decimal C_02 { get => base.C_02; set => base.C_02 = value; }
        public override decimal C_03 { get => base.C_03; set => base.C_03 = value; }
        public override decimal C_04 { get => base.C_04; set => base.C_04 = value; }
        public override decimal C_05 { get => base.C_05; set => base.C_05 = value; }
        public override decimal C_06 { get => base.C_06; set => base.C_06 = value; }
        public override decimal C_14 { get => base.C_14; set => base.C_14 = value; }
        public Modelo216Vizcaya() : base() { }
    }

    public class Modelo216Foral : Modelo216
    {
        public Modelo216Foral() : base() { }

        /// <summary>
        /// Overrides C_01 to C_10, C_25, C_29 and C_30. Modelo216Guipuzcoa and Modelo216Alava
        /// derive from this class, so they inherit these same forwarding overrides, and a change
        /// here affects both.
        /// </summary>
        public override decimal C_01 { get => base.C_01; set => base.C_01 = value; }
        public override decimal C_02 { get => base.C_02; set => base.C_02 = value; }
        public override decimal C_03 { get => base.C_03; set => base.C_03 = value; }
        public override decimal C_04 { get => base.C_04; set => base.C_04 = value; }
        public override decimal C_05 { get => base.C_05; set => base.C_05 = value; }
        public override decimal C_06 { get => base.C_06; set => base.C_06 = value; }
        public override decimal C_07 { get => base.C_07; set => base.C_07 = value; }
        public override decimal C_08 { get => base.C_08; set => base.C_08 = value; }
        public override decimal C_09 { get => base.C_09; set => base.C_09 = value; }
        public override decimal C_10 { get => base.C_10; set => base.C_10 = value; }
        public override decimal C_25 { get => base.C_25; set => base.C_25 = value; }
        public override decimal C_29 { get => base.C_29; set => base.C_29 = value; }
        public override decimal C_30 { get => base.C_30; set => base.C_30 = value; }
    }
}
