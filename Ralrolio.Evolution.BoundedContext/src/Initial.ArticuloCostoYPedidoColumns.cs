/*
 * Describes, for the Initial Entity Framework 6 migration, the column schemas of two tables as
 * builder methods. Each private holder class has one ColumnModel property per column. Each static
 * method fills a new holder from the ColumnBuilder it receives, setting type, nullability,
 * identity and decimal precision. The signature, a function from ColumnBuilder to a holder,
 * matches the columns argument that DbMigration.CreateTable accepts; CreateTable reads the
 * holder's public properties as the table's columns and uses each property name as the column
 * name. Nothing is shared between calls.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    
    public sealed partial class Initial : DbMigration, IMigrationMetadata {
        /// <summary>
        /// Column set for the ArticuloCosto table. Renaming a property renames the column
        /// CreateTable would produce, and a property not assigned in ArticuloCostoTableColumns
        /// stays null.
        /// </summary>
        private sealed class ArticuloCostoColumns {
            /// <summary>
            /// Id is the identity key: a non-null int whose value the database generates on insert.
            /// </summary>
            public ColumnModel Id { get; set; }
            public ColumnModel ArticuloCompraModeloID { get; set; }
            public ColumnModel ArticuloCompraTalleID { get; set; }
            /// <summary>
            /// Fecha and the other DateTime columns in this class are built with c.DateTime() and
            /// no nullable argument, which leaves them nullable in the generated schema.
            /// </summary>
            public ColumnModel Fecha { get; set; }
            public ColumnModel Nombre { get; set; }
            public ColumnModel CosteProduccion { get; set; }
            public ColumnModel TasaCambio { get; set; }
            public ColumnModel CMandatoTercerTaller { get; set; }
            public ColumnModel MontadoDelanteraLiso { get; set; }
            public ColumnModel MontadoDelanteraPliegue2 { get; set; }
            public ColumnModel MontadoDelanteraPliegue3 { get; set; }
            public ColumnModel MontadoTraseraLiso { get; set; }
            public ColumnModel MontadoTraseraPliegue2 { get; set; }
            public ColumnModel MontadoTraseraPliegue3 { get; set; }
            public ColumnModel CMontadoDelanteraLiso { get; set; }
            public ColumnModel CMontadoDelanteraPliegue2 { get; set; }
            public ColumnModel CMontadoDelanteraPliegue3 { get; set; }
            public ColumnModel CMontadoTraseraLiso { get; set; }
            public ColumnModel CMontadoTraseraPliegue2 { get; set; }
            public ColumnModel CMontadoTraseraPliegue3 { get; set; }
            public ColumnModel PlanillaPAlternativo { get; set; }
            public ColumnModel PlanillaMAlternativo { get; set; }
            public ColumnModel PlanillaGAlternativo { get; set; }
            public ColumnModel FechaCrea { get; set; }
            public ColumnModel FechaModifica { get; set; }
            public ColumnModel FechaVence { get; set; }
            public ColumnModel FechaProyeccion { get; set; }
            public ColumnModel FechaLlegada { get; set; }
            public ColumnModel Estado { get; set; }
            public ColumnModel PArancelAlterno { get; set; }
            public ColumnModel PIvaAlterno { get; set; }
            public ColumnModel PAAlterno { get; set; }
            public ColumnModel PlanillaCasalaPulgada { get; set; }
            public ColumnModel LoteMontado { get; set; }
            /// <summary>
            /// Cantidad, like the other int counters here, is non-null and has no default value set
            /// in this builder.
            /// </summary>
            public ColumnModel Cantidad { get; set; }
            public ColumnModel EstadoTracking { get; set; }
            public ColumnModel AnosProyeccion { get; set; }
            /// <summary>
            /// Decimal with precision 18 and scale 4 keeps four fractional digits and at most
            /// fourteen integer digits. For example, 12345678901234.5678 fits, but a value with a
            /// fifteen-digit integer part does not.
            /// </summary>
            public ColumnModel CMaterialArticuloMes { get; set; }
            public ColumnModel Molderia { get; set; }
            /// <summary>
            /// These trailing ID columns are nullable ints, unlike ArticuloCompraModeloID and
            /// ArticuloCompraTalleID, so a row can be stored without them.
            /// </summary>
            public ColumnModel FabricaID { get; set; }
            public ColumnModel LineaID { get; set; }
            public ColumnModel DivisionID { get; set; }
            public ColumnModel CostosProduccionModuloID { get; set; }
            public ColumnModel ModuloEstadoID { get; set; }
            public ColumnModel SubServicioEmpaqueProdID { get; set; }
        }

        /// <summary>
        /// Column set for the PedidoConfirmacionFasonDetalle table, filled by
        /// PedidoConfirmacionFasonDetalleTableColumns; the same naming rule applies as for
        /// ArticuloCostoColumns.
        /// </summary>
        private sealed class PedidoConfirmacionFasonDetalleColumns {
            public ColumnModel Id { get; set; }
            /// <summary>
            /// CM and CMConfirmado both map to non-null decimal(18,4), so they share the same range
            /// and four-digit scale.
            /// </summary>
            public ColumnModel CM { get; set; }
            /// <summary>
            /// FechaEntregaCliente is the only required date in this table; the confirmed, supplier
            /// and actual delivery dates are nullable.
            /// </summary>
            public ColumnModel FechaEntregaCliente { get; set; }
            public ColumnModel FechaEntregaConfirmada { get; set; }
            public ColumnModel FechaEntregaProveedor { get; set; }
            public ColumnModel FechaEntregaReal { get; set; }
            public ColumnModel CMConfirmado { get; set; }
            /// <summary>
            /// PedidoConfirmacionFasonID is a non-null int, so every detail row must carry a value
            /// for it.
            /// </summary>
            public ColumnModel PedidoConfirmacionFasonID { get; set; }
            /// <summary>
            /// BanderaFecha1 and BanderaFecha2 are nullable ints with no default set here.
            /// </summary>
            public ColumnModel BanderaFecha1 { get; set; }
            public ColumnModel BanderaFecha2 { get; set; }
        }

        /// <summary>
        /// Describes the ArticuloCosto columns and touches no database by itself. Being
        /// expression-bodied, each call builds new ColumnModel objects from the given builder, so
        /// no instances are shared between tables or calls.
        /// </summary>
        private static ArticuloCostoColumns ArticuloCostoTableColumns(ColumnBuilder c) => new ArticuloCostoColumns {
                Id = c.Int(nullable: false, identity: true),
                ArticuloCompraModeloID = c.Int(nullable: false),
                ArticuloCompraTalleID = c.Int(nullable: false),
                Fecha = c.DateTime(),
                Nombre = c.Boolean(nullable: false),
                CosteProduccion = c.Double(nullable: false),
                TasaCambio = c.Double(nullable: false),
                CMandatoTercerTaller = c.Double(nullable: false),
                MontadoDelanteraLiso = c.Int(nullable: false),
                MontadoDelanteraPliegue2 = c.Int(nullable: false),
                MontadoDelanteraPliegue3 = c.Int(nullable: false),
                MontadoTraseraLiso = c.Int(nullable: false),
                MontadoTraseraPliegue2 = c.Int(nullable: false),
                MontadoTraseraPliegue3 = c.Int(nullable: false),
                CMontadoDelanteraLiso = c.Double(nullable: false),
                CMontadoDelanteraPliegue2 = c.Double(nullable: false),
                CMontadoDelanteraPliegue3 = c.Double(nullable: false),
                CMontadoTraseraLiso = c.Double(nullable: false),
                CMontadoTraseraPliegue2 = c.Double(nullable: false),
                CMontadoTraseraPliegue3 = c.Double(nullable: false),
                PlanillaPAlternativo = c.Double(nullable: false),
                PlanillaMAlternativo = c.Double(nullable: false),
                PlanillaGAlternativo = c.Double(nullable: false),
                FechaCrea = c.DateTime(),
                FechaModifica = c.DateTime(),
                FechaVence = c.DateTime(),
                FechaProyeccion = c.DateTime(),
                FechaLlegada = c.DateTime(),
                Estado = c.Boolean(nullable: false),
                PArancelAlterno = c.Double(nullable: false),
                PIvaAlterno = c.Double(nullable: false),
                PAAlterno = c.Double(nullable: false),
                PlanillaCasalaPulgada = c.Double(nullable: false),
                LoteMontado = c.Int(nullable: false),
                Cantidad = c.Int(nullable: false),
                EstadoTracking = c.Int(nullable: false),
                AnosProyeccion = c.Int(),
                CMaterialArticuloMes = c.Decimal(nullable: false, precision: 18, scale: 4),
                Molderia = c.Int(nullable: false),
                FabricaID = c.Int(),
                LineaID = c.Int(),
                DivisionID = c.Int(),
                CostosProduccionModuloID = c.Int(),
                ModuloEstadoID = c.Int(),
                SubServicioEmpaqueProdID = c.Int(),
            };
        
            /// <summary>
            /// Works the same way as ArticuloCostoTableColumns for the
            /// PedidoConfirmacionFasonDetalle table, returning a new holder with ten columns on
            /// each call.
            /// </summary>
            private static PedidoConfirmacionFasonDetalleColumns PedidoConfirmacionFasonDetalleTableColumns(ColumnBuilder c) => new PedidoConfirmacionFasonDetalleColumns {
                Id = c.Int(nullable: false, identity: true),
                CM = c.Decimal(nullable: false, precision: 18, scale: 4),
                FechaEntregaCliente = c.DateTime(nullable: false),
                FechaEntregaConfirmada = c.DateTime(),
                FechaEntregaProveedor = c.DateTime(),
                FechaEntregaReal = c.DateTime(),
                CMConfirmado = c.Decimal(nullable: false, precision: 18, scale: 4),
                PedidoConfirmacionFasonID = c.Int(nullable: false),
                BanderaFecha1 = c.Int(),
                BanderaFecha2 = c.Int(),
            };
    }
}
