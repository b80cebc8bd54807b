using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class CreateFacturaGasto : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CreateFacturaGasto));

        string IMigrationMetadata.Id
        {
            get { return "201603151347033_CreateFacturaGasto"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            CreateTable(
                "dbo.FacturaGastoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ReferenciaFactura = c.String(),
                        Concepto = c.String(),
                        Observaciones = c.String(),
                        FechaFactura = c.DateTime(),
                        FechaAnotacion = c.DateTime(),
                        FechaAsiento = c.DateTime(),
                        FechaDevengo = c.DateTime(),
                        ImporteAsiento = c.Double(),
                        Intracomunitaria = c.String(),
                        Gasto = c.Boolean(nullable: false),
                        InclusionInventario = c.Boolean(nullable: false),
                        Anulado = c.Boolean(nullable: false),
                        AsientoPendiente = c.Boolean(nullable: false),
                        ExportadaX3 = c.Boolean(nullable: false),
                        ExportadaX3Correctamente = c.Boolean(nullable: false),
                        TieneLineas = c.Boolean(nullable: false),
                        Rectificativa = c.Boolean(nullable: false),
                        Contabilizada = c.Boolean(nullable: false),
                        Pagada = c.Boolean(nullable: false),
                        Ejercicio = c.Int(nullable: false),
                        Actividad_Id = c.Int(),
                        Asiento_Id = c.Int(),
                        Empresa_Id = c.Int(),
                        OperacionVinculada_Id = c.Int(),
                        Proveedor_Id = c.Int(),
                        TipoOperacion_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Actividads", t => t.Actividad_Id)
                .ForeignKey("dbo.AsientoContables", t => t.Asiento_Id)
                .ForeignKey("dbo.Empresas", t => t.Empresa_Id)
                .ForeignKey("dbo.OperacionVinculadas", t => t.OperacionVinculada_Id)
                .ForeignKey("dbo.Terceroes", t => t.Proveedor_Id)
                .ForeignKey("dbo.TipoOperacionCompras", t => t.TipoOperacion_Id)
                .Index(t => t.Actividad_Id)
                .Index(t => t.Asiento_Id)
                .Index(t => t.Empresa_Id)
                .Index(t => t.OperacionVinculada_Id)
                .Index(t => t.Proveedor_Id)
                .Index(t => t.TipoOperacion_Id);
            
            CreateTable(
                "dbo.LineaFacturaGastoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Concepto = c.String(),
                        Descripcion = c.String(),
                        Credito = c.Double(),
                        Debito = c.Double(),
                        ImporteIRPF = c.Double(),
                        ImporteBase = c.Double(),
                        PorcentajeDescuento = c.Double(),
                        NumeroProducto = c.String(),
                        ValorImpuestoIGICIPSIExento = c.String(),
                        ValorImpuestoIGICIPSI = c.Double(),
                        PorcentajeIRPF = c.Double(),
                        IsDeducible = c.Boolean(nullable: false),
                        IsIncremento = c.Boolean(nullable: false),
                        IvaFactura = c.Double(),
                        PorcentajeIVADeducible = c.Double(),
                        Cantidad = c.Double(),
                        PrecioUnitario = c.Double(),
                        ImporteTotal = c.Double(),
                        NumeroLinea = c.Int(nullable: false),
                        CentroDeCoste_Id = c.Int(),
                        CuentaGasto_Id = c.Int(),
                        IVA_Id = c.Int(),
                        IVADeducible_Id = c.Int(),
                        Local_Id = c.Int(),
                        Producto_Id = c.Int(),
                        TipoOperacion_Id = c.Int(),
                        FacturaGasto_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CentroDeCostes", t => t.CentroDeCoste_Id)
                .ForeignKey("dbo.CuentaContableEmpresas", t => t.CuentaGasto_Id)
                .ForeignKey("dbo.IVAs", t => t.IVA_Id)
                .ForeignKey("dbo.IVAs", t => t.IVADeducible_Id)
                .ForeignKey("dbo.Locals", t => t.Local_Id)
                .ForeignKey("dbo.Articuloes", t => t.Producto_Id)
                .ForeignKey("dbo.TipoOperacionCompras", t => t.TipoOperacion_Id)
                .ForeignKey("dbo.FacturaGastoes", t => t.FacturaGasto_Id)
                .Index(t => t.CentroDeCoste_Id)
                .Index(t => t.CuentaGasto_Id)
                .Index(t => t.IVA_Id)
                .Index(t => t.IVADeducible_Id)
                .Index(t => t.Local_Id)
                .Index(t => t.Producto_Id)
                .Index(t => t.TipoOperacion_Id)
                .Index(t => t.FacturaGasto_Id);
            
            CreateTable(
                "dbo.TipoOperacionCompras",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Nombre = c.String(),
                        Descripcion = c.String(),
                        Porcentaje = c.Int(nullable: false),
                        X3ID = c.String(nullable: false, maxLength: 128),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ResumenFacturaGastoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        DescuentoPP = c.Double(),
                        ImporteBaseImponibles = c.Double(),
                        ImporteNoSometidoIVA = c.Double(),
                        Orden = c.Int(nullable: false),
                        FacturaGasto_Id = c.Int(),
                        TipoOperacionCompraGasto_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.TipoOperacionCompras", t => t.TipoOperacionCompraGasto_Id)
                .ForeignKey("dbo.FacturaGastoes", t => t.FacturaGasto_Id)
                .Index(t => t.TipoOperacionCompraGasto_Id)
                .Index(t => t.FacturaGasto_Id);
            
            CreateTable(
                "dbo.LineaResumenFacturaGastoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Credito = c.Double(),
                        Debito = c.Double(),
                        ImporteBase = c.Double(),
                        ImporteIVADeducible = c.Double(),
                        ImporteIVASoportado = c.Double(),
                        ImporteIVATotalGasto = c.Double(),
                        ImporteIVANoDeducible = c.Double(),
                        ImporteTotal = c.Double(),
                        PorcentajeIVADeducible = c.Int(nullable: false),
                        ResumenFacturaGasto_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ResumenFacturaGastoes", t => t.ResumenFacturaGasto_Id)
                .Index(t => t.ResumenFacturaGasto_Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.FacturaGastoes", "TipoOperacion_Id", "dbo.TipoOperacionCompras");
            DropForeignKey("dbo.ResumenFacturaGastoes", "FacturaGasto_Id", "dbo.FacturaGastoes");
            DropForeignKey("dbo.ResumenFacturaGastoes", "TipoOperacionCompraGasto_Id", "dbo.TipoOperacionCompras");
            DropForeignKey("dbo.LineaResumenFacturaGastoes", "ResumenFacturaGasto_Id", "dbo.ResumenFacturaGastoes");
            DropForeignKey("dbo.FacturaGastoes", "Proveedor_Id", "dbo.Terceroes");
            DropForeignKey("dbo.FacturaGastoes", "OperacionVinculada_Id", "dbo.OperacionVinculadas");
            DropForeignKey("dbo.LineaFacturaGastoes", "FacturaGasto_Id", "dbo.FacturaGastoes");
            DropForeignKey("dbo.LineaFacturaGastoes", "TipoOperacion_Id", "dbo.TipoOperacionCompras");
            DropForeignKey("dbo.LineaFacturaGastoes", "Producto_Id", "dbo.Articuloes");
            DropForeignKey("dbo.LineaFacturaGastoes", "Local_Id", "dbo.Locals");
            DropForeignKey("dbo.LineaFacturaGastoes", "IVADeducible_Id", "dbo.IVAs");
            DropForeignKey("dbo.LineaFacturaGastoes", "IVA_Id", "dbo.IVAs");
            DropForeignKey("dbo.LineaFacturaGastoes", "CuentaGasto_Id", "dbo.CuentaContableEmpresas");
            DropForeignKey("dbo.LineaFacturaGastoes", "CentroDeCoste_Id", "dbo.CentroDeCostes");
            DropForeignKey("dbo.FacturaGastoes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.FacturaGastoes", "Asiento_Id", "dbo.AsientoContables");
            DropForeignKey("dbo.FacturaGastoes", "Actividad_Id", "dbo.Actividads");
            DropIndex("dbo.LineaResumenFacturaGastoes", new[] { "ResumenFacturaGasto_Id" });
            DropIndex("dbo.ResumenFacturaGastoes", new[] { "FacturaGasto_Id" });
            DropIndex("dbo.ResumenFacturaGastoes", new[] { "TipoOperacionCompraGasto_Id" });
            DropIndex("dbo.LineaFacturaGastoes", new[] { "FacturaGasto_Id" });
            DropIndex("dbo.LineaFacturaGastoes", new[] { "TipoOperacion_Id" });
            DropIndex("dbo.LineaFacturaGastoes", new[] { "Producto_Id" });
            DropIndex("dbo.LineaFacturaGastoes", new[] { "Local_Id" });
            DropIndex("dbo.LineaFacturaGastoes", new[] { "IVADeducible_Id" });
            DropIndex("dbo.LineaFacturaGastoes", new[] { "IVA_Id" });
            DropIndex("dbo.LineaFacturaGastoes", new[] { "CuentaGasto_Id" });
            DropIndex("dbo.LineaFacturaGastoes", new[] { "CentroDeCoste_Id" });
            DropIndex("dbo.FacturaGastoes", new[] { "TipoOperacion_Id" });
            DropIndex("dbo.FacturaGastoes", new[] { "Proveedor_Id" });
            DropIndex("dbo.FacturaGastoes", new[] { "OperacionVinculada_Id" });
            DropIndex("dbo.FacturaGastoes", new[] { "Empresa_Id" });
            DropIndex("dbo.FacturaGastoes", new[] { "Asiento_Id" });
            DropIndex("dbo.FacturaGastoes", new[] { "Actividad_Id" });
            DropTable("dbo.LineaResumenFacturaGastoes");
            DropTable("dbo.ResumenFacturaGastoes");
            DropTable("dbo.TipoOperacionCompras");
            DropTable("dbo.LineaFacturaGastoes");
            DropTable("dbo.FacturaGastoes");
        }
    }
}
