namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Define tipos de periodo fiscal para declaraciones tributarias.
    /// </summary>
    public class TipoPeriodo : Entity
    {
        private string codigo;
        private string descripcion;

        /// <summary>
        /// The constructor is public here, while the two subclasses below can only be built inside
        /// the assembly or by derived types.
        /// </summary>
        public TipoPeriodo() : base()
        {
        }

        #region Properties

        /// <summary>
        /// Obtiene o establece el código del <see cref="TipoPeriodo">tipo de periodo</see>.
        /// </summary>
        public string Codigo
        {
            get { return this.codigo; }
            set { this.codigo = value; }
        }

        /// <summary>
        /// Obtiene o establece la descripción del <see cref="TipoPeriodo">tipo de periodo</see>.
        /// </summary>
        public string Descripcion
        {
            get { return this.descripcion; }
            set { this.descripcion = value; }
        }

        /// <summary>
        /// Obtiene un indicador del <see cref="TipoPeriodo">tipo de periodo</see> es trimestral.
        /// </summary>
        public bool EsTrimestral
        {
            // This is an exact, case-sensitive match on the codes 1T to 4T. Lower-case "1t",
            // surrounding spaces or a null Codigo all give false.
            get { return this.Codigo == "1T" || this.Codigo == "2T" || this.Codigo == "3T" || this.Codigo == "4T"; }
        }

        #endregion
    }

    /// <summary>
    /// This adds no behaviour. EsTrimestral looks only at Codigo and never at the subclass, so a
    /// PeriodoTrimestral with another code still reports false.
    /// </summary>
    public class PeriodoMensual : TipoPeriodo
    {
        protected internal PeriodoMensual() { }
    }

    public class PeriodoTrimestral : TipoPeriodo
    {
        protected internal PeriodoTrimestral() { }
    }
}
