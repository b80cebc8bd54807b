/*
 * Abstract base holding the header data shared by the sales document types: company, origin
 * warehouse and destination address, series and customer, language, currency and payment terms,
 * tariffs and shipping, discount and surcharge figures, representatives, tax operation types,
 * notes, audit fields and a separate footer in Pie. It derives from ValidatableEntity but declares
 * no rules or logic, so subclasses and the code that fills it decide what is valid and how totals
 * follow.
 */
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas 
{
	/// <summary>
	/// Pedido, Oferta o Factura
	/// </summary>
	public abstract class CicloOPF : Core.Infraestructure.Validation.ValidatableEntity
	{
		#region Constructors

		/// <summary>
		/// Abstract and protected internal, so instances come only from subclasses; nothing is
		/// initialised, leaving Notas and Pie null and every discount at 0.
		/// </summary>
		protected internal CicloOPF ()
		{
		}
		#endregion

		#region Properties

		public virtual Ralrolio.Evolution.Domain.Entities.Empresas.Empresa Empresa { get; set; }

		public virtual Almacen AlmacenOrigen { get; set; }

		public virtual Ralrolio.Evolution.Domain.Entities.Clientes.DomicilioTercero DomicilioDestino { get; set; }

		public string Codigo { get; set; }

		public string Descripcion { get; set; }

		public DateTime? FechaOferta { get; set; }

		public DateTime? FechaEntrega { get; set; }

		/// <summary>
		/// SerieComercial and Cliente are the only references here marked ExplicitExpansion, so
		/// whatever handling that attribute drives applies to these two and not to the others.
		/// </summary>
		[Core.Domain.Entities.ExplicitExpansion]
		public virtual SerieComercial SerieComercial { get; set; }

		[Core.Domain.Entities.ExplicitExpansion]
		public virtual Ralrolio.Evolution.Domain.Entities.Maestros.Cliente Cliente { get; set; }

		public virtual Ralrolio.Evolution.Domain.Entities.Maestros.Idioma Idioma { get; set; }

		public virtual Ralrolio.Evolution.Domain.Entities.Maestros.Moneda Moneda { get; set; }

		public virtual Ralrolio.Evolution.Domain.Entities.Clientes.FormaPagoTercero FormaPago { get; set; }

		public virtual Ralrolio.Evolution.Domain.Entities.Clientes.TipoDocumento TipoEfecto { get; set; }

		public virtual Tarifa TarifaPrecios { get; set; }

		public virtual Tarifa TarifaDescuentos { get; set; }

		public virtual ViaEnvio ViaEnvio { get; set; }

		/// <summary>
		/// These discount and surcharge figures are plain doubles with no range or sign enforced
		/// and no total computed from them here.
		/// </summary>
		public double DtoProntoPago { get; set; }

		public double DtoArticulo { get; set; }

		public double DtoComercial1 { get; set; }

		public double DtoComercial2 { get; set; }

		public double Rappel { get; set; }

		public double DtoAdicional1 { get; set; }

		public double DtoAdicional2 { get; set; }

		public double DtoImporteAnticipo { get; set; }

		public double DtoImporteAbono { get; set; }

		public double RappelAdicional { get; set; }

		public double RecFinanciacion { get; set; }

		public double RecIVA { get; set; }

		public double RecRecargoEquivalencia { get; set; }

		public double RecPortes { get; set; }

		public virtual Ralrolio.Evolution.Domain.Entities.Clientes.RepresentanteComercial Representante1 { get; set; }

		public virtual Ralrolio.Evolution.Domain.Entities.Clientes.RepresentanteComercial Representante2 { get; set; }

		public virtual Ralrolio.Evolution.Domain.Entities.Clientes.RepresentanteComercial Representante3 { get; set; }

		public virtual IList<Ralrolio.Evolution.Domain.Entities.Maestros.Nota> Notas { get; set; }

		public string Referencia { get; set; }

		public double Contravalor { get; set; }

		/// <summary>
		/// Both the IVA and the IGIC operation type can be set at once; nothing here makes them
		/// exclusive.
		/// </summary>
		public virtual TipoOperacionVentaIVA TipoOperacionVentaIVA { get; set; }

		public virtual TipoOperacionVentaIGIC TipoOperacionVentaIGIC { get; set; }

		public string Observaciones { get; set; }

		public DateTime? FechaUltimaModificacion { get; set; }

		public DateTime? FechaGrabado { get; set; }

		public string UsuarioGrabado { get; set; }

		public virtual PieCicloOPF Pie { get; set; }

		#endregion
	}
}
