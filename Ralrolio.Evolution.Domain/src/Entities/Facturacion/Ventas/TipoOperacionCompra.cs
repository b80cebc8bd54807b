/*
 * Abstract base for purchase operation types holding only a code and description; its IVA and IGIC
 * subclasses live in the Compras namespace.
 */
using Ralrolio.Core.Infraestructure.Validation;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
	public abstract class TipoOperacionCompra : Core.Domain.Entities.Entity
	{
		#region Constructors

		protected internal TipoOperacionCompra ()
		{
		}
		#endregion

		#region Properties

		public string Codigo { get; set; }

		public string Descripcion { get; set; }
		#endregion
	}
}
