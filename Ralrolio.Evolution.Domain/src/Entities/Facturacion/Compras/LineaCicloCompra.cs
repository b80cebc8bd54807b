/*
 * Data-only entity for one line of a purchase-cycle document: the article and its description,
 * quantity, price, discount rates and stored amounts, tax references and rates, warehouse,
 * representatives, planned and confirmed dates, and audit fields. It has no behaviour or checks of
 * its own, so every value is whatever the code filling it sets.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Domain.Entities.Configuracion;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Compras
{
	public class LineaCicloCompra : Core.Domain.Entities.Entity
	{

		#region Constructors

		/// <summary>
		/// Only code in this assembly or a subclass can create a line, and nothing is set here, so
		/// numbers start at 0, dates and references at null, and Notas is null rather than an empty
		/// list.
		/// </summary>
		protected internal LineaCicloCompra ()
		{
		}
		#endregion

		#region Properties

		public virtual Articulo Articulo { get; set; }

		public string DescripcionArticulo { get; set; }

		public double Importe { get; set; }

		/// <summary>
		/// Importe and the ImporteTrasDto amounts are stored, not derived here from Precio,
		/// Cantidad or the Descuento fields, so code that changes one must recalculate the others.
		/// </summary>
		public double ImporteSinDto { get; set; }

		public double ImporteTrasDto1 { get; set; }

		public double ImporteTrasDto2 { get; set; }

		public double ImporteTrasDto3 { get; set; }

		public double ImporteTrasDto4 { get; set; }

		public double Cantidad { get; set; }

		/// <summary>
		/// A plain setter with no link to Cantidad, so nothing here keeps it at or below the
		/// ordered quantity.
		/// </summary>
		public double CantidadPendienteFacturar { get; set; }

		public double Precio { get; set; }

		public double Descuento1 { get; set; }

		public double Descuento2 { get; set; }

		public double Descuento3 { get; set; }

		public double Descuento4 { get; set; }

		public double Descuento5 { get; set; }

		public int Garantia { get; set; }

		public double IVAUsado { get; set; }

		public virtual Maestros.IVA IVA { get; set; }

		public virtual Maestros.IGIC IGIC { get; set; }

		public double RecargoEquivalencia { get; set; }

		public virtual Almacen Almacen { get; set; }

		public virtual IList<Maestros.Nota> Notas { get; set; }

		public DateTime? FechaPedidoSolicitada { get; set; }

		public DateTime? FechaPedidoConfirmada { get; set; }

		public DateTime? FechaRecibidoSolicitada { get; set; }

		public DateTime? FechaRecibidoConfirmada { get; set; }

		public virtual Clientes.RepresentanteComercial Representante1 { get; set; }

		public virtual Clientes.RepresentanteComercial Representante2 { get; set; }

		public virtual Clientes.RepresentanteComercial Representante3 { get; set; }

		/// <summary>
		/// Both operation types are typed as the general TipoOperacionVenta, so either property
		/// accepts any subclass and nothing here restricts which one goes where.
		/// </summary>
		public virtual Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas.TipoOperacionVenta TipoOperacionVentaIVA { get; set; }

		public virtual Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas.TipoOperacionVenta TipoOperacionVentaIGIC { get; set; }

		public int NumeroOrdenLinea { get; set; }

		public virtual Maestros.UnidadDeMedida UnidadMedidaAlmacen { get; set; }

		public DateTime? FechaAlta { get; set; }

		public DateTime? FechaUltimaModificacion { get; set; }

		public string UsuarioAlta { get; set; }

		public string UsuarioModificacion { get; set; }

		public string PresentacionPedida { get; set; }

		public double FactorConversionUnidades { get; set; }

		public string NaturalezaTransaccionA { get; set; }

		public string NaturalezaTransaccionB { get; set; }

		public string RegimenEstadistico { get; set; }

		public double ValorEstadistico { get; set; }

		#endregion
	}
}
