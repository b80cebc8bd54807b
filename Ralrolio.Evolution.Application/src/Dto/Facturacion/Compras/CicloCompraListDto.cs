/*
 * Holds a flat row for listing purchase cycles, where series, supplier and state are plain strings
 * rather than nested DTOs. No MapFrom attribute appears, so the row has no declared link to an
 * entity. Each property is a direct field pass-through.
 */
using Ralrolio.Core.Application.Dto.Base;
using System.Globalization;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Referencias

    #endregion Referencias

    [DataContract(IsReference = true)]
    public class CicloCompraListDto : BaseDto
    {
        #region Properties

        private string m_Codigo;
        /// <summary>
        /// DataMember marks each property for the data contract; a field without it would not be
        /// serialized.
        /// </summary>
        [DataMember]
        public string Codigo { get { return m_Codigo; } set { m_Codigo = value; } }

        private string m_Descripcion;
        [DataMember]
        public string Descripcion { get { return m_Descripcion; } set { m_Descripcion = value; } }

        private string m_SerieComercial;
        [DataMember]
        public string SerieComercial { get { return m_SerieComercial; } set { m_SerieComercial = value; } }

        private string m_Proveedor;
        [DataMember]
        public string Proveedor { get { return m_Proveedor; } set { m_Proveedor = value; } }

        private string m_Estado;
        [DataMember]
        public string Estado { get { return m_Estado; } set { m_Estado = value; } }

        #endregion Properties

        public override string ToString()
        {
            // CurrentCulture does not change string arguments, so Codigo "P-7" and Descripcion
            // "Pedido" give "P-7 - Pedido".
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.Codigo, this.Descripcion);
        }

        #region Constructor

        /// <summary>
        /// <para type="description">
        /// Constructor 
        /// </para>
        /// </summary>
        public CicloCompraListDto()
        { }

        #endregion Constructor
    }
}
