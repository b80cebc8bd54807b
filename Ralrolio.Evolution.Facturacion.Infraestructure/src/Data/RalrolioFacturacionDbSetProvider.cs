/*
 * Adds the billing entity types to the Entity Framework model through the DbModelBuilder handed to
 * OnModelCreating. Each Entity<T>() call only registers the type with default conventions, and no
 * keys, table names or relations are configured here. Entity Framework also adds types reached
 * through navigation properties of registered ones, so a type can be in the model without being
 * listed.
 */
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Compras;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using System.Data.Entity;

namespace Ralrolio.Evolution.Facturacion.Infraestructure.Data
{
    /// <summary>
    /// The billing module's share of the model: its articles, warehouses, rates, sales and
    /// purchase documents and their states (the ones the suite's provider does not register).
    /// </summary>
    public class RalrolioFacturacionDbSetProvider : IDbSetProvider
    {
        /// <summary>
        /// Nothing is returned and each line only adds a type, so the order of these calls has no
        /// effect on the resulting model.
        /// </summary>
        public void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Stock and article types come first, then their lookup types, then sales and purchase
            // documents; the grouping only aids reading.
            modelBuilder.Entity<Almacen>();
            modelBuilder.Entity<Articulo>();
            modelBuilder.Entity<SerieComercial>();
            modelBuilder.Entity<Ubicacion>();

            modelBuilder.Entity<ABC>();
            modelBuilder.Entity<ClaseArticulo>();
            modelBuilder.Entity<EstadoArticulo>();
            modelBuilder.Entity<Familia>();
            modelBuilder.Entity<Familia2>();
            modelBuilder.Entity<PaqueteArticulo>();
            modelBuilder.Entity<PaqueteEnvaseArticulo>();
            modelBuilder.Entity<TablaAplicacionArticulo>();
            modelBuilder.Entity<TipoArticulo>();
            modelBuilder.Entity<TipoAsignacion>();
            modelBuilder.Entity<TipoCaracteristicaArticulo>();
            modelBuilder.Entity<TipoMovimientoStock>();

            // Sales documents come with their lines, states, footers and rates. Each line and
            // state type is registered on its own rather than left to discovery.
            modelBuilder.Entity<AlbaranComercial>();
            modelBuilder.Entity<PedidoComercial>();
            modelBuilder.Entity<LineaAlbaran>();
            modelBuilder.Entity<LineaFactura>();
            modelBuilder.Entity<LineaOferta>();
            modelBuilder.Entity<LineaPedido>();
            modelBuilder.Entity<EstadoAlbaran>();
            modelBuilder.Entity<EstadoFactura>();
            modelBuilder.Entity<EstadoOferta>();
            modelBuilder.Entity<EstadoPedido>();
            modelBuilder.Entity<EstadoLineaAlbaran>();
            modelBuilder.Entity<EstadoLineaFactura>();
            modelBuilder.Entity<EstadoLineaOferta>();
            modelBuilder.Entity<EstadoLineaPedido>();
            modelBuilder.Entity<PieCicloOPF>();
            modelBuilder.Entity<PieLineaImporte>();
            modelBuilder.Entity<PieLineaRetencion>();
            modelBuilder.Entity<Tarifa>();
            modelBuilder.Entity<LineaTarifaPrecio>();
            modelBuilder.Entity<LineaTarifaDescuento>();
            modelBuilder.Entity<EscaladoLineaTarifaPrecio>();
            modelBuilder.Entity<EscaladoLineaTarifaDescuento>();
            modelBuilder.Entity<TipoOperacionVenta>();
            modelBuilder.Entity<ViaEnvio>();

            // Purchase documents close the list; a type removed from here stays in the model only
            // if another registered type reaches it.
            modelBuilder.Entity<FacturaCompra>();
            modelBuilder.Entity<RecepcionCompra>();
        }
    }
}
