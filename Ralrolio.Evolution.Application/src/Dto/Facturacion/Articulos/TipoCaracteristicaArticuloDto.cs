/*
 * Carries an article characteristic type (its code, description and a movement flag) as a data
 * contract, with the MapFrom attribute tying it to the TipoCaracteristicaArticulo entity. Every
 * property reads and writes its backing field directly, with no checks or change notification, so
 * the length limits noted in the summaries are not enforced here. ToString joins code and
 * description with a bare hyphen.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Articulos
{
    #region Referencias

    #endregion Referencias

    /// <summary>
    /// <para type="synopsis">TipoCaracteristicaArticuloDto: Obtiene o establece el tipo de Caracteristica.</para>
    /// </summary>
    /// 

    [MapFrom(typeof(TipoCaracteristicaArticulo))]
    [DataContract(IsReference = true)]
    public class TipoCaracteristicaArticuloDto : BaseDto
    {
        #region constructor

        /// <summary>
        /// <para type="description">Constructor del DTO TipoCaracteristicaArticulo</para>
        /// </summary>
        public TipoCaracteristicaArticuloDto() { }

        #endregion constructor

        #region Atributos

        private string m_Codigo;
        private string m_Descripcion;
        /// <summary>
        /// A new instance reports false until the flag is set, even though the summary marks it as
        /// obligatory.
        /// </summary>
        private bool m_RealizarMovimientos;

        #endregion Atributos

        #region Propiedades

        /// <summary>
        /// Codigo de tipo de caracteristica
        /// STRING 30 Obligatorio
        /// </summary>
        /// 
        [Display(ResourceType = typeof(Resources.Dto.Facturacion.TipoCaracteristicaArticuloDto), Name = "Codigo")]
        [DataMember]
        public string Codigo
        {
            // Nothing trims or checks length here, so a value longer than 30 characters passes
            // through unchanged.
            get { return m_Codigo; }
            set { m_Codigo = value; }
        }

        /// <summary>
        /// Descripción de tipo de caracteristica
        /// STRING 50 Obligatorio
        /// </summary>
        ///
        [Display(ResourceType = typeof(Resources.Dto.Facturacion.TipoCaracteristicaArticuloDto), Name = "Descripcion")]
        [DataMember]
        public string Descripcion
        {
            get { return m_Descripcion; }
            set { m_Descripcion = value; }
        }

        /// <summary>
        /// Realizar movimientos
        /// BOOLEAN Obligatorio
        /// </summary>
        [DataMember]
        public bool RealizarMovimientos
        {
            get { return m_RealizarMovimientos; }
            set { m_RealizarMovimientos = value; }
        }

        #endregion Propiedades

        /// <summary>
        /// For Codigo "A1" and Descripcion "Color" this returns "A1-Color"; string.Format writes
        /// null fields as empty, so an unset instance gives "-".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}-{1}", this.Codigo, this.Descripcion);
        }
    }
}
