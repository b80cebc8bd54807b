using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// Represents un CuentaContable entity.
    /// </summary>
    public class CuentaContableProcedencia : Entity
    {
        #region Private fields

        /// <summary>
        /// Plain code and description pair referenced from CuentaContableEmpresa.Procedencia; no
        /// validation or uniqueness is enforced in this class.
        /// </summary>
        private string _codigo;
        private string _descripcion;

        #endregion

        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CuentaContableProcedencia"/> class.
        /// </summary>
        /// <remarks>
        /// Required by NHibernate.
        /// </remarks>
        protected internal CuentaContableProcedencia()
        {
            // Protected constructor for use by ORMs 
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Código de la procendencia.
        /// </summary>
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        /// <summary>
        /// Descripción de la procedencia.
        /// </summary>
        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        #endregion
    }
}
