/*
 * A purchase invoice is the purchase cycle plus an optional invoice date, and it also implements
 * the invoice interface.
 */
using System;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Compras
{
	public class FacturaCompra : CicloCompra, Interfaces.IFactura
	{
		#region Constructores

		protected internal FacturaCompra ( ) { }
		#endregion

		#region Propiedades

		public DateTime? FechaFactura { get; set; }
		#endregion
	}
}
