/*
 * Pairs a container reference with an integer count on top of Entity, with plain accessors and no
 * validation of its own.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class PaqueteEnvaseArticulo : Entity
    {
        #region Attributes

        private EnvaseArticulo _envase;
        /// <summary>
        /// A non-nullable int that starts at 0; no sign or range is checked here.
        /// </summary>
        private int _cantidad;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so only this assembly or a derived type can create instances.
        /// </summary>
        protected internal PaqueteEnvaseArticulo() { }

        #endregion

        #region Properties

        public virtual EnvaseArticulo Envase
        {
            get { return _envase; }
            set { _envase = value; }
        }

        public int Cantidad
        {
            get { return _cantidad; }
            set { _cantidad = value; }
        }

        #endregion
    }
}
