/*
 * Holds the shared data of a purchase document: state, company, supplier, series, currency, lines,
 * notes, payment terms, percentage discounts and charges, transport, reception dates and audit
 * fields. Specific documents such as the purchase invoice derive from CicloCompra and add their
 * own fields. The state is a separate entity with a code and a description. Its three subclasses
 * add only a public constructor, while the base state can be built only inside this assembly or by
 * a subclass. Nothing here validates or calculates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Entities.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Compras
{
	/// <summary>
	/// Every property is a plain auto-property with no default, so Notas and Lineas stay null until
	/// assigned.
	/// </summary>
	public class CicloCompra : Core.Domain.Entities.Entity
	{
		#region Constructores
		#endregion

		#region Propiedades

		/// <summary>
		/// Typed as the base state, so any of the three state subclasses can be stored here.
		/// </summary>
		public virtual EstadoCicloCompra Estado { get; set; }

		public virtual Empresa Empresa { get; set; }

		public virtual Proveedor Proveedor { get; set; }

		public virtual SerieComercial SerieComercial { get; set; }

		public string Codigo { get; set; }

		public virtual Idioma Idioma { get; set; }

		public virtual Moneda Moneda { get; set; }

		public virtual IList<Nota> Notas { get; set; }

		public virtual IList<LineaCicloCompra> Lineas { get; set; }

		public string Referencia { get; set; }

		public virtual FormaPagoTercero FormaPago { get; set; }

		public virtual TipoDocumento TipoEfecto { get; set; }

		/// <summary>
		/// The payment days are nullable, so an unset day stays null rather than zero, and no range
		/// is checked.
		/// </summary>
		public int? DiaPago1 { get; set; }

		public int? DiaPago2 { get; set; }

		public int? DiaPago3 { get; set; }

		public virtual TipoOperacionCompraIVA PorcIVA { get; set; }

		/// <summary>
		/// Percentages are plain decimals with no range check, and nothing in this class applies
		/// them to the lines.
		/// </summary>
		public decimal PorcRecargo { get; set; }

		public decimal PorcDescPPago { get; set; }

		public decimal PorcDescCial1 { get; set; }

		public decimal PorcDescCial2 { get; set; }

		public decimal PorcDescCial3 { get; set; }

		public decimal PorcDescCial4 { get; set; }

		public decimal PorcDescCial5 { get; set; }

		public decimal PorcFinanciacion { get; set; }

		public decimal PorcDescArticulo { get; set; }

		public decimal PorcRappel { get; set; }

		public decimal PorcPortes { get; set; }

		public virtual AgenciaTransporte AgenciaTransporte { get; set; }

		public virtual Porte Porte { get; set; }

		public string Observaciones_1 { get; set; }

		public string Observaciones_2 { get; set; }

		public string Embalaje { get; set; }

		public string TipoProveedor { get; set; }

		/// <summary>
		/// Cambio euro pesetas
		/// </summary>
		public double Contravalor { get; set; }

		public virtual ViaEnvio ViaEnvio { get; set; }

		public virtual DomicilioTercero DomicilioOrigen { get; set; }

		public virtual Almacen AlmacenDestino { get; set; }

		public string OrigenMercancia { get; set; }

		public string DestinoMercancia { get; set; }

		/// <summary>
		/// The expected, confirmed and actual reception dates are independent, and no order between
		/// them is enforced.
		/// </summary>
		public DateTime? FechaRecepcionPrevista { get; set; }

		public DateTime? FechaRecepcionConfirmada { get; set; }

		public DateTime? FechaRecepcionReal { get; set; }

		public virtual PieCicloOPF Pie { get; set; }

		public DateTime? FechaAlta { get; set; }

		public DateTime? FechaUltimaModificacion { get; set; }

		public string UsuarioAlta { get; set; }

		public string UsuarioModificacion { get; set; }
		#endregion
	}

	public class EstadoCicloCompra : Core.Domain.Entities.Entity
	{
		/// <summary>
		/// Outside this assembly, a state can be created only through a subclass.
		/// </summary>
		protected internal EstadoCicloCompra ( ) {}

		public string Codigo { get; set; }

		public string Descripcion { get; set; }

		/// <summary>
		/// Uses the current culture to give code, " - ", description; Codigo "01" and Descripcion
		/// "Pendiente" give "01 - Pendiente", and a null part prints as empty.
		/// </summary>
		public override string ToString ( )
		{
			return string.Format (CultureInfo.CurrentCulture, "{0} - {1}",
								  this.Codigo, this.Descripcion);
		}
	}

	public class EstadoFacturaCompra : EstadoCicloCompra
	{
		public EstadoFacturaCompra() {}
	}

	public class EstadoPedidoCompra : EstadoCicloCompra
	{
		public EstadoPedidoCompra() {}
	}

	public class EstadoRecepcionCompra : EstadoCicloCompra
	{
		public EstadoRecepcionCompra() {}
	}
}
