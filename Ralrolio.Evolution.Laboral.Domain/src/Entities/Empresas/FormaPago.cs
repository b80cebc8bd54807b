/*
 * Entity pairing a string Codigo with an EFormaPago value; neither property is marked as the
 * domain signature.
 */
using System.Runtime.Serialization;

using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Formas de pago.
    /// </summary>
    public class FormaPago : Entity
    {
        #region Constructors

        /// <summary>
        /// Protected internal, so instances come only from this assembly or a subclass.
        /// </summary>
        protected internal FormaPago()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Código.
        /// </summary>
        [DataMember]
        public string Codigo { get; set; }

        /// <summary>
        /// Descripcion.
        /// </summary>
        [DataMember]
        public EFormaPago Value { get; set; }

        #endregion
    }
}
