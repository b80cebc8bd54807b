/*
 * Describes a purchase-cycle state as a code and a description. It is the shared base of the
 * invoice, order and reception state DTOs, which add no members of their own. The properties carry
 * no Display attributes and raise no change notifications.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Compras;
using System.Globalization;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Referencias

    #endregion Referencias

    /// <summary>
    /// IsReference keeps object identity when serializing, so a state instance shared by several
    /// cycles is written once and then referenced.
    /// </summary>
    [MapFrom(typeof(EstadoCicloCompra))]
    [DataContract(IsReference = true)]
    public class EstadoCicloCompraDto : BaseDto
    {
        #region Atributos

        private string codigo;
        private string descripcion;

        #endregion Atributos

        #region Propiedades

        /// <summary>
        /// Código del estado
        /// </summary>
        [DataMember]
        public string Codigo
        {
            get { return this.codigo; }
            set { this.codigo = value; }
        }

        /// <summary>
        /// Descripción del estado
        /// </summary>
        [DataMember]
        public string Descripcion
        {
            get { return this.descripcion; }
            set { this.descripcion = value; }
        }

        #endregion Propiedades

        #region Constructor

        /// <summary>
        /// <para type="description">Constructor del DTO EstadoCicloCompra</para>
        /// </summary>
        public EstadoCicloCompraDto() { }

        #endregion Constructor

        public override string ToString()
        {
            // Code "ABI" with description "Abierto" gives "ABI - Abierto"; a null field formats as
            // empty text.
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.Codigo, this.Descripcion);
        }
    }
}
