/*
 * Builds the Entity Framework model for the application's domain through the IDbSetProvider
 * interface. OnModelCreating first registers each entity type with the DbModelBuilder, then
 * declares the relationships that conventions alone would not set up. There are two optional
 * one-to-many links with cascade delete: Provincia to its Poblaciones and Calendario to its
 * Festivos. There are three one-way many-to-many links: Provincia to Calendarios, RalrolioRole to
 * Permissions and RalrolioUser to Certificados. There is also an optional Role on each user.
 */
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas.Modelos;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Compras;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Entities.AsesorDesk;
using System.Data.Entity;
using Ralrolio.Core.Domain.Entities.Audit;
using Ralrolio.Core.Domain.Entities.SaveLayouts;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using System.Linq.Expressions;
using Ralrolio.Core.Domain.Entities.MenuOption;


namespace Ralrolio.Evolution.Infraestructure.Data
{
    /// <summary>
    /// Holds all model configuration for this domain, including entity types declared in the Core
    /// libraries such as Audit, Layout and MenuOption.
    /// </summary>
    public class RalrolioEvolutionDbSetProvider : IDbSetProvider
    {
        public void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Entity<T>() returns the same configuration for a type on every call, so the fluent
            // relationships below extend the types registered here. Poblacion keeps an optional
            // foreign key to Provincia, and deleting a Provincia deletes its Poblaciones.
            RegisterEntities(modelBuilder);
            //Provincias

            modelBuilder.Entity<Provincia>()
                .HasMany(x => x.Poblaciones)
                .WithOptional(x => x.Provincia)
                .WillCascadeOnDelete();

            // WithMany() without an argument leaves Calendario with no navigation back to
            // Provincia, so EF maps the link through a join table and one Calendario can serve
            // several Provincias.
            modelBuilder.Entity<Provincia>()
                .HasMany(x => x.Calendarios)
                .WithMany()
                ;

            // Role is optional, so a user may have no role; the inverse side is left for EF to
            // infer.
            modelBuilder.Entity<RalrolioUser>().HasOptional(x => x.Role);

            // One-way many-to-many: a permission can belong to several roles but exposes no
            // navigation to them.
            modelBuilder.Entity<RalrolioRole>().HasMany(x => x.Permissions).WithMany();

            // Deleting a Calendario deletes its Festivos. Provincia reaches Calendario only
            // through the join table, so deleting a Provincia does not remove its Calendarios.
            modelBuilder.Entity<Calendario>()
                .HasMany(x => x.Festivos)
                .WithOptional(x => x.Calendario)
                .WillCascadeOnDelete();
            
            // One-way many-to-many, so a Certificado can be linked to several users through a join
            // table.
            modelBuilder.Entity<RalrolioUser>()
                .HasMany(x => x.Certificados)
                .WithMany();
        }

        /// <summary>
        /// Each Entity&lt;T&gt;() call adds the type to the model even when no navigation property
        /// reaches it. The order of these calls does not change the resulting model.
        /// </summary>
        private void RegisterEntities(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Audit>();
            modelBuilder.Entity<RalrolioUser>();
            modelBuilder.Entity<RalrolioRole>();
            modelBuilder.Entity<RalrolioPermission>();
            modelBuilder.Entity<MenuOption>();

            modelBuilder.Entity<Pais>();
            modelBuilder.Entity<Poblacion>();
            modelBuilder.Entity<Calendario>();
            modelBuilder.Entity<Provincia>();
            modelBuilder.Entity<Layout>();
            modelBuilder.Entity<ContextualMenuOption>();
            modelBuilder.Entity<EmpresaConEjercicioFiscalYActividad>();
            modelBuilder.Entity<PlanContable>();
            modelBuilder.Entity<CuentaContable>();
            modelBuilder.Entity<OperacionVinculada>();
            modelBuilder.Entity<ModeloValoracion>();
            modelBuilder.Entity<TipoOperacionVinculada>();
            modelBuilder.Entity<TipoVinculacion>();
            modelBuilder.Entity<Tercero>();
            modelBuilder.Entity<Cliente>();
            modelBuilder.Entity<Proveedor>();
            modelBuilder.Entity<PersonaContacto>();
            modelBuilder.Entity<IntervaloTiempo>();
            modelBuilder.Entity<TipoDocumento>();
            modelBuilder.Entity<FormaPagoTercero>();
            modelBuilder.Entity<Idioma>();
            modelBuilder.Entity<UnidadDeMedida>();
            modelBuilder.Entity<Banco>();
            // The namespace is written out because Notificaciones is not among the using
            // directives.
            modelBuilder.Entity<Ralrolio.Evolution.Domain.Entities.Notificaciones.Notificacion>();
            modelBuilder.Entity<AsientoContable>();
            modelBuilder.Entity<InfoCentroDeCoste>();
            modelBuilder.Entity<TipoFacturaRectificativa>();
            modelBuilder.Entity<TipoOperacionCompraIGIC>();
            modelBuilder.Entity<TipoOperacionCompraIVA>();
            modelBuilder.Entity<TipoOperacionVentaIGIC>();
            modelBuilder.Entity<TipoOperacionVentaIVA>();
            modelBuilder.Entity<Modelo303>();
            modelBuilder.Entity<Preferencia>();
            modelBuilder.Entity<Declaracion>();
            modelBuilder.Entity<Modelo111>();
            modelBuilder.Entity<Modelo216>();
            modelBuilder.Entity<RalrolioUserConfiguration>();
            modelBuilder.Entity<HistoricoUpdater>();
            modelBuilder.Entity<ParametrizacionAsesorDesk>();
            modelBuilder.Entity<UserActivity>();
            modelBuilder.Entity<Certificado>();
            modelBuilder.Entity<MovimientoStock>();
            modelBuilder.Entity<CicloOPF>();
            modelBuilder.Entity<LineaCicloOPF>();
            modelBuilder.Entity<Impuesto>();
            modelBuilder.Entity<EnvaseArticulo>();
            modelBuilder.Entity<CaracteristicaArticulo>();
            modelBuilder.Entity<NomenclaturaCombinada>();
            modelBuilder.Entity<RegimenEstadistico>();
            modelBuilder.Entity<NaturalezaTransaccion>();
            modelBuilder.Entity<CodigoAdicional>();
            modelBuilder.Entity<OfertaComercial>();
            modelBuilder.Entity<FacturaComercial>();
            modelBuilder.Entity<CicloCompra>();
            modelBuilder.Entity<LineaCicloCompra>();
            modelBuilder.Entity<PedidoCompra>();
            modelBuilder.Entity<EstadoCicloCompra>();
            modelBuilder.Entity<EstadoPedidoCompra>();
            modelBuilder.Entity<EstadoRecepcionCompra>();
            modelBuilder.Entity<EstadoFacturaCompra>();
            modelBuilder.Entity<ReferenciaApunteContable>();
            // A new entity type must get a line here. Otherwise EF includes it only if convention
            // discovers it through a navigation property of a registered type.
            modelBuilder.Entity<ConceptoApunteContable>();
        }
    }
}
