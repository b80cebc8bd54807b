using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Articulos
{
    #region Referencias

    #endregion Referencias

    /// <summary>
    /// <para type="synopsis">TipoArticuloDto: Obtiene o establece el Tipo de Articulo.</para>
    /// </summary>
    /// 

    [MapFrom(typeof(TipoArticulo))]
    [DataContract(IsReference = true)]
    public class TipoArticuloDto : BaseDto
    {
        #region Constructor

        /// <summary>
        /// <para type="description">Constructor del DTO TipoArticulo</para>
        /// </summary>
        public TipoArticuloDto() { }

        #endregion Constructor

        #region Atributos

        /// <summary>
        /// Only the fields below are marked as data members; anything added without the attribute
        /// is not sent to the screens.
        /// </summary>
        private EmpresaDto m_Empresa;
        private string m_Codigo;
        private string m_Descripcion;
        private bool m_RealizarMovimiento;
        private bool m_PermiteStockNegativo;

        #endregion Atributos

        #region Propiedades

        /// <summary>
        /// Sociedad
        /// RELACIÓN 1:1 Obligatoria
        /// </summary>
        
        [DataMember]
        public EmpresaDto Empresa
        {
            // Plain field access with no change notification, so a bound screen does not refresh
            // when this is set in code.
            get { return m_Empresa; }
            set { m_Empresa = value; }
        }

        /// <summary>
        /// Codigo del tipo de artículo
        /// STRING 30 Obligatorio
        /// </summary>
        /// 
        [Display(ResourceType = typeof(Resources.Dto.Facturacion.TipoArticuloDto), Name = "Codigo")]
        [DataMember]
        public string Codigo
        {
            get { return m_Codigo; }
            set { m_Codigo = value; }
        }

        /// <summary>
        /// Descripción de tipo de artículo
        /// STRING 50 Obligatorio
        /// </summary>
        /// 
        [Display(ResourceType = typeof(Resources.Dto.Facturacion.TipoArticuloDto), Name = "Descripcion")]
        [DataMember]
        public string Descripcion
        {
            get { return m_Descripcion; }
            set { m_Descripcion = value; }
        }

        /// <summary>
        /// Se realizan movimientos para los artículos del tipo indicado
        /// BOOLEAN Obligatorio
        /// Cuando el tipo de artículos es realmente un artículo (tiene stock qe controlar)
        /// marcamos este indicado a SI. Si el artículo solo es un complemento, a la hora de la venta,
        /// del que no nos interesa controlar el stock, marcamos este indicador a No.
        /// </summary>
        /// 
        [Display(ResourceType = typeof(Resources.Dto.Facturacion.TipoArticuloDto), Name = "RealizarMovimiento")]
        [DataMember]
        public bool RealizarMovimiento
        {
            // True when articles of this type keep stock to track; false for sale add-ons whose
            // stock is not controlled.
            get { return m_RealizarMovimiento; }
            set { m_RealizarMovimiento = value; }
        }

        /// <summary>
        /// Permite stock negativo
        /// BOOLEAN Obligatorio
        /// </summary>
        /// 
        [Display(ResourceType = typeof(Resources.Dto.Facturacion.TipoArticuloDto), Name = "PermiteStockNegativo")]
        [DataMember]
        public bool PermiteStockNegativo
        {
            get { return m_PermiteStockNegativo; }
            set { m_PermiteStockNegativo = value; }
        }

        #endregion Propiedades

        /// <summary>
        /// Shows code and description, e.g. "A01 - Tornillos"; a null part prints as empty text,
        /// giving "A01 - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Codigo, this.Descripcion);
        }
    }
}
