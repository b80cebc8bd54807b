using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// Represents a CuentaContable entity.
    /// </summary>
    public class CuentaContable : Entity
    {
        #region Private fields

        /// <summary>
        /// Holds the plan's identifier as a plain int rather than a reference, so no navigation to
        /// the plan is available from this entity.
        /// </summary>
        private int _planContable_id;
        
        private string _cuenta;
        private string _descripcion;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CuentaContable"/> class.
        /// </summary>
        /// <remarks>
        /// Required by NHibernate.
        /// </remarks>
        protected internal CuentaContable()
        {
            // Protected constructor for use by ORMs 
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Id del Plan Contable.
        /// </summary>
        public int PlanContable_Id
        {
            get
            {
                return _planContable_id;
            }
            set
            {
                _planContable_id = value;
            }
        }

        /// <summary>
        /// Cuenta contable en el plan contable.
        /// </summary>
        public string Cuenta
        {
            get { return _cuenta; }
            set { _cuenta = value; }
        }

        /// <summary>
        /// Descripción de la cuenta contable.
        /// </summary>
        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }
        #endregion

    }
}
