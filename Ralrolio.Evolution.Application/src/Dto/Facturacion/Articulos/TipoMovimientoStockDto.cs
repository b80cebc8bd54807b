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
    /// <para type="synopsis">TipoMovimientoStockDto: Obtiene o establece la entidad TipoMovimientoStock.</para>
    /// </summary>
    /// 

    [MapFrom(typeof(TipoMovimientoStock))]
    [DataContract(IsReference = true)]
    public class TipoMovimientoStockDto : BaseDto
    {
        #region Constructor

        /// <summary>
        /// <para type="description">Constructor del DTO TipoMovimientoStock</para>
        /// </summary>
        public TipoMovimientoStockDto() { }

        #endregion Constructor

        #region Atributos

        /// <summary>
        /// Code and description are the only data members; the base class supplies the rest.
        /// </summary>
        private string m_Codigo;
        private string m_Descripcion;

        #endregion Atributos

        #region Propiedades

        /// <summary>
        /// Codigo que identifica el tipo de movimiento.
        /// STRING 30 Obligatorio
        /// </summary>
        /// 
        [Display(ResourceType = typeof(Resources.Dto.Facturacion.TipoMovimientoStockDto), Name = "Codigo")]
        [DataMember]
        public string Codigo
        {
            get { return m_Codigo; }
            set { m_Codigo = value; }
        }

        /// <summary>
        /// Descripción del tipo de movimiento de stock.
        /// STRING 50 Obligatorio
        /// </summary>
        /// 
        [Display(ResourceType = typeof(Resources.Dto.Facturacion.TipoMovimientoStockDto), Name = "Descripcion")]
        [DataMember]
        public string Descripcion
        {
            get { return m_Descripcion; }
            set { m_Descripcion = value; }
        }

        #endregion Propiedades

        public override string ToString()
        {
            // Only the description is shown, without the code.
            return string.Format("{0}", this.Descripcion);
        }
    }
}
