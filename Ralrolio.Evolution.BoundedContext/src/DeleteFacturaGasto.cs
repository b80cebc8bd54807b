namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.CodeDom.Compiler;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class DeleteFacturaGasto : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DeleteFacturaGasto));
        
        string IMigrationMetadata.Id
        {
            get { return "201604051358109_DeleteFacturaGasto"; }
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
            this.Sql("alter table [dbo].[ResumenFacturaContables] drop constraint [FK_dbo.ResumenFacturaGastoes_dbo.FacturaGastoes_FacturaGasto_Id];");
            this.DropForeignKey("dbo.FacturaGastoes", "Actividad_Id", "dbo.Actividads");
            this.DropForeignKey("dbo.FacturaGastoes", "Asiento_Id", "dbo.AsientoContables");
            this.DropForeignKey("dbo.FacturaGastoes", "Empresa_Id", "dbo.Empresas");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "CentroDeCoste_Id", "dbo.CentroDeCostes");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "ClaveRetencion_Id", "dbo.ClaveRetencions");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "CtaIVARepercutido_Id", "dbo.CuentaContableEmpresas");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "CtaIVASoporte_Id", "dbo.CuentaContableEmpresas");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "CtaRecargoRepercutido_Id", "dbo.CuentaContableEmpresas");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "CtaRecargoSoporte_Id", "dbo.CuentaContableEmpresas");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "CtaRetencion_Id", "dbo.CuentaContableEmpresas");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "CuentaContable_Id", "dbo.CuentaContableEmpresas");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "IVA_Id", "dbo.IVAs");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "IVADeducible_Id", "dbo.IVAs");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "Local_Id", "dbo.Locals");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "Producto_Id", "dbo.Articuloes");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "RecargoEquivalencia_Id", "dbo.RecargoIVAs");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "SubclaveRetencion_Id", "dbo.SubclaveRetencions");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "TipoOperacion_Id", "dbo.TipoOperacionCompras");
            this.DropForeignKey("dbo.LineaFacturaGastoes", "FacturaGasto_Id", "dbo.FacturaGastoes");
            this.DropForeignKey("dbo.FacturaGastoes", "OperacionVinculada_Id", "dbo.OperacionVinculadas");
            this.DropForeignKey("dbo.ResumenFacturaContables", "FacturaGasto_Id", "dbo.FacturaGastoes");
            this.DropForeignKey("dbo.FacturaGastoes", "Tercero_Id", "dbo.Terceroes");
            this.DropForeignKey("dbo.FacturaGastoes", "TipoOperacion_Id", "dbo.TipoOperacionCompras");
            this.DropForeignKey("dbo.FacturaIngresoes", "Actividad_Id", "dbo.Actividads");
            this.DropForeignKey("dbo.FacturaIngresoes", "Asiento_Id", "dbo.AsientoContables");
            this.DropForeignKey("dbo.FacturaIngresoes", "Empresa_Id", "dbo.Empresas");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "CentroDeCoste_Id", "dbo.CentroDeCostes");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "CtaIVARepercutido_Id", "dbo.CuentaContableEmpresas");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "CtaRecargoRepercutido_Id", "dbo.CuentaContableEmpresas");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "CtaRetencion_Id", "dbo.CuentaContableEmpresas");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "CuentaContable_Id", "dbo.CuentaContableEmpresas");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "IVA_Id", "dbo.IVAs");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "Local_Id", "dbo.Locals");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "Producto_Id", "dbo.Articuloes");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "RecargoEquivalencia_Id", "dbo.RecargoIVAs");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "TipoOperacion_Id", "dbo.TipoOperacionVentas");
            this.DropForeignKey("dbo.LineaFacturaIngresoes", "FacturaIngreso_Id", "dbo.FacturaIngresoes");
            this.DropForeignKey("dbo.FacturaIngresoes", "OperacionVinculada_Id", "dbo.OperacionVinculadas");
            this.DropForeignKey("dbo.ResumenFacturaContables", "FacturaIngreso_Id", "dbo.FacturaIngresoes");
            this.DropForeignKey("dbo.FacturaIngresoes", "Tercero_Id", "dbo.Terceroes");
            this.DropForeignKey("dbo.FacturaIngresoes", "TipoOperacion_Id", "dbo.TipoOperacionVentas");
            this.DropIndex("dbo.FacturaGastoes", new[] { "Actividad_Id" });
            this.DropIndex("dbo.FacturaGastoes", new[] { "Asiento_Id" });
            this.DropIndex("dbo.FacturaGastoes", new[] { "Empresa_Id" });
            this.DropIndex("dbo.FacturaGastoes", new[] { "OperacionVinculada_Id" });
            this.DropIndex("dbo.FacturaGastoes", new[] { "Tercero_Id" });
            this.DropIndex("dbo.FacturaGastoes", new[] { "TipoOperacion_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "CentroDeCoste_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "ClaveRetencion_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "CtaIVARepercutido_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "CtaIVASoporte_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "CtaRecargoRepercutido_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "CtaRecargoSoporte_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "CtaRetencion_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "CuentaContable_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "IVA_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "IVADeducible_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "Local_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "Producto_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "RecargoEquivalencia_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "SubclaveRetencion_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "TipoOperacion_Id" });
            this.DropIndex("dbo.LineaFacturaGastoes", new[] { "FacturaGasto_Id" });
            this.DropIndex("dbo.ResumenFacturaContables", new[] { "FacturaGasto_Id" });
            this.DropIndex("dbo.ResumenFacturaContables", new[] { "FacturaIngreso_Id" });
            this.DropIndex("dbo.FacturaIngresoes", new[] { "Actividad_Id" });
            this.DropIndex("dbo.FacturaIngresoes", new[] { "Asiento_Id" });
            this.DropIndex("dbo.FacturaIngresoes", new[] { "Empresa_Id" });
            this.DropIndex("dbo.FacturaIngresoes", new[] { "OperacionVinculada_Id" });
            this.DropIndex("dbo.FacturaIngresoes", new[] { "Tercero_Id" });
            this.DropIndex("dbo.FacturaIngresoes", new[] { "TipoOperacion_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "CentroDeCoste_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "CtaIVARepercutido_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "CtaRecargoRepercutido_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "CtaRetencion_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "CuentaContable_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "IVA_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "Local_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "Producto_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "RecargoEquivalencia_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "TipoOperacion_Id" });
            this.DropIndex("dbo.LineaFacturaIngresoes", new[] { "FacturaIngreso_Id" });
            this.DropColumn("dbo.ResumenFacturaContables", "FacturaGasto_Id");
            this.DropColumn("dbo.ResumenFacturaContables", "FacturaIngreso_Id");
            this.DropTable("dbo.FacturaGastoes");
            this.DropTable("dbo.LineaFacturaGastoes");
            this.DropTable("dbo.FacturaIngresoes");
            this.DropTable("dbo.LineaFacturaIngresoes");
        }
        
        public override void Down()
        {
            this.CreateTable(
                "dbo.LineaFacturaIngresoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        PorcentajeIVA = c.Double(),
                        BaseImponible = c.Double(),
                        CuotaIVA = c.Double(),
                        CuotaRecargo = c.Double(),
                        ImporteRetencion = c.Double(),
                        TotalLinea = c.Double(),
                        IRPF = c.Boolean(nullable: false),
                        Cantidad = c.Int(nullable: false),
                        TipoOperacion_Id = c.Int(),
                        RecargoEquivalencia_Id = c.Int(),
                        Producto_Id = c.Int(),
                        Local_Id = c.Int(),
                        IVA_Id = c.Int(),
                        FacturaIngreso_Id = c.Int(),
                        CuentaContable_Id = c.Int(),
                        CentroDeCoste_Id = c.Int(),
                        CtaRetencion_Id = c.Int(),
                        CtaRecargoRepercutido_Id = c.Int(),
                        CtaIVARepercutido_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            this.CreateTable(
                "dbo.FacturaIngresoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        DeleteVersion = c.Int(nullable: false),
                        Procedencia = c.Int(nullable: false),
                        Codigo = c.String(),
                        Referencia = c.String(),
                        FechaFactura = c.DateTime(),
                        FechaRecepcion = c.DateTime(),
                        FechaOperacion = c.DateTime(),
                        FechaVencimiento = c.DateTime(),
                        TotalFactura = c.Double(),
                        Moneda = c.String(),
                        Editable = c.Boolean(nullable: false),
                        Conciliado = c.Boolean(nullable: false),
                        ConLetra = c.Boolean(nullable: false),
                        AplicarRetencion = c.Boolean(nullable: false),
                        Retenido = c.Boolean(nullable: false),
                        RetencionAlCobro = c.Boolean(nullable: false),
                        CorrespondeConOperacionVinculada = c.Boolean(nullable: false),
                        Rectificativa = c.Boolean(nullable: false),
                        Contabilizado = c.Boolean(nullable: false),
                        Numero = c.Int(nullable: false),
                        Tercero_Id = c.Int(),
                        TipoOperacion_Id = c.Int(),
                        Empresa_Id = c.Int(),
                        OperacionVinculada_Id = c.Int(),
                        Asiento_Id = c.Int(),
                        Actividad_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            this.CreateTable(
                "dbo.LineaFacturaGastoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        ViajeArticulo = c.Boolean(nullable: false),
                        SerieActivo = c.String(),
                        PorcentajeIVA = c.Double(),
                        BaseImponible = c.Double(),
                        CuotaIVA = c.Double(),
                        CuotaRecargo = c.Double(),
                        ImporteRetencion = c.Double(),
                        TotalLinea = c.Double(),
                        IRPF = c.Boolean(nullable: false),
                        Cantidad = c.Int(nullable: false),
                        TipoOperacion_Id = c.Int(),
                        RecargoEquivalencia_Id = c.Int(),
                        Producto_Id = c.Int(),
                        Local_Id = c.Int(),
                        IVA_Id = c.Int(),
                        FacturaGasto_Id = c.Int(),
                        IVADeducible_Id = c.Int(),
                        CuentaContable_Id = c.Int(),
                        CentroDeCoste_Id = c.Int(),
                        CtaRetencion_Id = c.Int(),
                        CtaRecargoSoporte_Id = c.Int(),
                        CtaIVASoporte_Id = c.Int(),
                        SubclaveRetencion_Id = c.Int(),
                        ClaveRetencion_Id = c.Int(),
                        CtaRecargoRepercutido_Id = c.Int(),
                        CtaIVARepercutido_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            this.CreateTable(
                "dbo.FacturaGastoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        AplicarRetencion = c.Boolean(nullable: false),
                        DescripcionAsociadaAFactura = c.String(),
                        Referencia = c.String(),
                        FechaFactura = c.DateTime(),
                        FechaRecepcion = c.DateTime(),
                        FechaIVA = c.DateTime(),
                        FechaVencimiento = c.DateTime(),
                        TotalFactura = c.Double(),
                        Moneda = c.String(),
                        Retenido = c.Boolean(nullable: false),
                        Editable = c.Boolean(nullable: false),
                        ConLetra = c.Boolean(nullable: false),
                        RetencionAlCobro = c.Boolean(nullable: false),
                        CorrespondeConOperacionVinculada = c.Boolean(nullable: false),
                        HaCreadoImportacion = c.Boolean(nullable: false),
                        Conciliado = c.Boolean(nullable: false),
                        Rectificativa = c.Boolean(nullable: false),
                        Contabilizado = c.Boolean(nullable: false),
                        Procedencia = c.Int(nullable: false),
                        Tercero_Id = c.Int(),
                        TipoOperacion_Id = c.Int(),
                        Empresa_Id = c.Int(),
                        OperacionVinculada_Id = c.Int(),
                        Asiento_Id = c.Int(),
                        Actividad_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            this.AddColumn("dbo.ResumenFacturaContables", "FacturaIngreso_Id", c => c.Int());
            this.AddColumn("dbo.ResumenFacturaContables", "FacturaGasto_Id", c => c.Int());
            CreateIndex("dbo.LineaFacturaIngresoes", "FacturaIngreso_Id");
            CreateIndex("dbo.LineaFacturaIngresoes", "TipoOperacion_Id");
            CreateIndex("dbo.LineaFacturaIngresoes", "RecargoEquivalencia_Id");
            CreateIndex("dbo.LineaFacturaIngresoes", "Producto_Id");
            CreateIndex("dbo.LineaFacturaIngresoes", "Local_Id");
            CreateIndex("dbo.LineaFacturaIngresoes", "IVA_Id");
            CreateIndex("dbo.LineaFacturaIngresoes", "CuentaContable_Id");
            CreateIndex("dbo.LineaFacturaIngresoes", "CtaRetencion_Id");
            CreateIndex("dbo.LineaFacturaIngresoes", "CtaRecargoRepercutido_Id");
            CreateIndex("dbo.LineaFacturaIngresoes", "CtaIVARepercutido_Id");
            CreateIndex("dbo.LineaFacturaIngresoes", "CentroDeCoste_Id");
            CreateIndex("dbo.FacturaIngresoes", "TipoOperacion_Id");
            CreateIndex("dbo.FacturaIngresoes", "Tercero_Id");
            CreateIndex("dbo.FacturaIngresoes", "OperacionVinculada_Id");
            CreateIndex("dbo.FacturaIngresoes", "Empresa_Id");
            CreateIndex("dbo.FacturaIngresoes", "Asiento_Id");
            CreateIndex("dbo.FacturaIngresoes", "Actividad_Id");
            CreateIndex("dbo.ResumenFacturaContables", "FacturaIngreso_Id");
            CreateIndex("dbo.ResumenFacturaContables", "FacturaGasto_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "FacturaGasto_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "TipoOperacion_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "SubclaveRetencion_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "RecargoEquivalencia_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "Producto_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "Local_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "IVADeducible_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "IVA_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "CuentaContable_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "CtaRetencion_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "CtaRecargoSoporte_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "CtaRecargoRepercutido_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "CtaIVASoporte_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "CtaIVARepercutido_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "ClaveRetencion_Id");
            CreateIndex("dbo.LineaFacturaGastoes", "CentroDeCoste_Id");
            CreateIndex("dbo.FacturaGastoes", "TipoOperacion_Id");
            CreateIndex("dbo.FacturaGastoes", "Tercero_Id");
            CreateIndex("dbo.FacturaGastoes", "OperacionVinculada_Id");
            CreateIndex("dbo.FacturaGastoes", "Empresa_Id");
            CreateIndex("dbo.FacturaGastoes", "Asiento_Id");
            CreateIndex("dbo.FacturaGastoes", "Actividad_Id");
            AddForeignKey("dbo.FacturaIngresoes", "TipoOperacion_Id", "dbo.TipoOperacionVentas", "Id");
            AddForeignKey("dbo.FacturaIngresoes", "Tercero_Id", "dbo.Terceroes", "Id");
            AddForeignKey("dbo.ResumenFacturaContables", "FacturaIngreso_Id", "dbo.FacturaIngresoes", "Id");
            AddForeignKey("dbo.FacturaIngresoes", "OperacionVinculada_Id", "dbo.OperacionVinculadas", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "FacturaIngreso_Id", "dbo.FacturaIngresoes", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "TipoOperacion_Id", "dbo.TipoOperacionVentas", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "RecargoEquivalencia_Id", "dbo.RecargoIVAs", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "Producto_Id", "dbo.Articuloes", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "Local_Id", "dbo.Locals", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "IVA_Id", "dbo.IVAs", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "CuentaContable_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "CtaRetencion_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "CtaRecargoRepercutido_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "CtaIVARepercutido_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.LineaFacturaIngresoes", "CentroDeCoste_Id", "dbo.CentroDeCostes", "Id");
            AddForeignKey("dbo.FacturaIngresoes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.FacturaIngresoes", "Asiento_Id", "dbo.AsientoContables", "Id");
            AddForeignKey("dbo.FacturaIngresoes", "Actividad_Id", "dbo.Actividads", "Id");
            AddForeignKey("dbo.FacturaGastoes", "TipoOperacion_Id", "dbo.TipoOperacionCompras", "Id");
            AddForeignKey("dbo.FacturaGastoes", "Tercero_Id", "dbo.Terceroes", "Id");
            AddForeignKey("dbo.ResumenFacturaContables", "FacturaGasto_Id", "dbo.FacturaGastoes", "Id");
            AddForeignKey("dbo.FacturaGastoes", "OperacionVinculada_Id", "dbo.OperacionVinculadas", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "FacturaGasto_Id", "dbo.FacturaGastoes", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "TipoOperacion_Id", "dbo.TipoOperacionCompras", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "SubclaveRetencion_Id", "dbo.SubclaveRetencions", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "RecargoEquivalencia_Id", "dbo.RecargoIVAs", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "Producto_Id", "dbo.Articuloes", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "Local_Id", "dbo.Locals", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "IVADeducible_Id", "dbo.IVAs", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "IVA_Id", "dbo.IVAs", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "CuentaContable_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "CtaRetencion_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "CtaRecargoSoporte_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "CtaRecargoRepercutido_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "CtaIVASoporte_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "CtaIVARepercutido_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "ClaveRetencion_Id", "dbo.ClaveRetencions", "Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "CentroDeCoste_Id", "dbo.CentroDeCostes", "Id");
            AddForeignKey("dbo.FacturaGastoes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.FacturaGastoes", "Asiento_Id", "dbo.AsientoContables", "Id");
            AddForeignKey("dbo.FacturaGastoes", "Actividad_Id", "dbo.Actividads", "Id");
        }
    }
}
