/*
 * Supplies a distinct list-row type for purchase invoices with the inherited code, description,
 * series, supplier and state columns.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Referencias

    #endregion Referencias

    /// <summary>
    /// Adds no members; ToString comes from CicloCompraListDto.
    /// </summary>
    [DataContract(IsReference = true)]
    public class FacturaCompraListDto : CicloCompraListDto
    {
        #region Constructor

        /// <summary>
        /// <para type="description">
        /// Constructor 
        /// </para>
        /// </summary>
        public FacturaCompraListDto()
        { }

        #endregion Constructor
    }
}
