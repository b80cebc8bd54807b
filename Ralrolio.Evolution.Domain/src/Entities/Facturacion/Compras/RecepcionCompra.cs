/*
 * Purchase-cycle document that adds to CicloCompra an optional reception date and an optional
 * FacturaCompra reference, both null until set.
 */
using System;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Compras 
{
	public class RecepcionCompra : CicloCompra 
	{
		#region Constructors

		protected internal RecepcionCompra ()
		{
		}
		#endregion

		#region Properties

		public virtual FacturaCompra FacturaCompra { get; set; }

		public DateTime? FechaRecepcion { get; set; }
		#endregion
	}
}
