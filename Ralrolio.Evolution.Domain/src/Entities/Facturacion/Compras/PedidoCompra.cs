/*
 * Purchase-cycle document that adds to CicloCompra an optional order date and an optional
 * RecepcionCompra reference, both null until set.
 */
using System;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Compras 
{
	public class PedidoCompra : CicloCompra
	{
		#region Constructors

		protected internal PedidoCompra ()
		{
		}
		#endregion

		#region Properties

		public virtual RecepcionCompra RecepcionCompra { get; set; }

		public DateTime? FechaPedido { get; set; }
		#endregion
	}
}
