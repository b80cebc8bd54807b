/*
 * Keeps the thirty box amounts of a withholding return as plain decimal state on top of the
 * Declaracion base. Each property reads and writes only its own backing field, with no checks,
 * rounding or totals across boxes, so callers may fill boxes in any order. Only some boxes are
 * virtual, and a subclass can override just those. Modelo111AEAT adds nothing and only inherits
 * this state.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Entities.Declaraciones
{
    /// <summary>
    /// Withholding return with thirty numbered box amounts C_01 to C_30; the Modelo216 records
    /// inherit the same thirty boxes.
    /// </summary>
    public class Modelo111 : Declaracion
    {
        /// <summary>
        /// Boxes are decimal, so euro amounts keep exact cents; each starts at zero, and zero
        /// cannot be told apart from an empty box.
        /// </summary>
        private decimal _C_01;
        /// <summary>
        /// The other backing fields follow the same pattern, and only their own property touches
        /// each one, so setting one box never changes another.
        /// </summary>
        private decimal _C_02;
        private decimal _C_03;
        private decimal _C_04;
        private decimal _C_05;
        private decimal _C_06;
        private decimal _C_07;
        private decimal _C_08;
        private decimal _C_09;
        private decimal _C_10;
        private decimal _C_11;
        private decimal _C_12;
        private decimal _C_13;
        private decimal _C_14;
        private decimal _C_15;
        private decimal _C_16;
        private decimal _C_17;
        private decimal _C_18;
        private decimal _C_19;
        private decimal _C_20;
        private decimal _C_21;
        private decimal _C_22;
        private decimal _C_23;
        private decimal _C_24;
        private decimal _C_25;
        private decimal _C_26;
        private decimal _C_27;
        private decimal _C_28;
        private decimal _C_29;
        private decimal _C_30;

	    /// <summary>
	    /// Sets nothing and implicitly runs the parameterless Declaracion constructor, so every box
	    /// keeps its default until a caller assigns it.
	    /// </summary>
	    public Modelo111() {}

        /// <summary>
        /// C_01 to C_10 are virtual, so a subclass can override how these boxes are read or stored,
        /// and that override applies even to callers holding a Modelo111 reference.
        /// </summary>
        public virtual decimal C_01
        {
            get { return _C_01; }
            // Stores the value exactly as given, so negative amounts, any number of decimal places
            // and values that disagree with other boxes are all accepted.
            set { _C_01 = value; }
        }

        public virtual decimal C_02
        {
            get { return _C_02; }
            set { _C_02 = value; }
        }

        public virtual decimal C_03
        {
            get { return _C_03; }
            set { _C_03 = value; }
        }

        public virtual decimal C_04
        {
            get { return _C_04; }
            set { _C_04 = value; }
        }

        public virtual decimal C_05
        {
            get { return _C_05; }
            set { _C_05 = value; }
        }

        public virtual decimal C_06
        {
            get { return _C_06; }
            set { _C_06 = value; }
        }

        public virtual decimal C_07
        {
            get { return _C_07; }
            set { _C_07 = value; }
        }

        public virtual decimal C_08
        {
            get { return _C_08; }
            set { _C_08 = value; }
        }

        public virtual decimal C_09
        {
            get { return _C_09; }
            set { _C_09 = value; }
        }

        public virtual decimal C_10
        {
            get { return _C_10; }
            set { _C_10 = value; }
        }

        /// <summary>
        /// C_11 to C_13 are not virtual, so no subclass can override them; a subclass member of the
        /// same name would only hide this one when the object is reached through the subclass type.
        /// </summary>
        public decimal C_11
        {
            get { return _C_11; }
            set { _C_11 = value; }
        }

        public decimal C_12
        {
            get { return _C_12; }
            set { _C_12 = value; }
        }

        public decimal C_13
        {
            get { return _C_13; }
            set { _C_13 = value; }
        }

        /// <summary>
        /// Unlike its neighbours C_13 and C_15, C_14 is virtual again.
        /// </summary>
        public virtual decimal C_14
        {
            get { return _C_14; }
            set { _C_14 = value; }
        }

        /// <summary>
        /// C_15 to C_24 cannot be overridden, like C_11 to C_13.
        /// </summary>
        public decimal C_15
        {
            get { return _C_15; }
            set { _C_15 = value; }
        }

        public decimal C_16
        {
            get { return _C_16; }
            set { _C_16 = value; }
        }

        public decimal C_17
        {
            get { return _C_17; }
            set { _C_17 = value; }
        }

        public decimal C_18
        {
            get { return _C_18; }
            set { _C_18 = value; }
        }

        public decimal C_19
        {
            get { return _C_19; }
            set { _C_19 = value; }
        }

        public decimal C_20
        {
            get { return _C_20; }
            set { _C_20 = value; }
        }

        public decimal C_21
        {
            get { return _C_21; }
            set { _C_21 = value; }
        }

        public decimal C_22
        {
            get { return _C_22; }
            set { _C_22 = value; }
        }

        public decimal C_23
        {
            get { return _C_23; }
            set { _C_23 = value; }
        }

        public decimal C_24
        {
            get { return _C_24; }
            set { _C_24 = value; }
        }

        /// <summary>
        /// Among the later boxes, only C_25, C_29 and C_30 are virtual, and C_26 to C_28 stay
        /// fixed.
        /// </summary>
        public virtual decimal C_25
        {
            get { return _C_25; }
            set { _C_25 = value; }
        }

        public decimal C_26
        {
            get { return _C_26; }
            set { _C_26 = value; }
        }

        public decimal C_27
        {
            get { return _C_27; }
            set { _C_27 = value; }
        }

        public decimal C_28
        {
            get { return _C_28; }
            set { _C_28 = value; }
        }

        public virtual decimal C_29
        {
            get { return _C_29; }
            set { _C_29 = value; }
        }

        public virtual decimal C_30
        {
            get { return _C_30; }
            set { _C_30 = value; }
        }

    }
    
    /// <summary>
    /// Variant for the national agency; it adds no fields, so only the type itself tells it apart.
    /// </summary>
    public class Modelo111AEAT : Modelo111
    {

	    /// <summary>
	    /// Chains to the empty Modelo111 constructor, so a new instance starts in the same state as
	    /// a plain Modelo111.
	    /// </summary>
	    public Modelo111AEAT() {}

    }
   
}
