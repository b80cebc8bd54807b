namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Initial : System.Data.Entity.Migrations.DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.CuentasContables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CodigoCuentaContable = c.String(),
                        DebeTercero = c.Double(nullable: false),
                        HabeTercero = c.Double(nullable: false),
                        Debe = c.Double(nullable: false),
                        DebeMe = c.Double(nullable: false),
                        Haber = c.Double(nullable: false),
                        HaberMe = c.Double(nullable: false),
                        Debe1 = c.Int(nullable: false),
                        Debe1Me = c.Double(nullable: false),
                        Haber1 = c.Double(nullable: false),
                        Haber1Me = c.Double(nullable: false),
                        Moneda = c.Double(nullable: false),
                        DebeoHaber = c.Double(nullable: false),
                        DebeoHaberMe = c.Double(nullable: false),
                        SubCuentas = c.Int(nullable: false),
                        MasterPlantilla = c.Double(nullable: false),
                        NroPlantilla = c.Double(nullable: false),
                        UltimaModificacion = c.DateTime(),
                        Situacion = c.Boolean(nullable: false),
                        MayorizarControl = c.Double(nullable: false),
                        ContDoc = c.Int(nullable: false),
                        GrupoCodigo = c.Int(),
                        TipoTransaccion = c.Int(),
                        CASubSis = c.Int(),
                        Enlace = c.Int(),
                        Correlativo = c.DateTime(),
                        CodInterno = c.DateTime(),
                        Codigo = c.DateTime(),
                        FechaRegistro = c.DateTime(),
                        FechaActualizacion = c.DateTime(),
                        Usuario = c.String(nullable: false, maxLength: 128),
                        Sustento = c.Int(),
                        ModalidadFlujoCaja = c.Int(),
                        ConceptoDetraccion = c.Int(),
                        ConceptoPercepcion = c.Int(),
                        TipoCuenta = c.Int(),
                        NaturalezaCuenta = c.Int(),
                        NivelCuenta = c.Int(),
                        CuentaDestinoDebe = c.Int(),
                        CuentaDestinoHaber = c.Int(),
                        CentroCosto = c.Int(),
                        TipoAnexo = c.Int(),
                        TipoDocumento = c.Int(),
                        ClaseCuenta = c.Int(),
                        Elemento = c.Int(),
                        Rubro = c.Int(),
                        TipoCambio = c.Int(),
                        Presupuesto = c.Int(),
                        MigrationCode_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.BD_PlanContable", t => t.MigrationCode_Id)
                .Index(t => t.MigrationCode_Id);
            
            CreateTable(
                "dbo.GrupoCodigos",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        BdId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.TipoTransaccions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        BdId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Sustentos",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        BdId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ModalidadFlujoCajas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        BdId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ConceptoDetraccions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        BdId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ConceptoPercepcions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        BdId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.BD_PlanContable",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        BdId = c.Int(nullable: false),
                        NombrePais = c.String(nullable: false, maxLength: 100),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ComprobantesPagoPercepcionDetraccions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CodigoSerie = c.String(nullable: false, maxLength: 6),
                        NumeroDocumento = c.String(nullable: false, maxLength: 8),
                        FechaEmision = c.DateTime(nullable: false),
                        CodigoOperacion = c.String(nullable: false, maxLength: 100),
                        Descripcion = c.String(),
                        Interno = c.String(maxLength: 128),
                        DesCodigoOperacion = c.String(nullable: false, maxLength: 100),
                        BdId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ComprobantesPagoPercepcionDetraccionPlanContables",
                c => new
                    {
                        CodigoOperacion = c.String(nullable: false, maxLength: 100, defaultValue: "Codigo1"),
                        CuentaContable = c.String(nullable: false, maxLength: 128),
                        Id = c.Int(nullable: false, identity: true),
                        Interno = c.String(maxLength: 128),
                    })
                .PrimaryKey(t => new { t.CodigoOperacion, t.CuentaContable });
            
            CreateTable(
                "dbo.ContenedorOperadores",
                c => new
                    {
                        Proceso = c.Int(nullable: false),
                        Id = c.Int(nullable: false, identity: true),
                        CodigoOperador = c.String(nullable: false, maxLength: 128),
                        CodigoOpeAuxiliar = c.Int(nullable: false),
                        CodigoActividad = c.String(nullable: false, maxLength: 128, defaultValue: "Codigo1"),
                        OperacionPadre = c.String(),
                        Interno = c.String(maxLength: 128),
                    })
                .PrimaryKey(t => new { t.Proceso, t.Id });
            
            CreateTable(
                "dbo.Conversions",
                c => new
                    {
                        Fecha = c.DateTime(nullable: false),
                        EmpresaId = c.String(nullable: false, maxLength: 8),
                        Id = c.Int(nullable: false, identity: true),
                        idNacionalVenta = c.String(nullable: false, maxLength: 3),
                        idNacionalCompra = c.String(nullable: false, maxLength: 3),
                        CambioVenta = c.Double(nullable: false),
                        CambioCompra = c.Double(nullable: false),
                    })
                .PrimaryKey(t => new { t.Fecha, t.EmpresaId });
            
            CreateTable(
                "dbo.ControlDocumentos",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Anio = c.Int(nullable: false),
                        Mes = c.Int(nullable: false),
                        SistAuditoria = c.Int(nullable: false),
                        IdRegCntTipoDocumento = c.Int(nullable: false),
                        RucEmisor = c.Int(nullable: false),
                        CtaGasto = c.Int(nullable: false),
                        CtaPorCobrar = c.Int(nullable: false),
                        FecDocFac = c.DateTime(nullable: false),
                        CodMonFac = c.Int(nullable: false),
                        TipCambioFac = c.Double(nullable: false),
                        ImpInanotTotal = c.Double(nullable: false),
                        ImpInanotTotalMe = c.Double(nullable: false),
                        ImpInafecto = c.Double(nullable: false),
                        ImpInafectoMe = c.Double(nullable: false),
                        IGV = c.Double(nullable: false),
                        IGVMe = c.Double(nullable: false),
                        IGV2 = c.Double(nullable: false),
                        IGV2Me = c.Double(nullable: false),
                        ISC = c.Double(nullable: false),
                        ISCMe = c.Double(nullable: false),
                        IRenta = c.Int(nullable: false),
                        IRentaMe = c.Int(nullable: false),
                        ImpOtrTributo1 = c.Int(nullable: false),
                        ImpOtrTributo1Me = c.Int(nullable: false),
                        ImpOtrTributo2 = c.Int(nullable: false),
                        ImpOtrTributo2Me = c.Int(nullable: false),
                        FecVencimiento = c.DateTime(),
                        IdCntOperaciones = c.Boolean(nullable: false),
                        LetraIGV = c.Int(nullable: false),
                        FecPago = c.DateTime(),
                        TipDocPago = c.Int(nullable: false),
                        NumSerieDocPago = c.Int(nullable: false),
                        RucEntidadFinanciera = c.Int(nullable: false),
                        NumSerieTarjetaPago = c.Int(nullable: false),
                        NumCuenta = c.Int(nullable: false),
                        CodNacionalEntFinanciera = c.Int(nullable: false),
                        Glosa = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.CuentasContables", "MigrationCode_Id", "dbo.BD_PlanContable");
            DropIndex("dbo.CuentasContables", new[] { "MigrationCode_Id" });
            DropTable("dbo.ControlDocumentos");
            DropTable("dbo.Conversions");
            DropTable("dbo.ContenedorOperadores");
            DropTable("dbo.ComprobantesPagoPercepcionDetraccionPlanContables");
            DropTable("dbo.ComprobantesPagoPercepcionDetraccions");
            DropTable("dbo.BD_PlanContable");
            DropTable("dbo.ConceptoPercepcions");
            DropTable("dbo.ConceptoDetraccions");
            DropTable("dbo.ModalidadFlujoCajas");
            DropTable("dbo.Sustentos");
            DropTable("dbo.TipoTransaccions");
            DropTable("dbo.GrupoCodigos");
            DropTable("dbo.CuentasContables");
        }
    }
}
