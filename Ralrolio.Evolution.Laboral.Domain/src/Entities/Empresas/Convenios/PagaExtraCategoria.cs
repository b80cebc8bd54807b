using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Paga extra de la categoria laboral.
    /// </summary>
    public class PagaExtraCategoria : Entity
    {
        /// <summary>
        /// The public field defaults to true and is separate from the method parameter of the same
        /// name, which is what actually controls the check.
        /// </summary>
        public bool ComprobarCheckNotNewAggregateAssignation = true;
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PagaExtraCategoria"/> class.
        ///  <para>Principales invariantes:</para>
        /// <list type="bullet">
        ///   <listheader>
        ///    <term>Reglas de Negocio</term>
        ///    <description>Gestión de colecciones, instancias required y constraints y defaults de user types (en caso que utilicemos)</description>
        ///   </listheader>
        /// </list>
        /// </summary>
        protected internal PagaExtraCategoria()
        {
        }

        #endregion

        #region Properties

        
        [Clonable]
        /// <summary>
        /// Obtiene o establece la paga extra asociada a la categoria
        /// </summary>
        public virtual PagaExtra PagaExtra
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el Método de retribución
        /// </summary>
        public ClaveCalculo? ClaveCalculo
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el importe
        /// </summary>
        public decimal? Importe
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el importe de la paga prorrateada
        /// </summary>
        public decimal? ImporteProrrata
        {
            get;
            set;
        }

        #endregion

        #region "With" methods

        /// <summary>
        /// Metodo para asingar una paga extra a la categoria
        /// </summary>
        /// <param name="pagaExtra">Paga extra que se ha asociado</param>
        /// <returns>PagaExtraCategoria</returns>
        public PagaExtraCategoria WithPagaExtra(PagaExtra pagaExtra, bool ComprobarCheckNotNewAggregateAssignation=true)
        {
            // Uses the non-short-circuit &, so both sides are always evaluated. This has no effect
            // here because both are plain bools.
            if (pagaExtra != null & ComprobarCheckNotNewAggregateAssignation)
            {
                // Runs only for a non-null pay when the check is enabled; passing false skips the
                // base check so that a pay in any state can be assigned.
                this.CheckNotNewAggregateAssignation(pagaExtra);
            }
            // Assigned even when null, which clears the extra pay.
            this.PagaExtra = pagaExtra;
            return this;
        }

        #endregion        
    }
}
