namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using Ralrolio.Evolution.Infraestructure.Data;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "AGP.Ambitos",
                c => new
                    {
                        AmbitoID = c.Int(nullable: false, identity: true),
                        Nombre = c.String(nullable: false, maxLength: 50),
                        AplicaAgrupacion = c.Boolean(nullable: false),
                        AplicaPrecio = c.Boolean(nullable: false),
                        AplicaPeriodoValidez = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.AmbitoID)
                .Index(t => t.Nombre, unique: true, name: "IX_AmbitoNombre");
            CreateTable(
                "AGP.Agrupaciones",
                c => new
                    {
                        AgrupacionID = c.Int(nullable: false, identity: true),
                        Nombre = c.String(nullable: false, maxLength: 25),
                        AmbitoID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AgrupacionID)
                .ForeignKey("AGP.Ambitos", t => t.AmbitoID)
                .Index(t => new { t.AmbitoID, t.Nombre }, unique: true, name: "IX_AmbitoAgrupacion");
            
            CreateTable(
                "AGP.Precios",
                c => new
                    {
                        PrecioID = c.String(nullable: false, maxLength: 25),
                        VigenciaDesde = c.DateTime(nullable: false),
                        VigenciaHasta = c.DateTime(nullable: false),
                        AmbitoID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.PrecioID)
                .ForeignKey("AGP.Ambitos", t => t.AmbitoID)
                .Index(t => t.VigenciaDesde, name: "IX_PrecioVigenciaDesde");
            
            CreateTable(
                "ZZ.tMPOS",
                c => new
                    {
                        idMPOS = c.Int(nullable: false, identity: true),
                        MPOS = c.String(nullable: false, maxLength: 10),
                        MPOSDES = c.String(nullable: false, maxLength: 50),
                        idUsuario = c.Int(nullable: false),
                        Fecha = c.DateTime(nullable: false),
                        Tipo = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.idMPOS)
                .Index(t => t.MPOS, unique: true);
            
            CreateTable(
                "AGP.AgrupacionesPrecios",
                c => new
                    {
                        AgrupacionPrecioID = c.Guid(nullable: false),
                        AgrupacionID = c.Int(nullable: false),
                        Precio = c.Decimal(nullable: false, precision: 18, scale: 2),
                        EstablecimientoID = c.Int(),
                        PrecioID = c.String(maxLength: 25),
                        Establecimiento_idSociedad = c.Int(),
                        Establecimiento_idEstablecimiento = c.Int(),
                    })
                .PrimaryKey(t => t.AgrupacionPrecioID)
                .ForeignKey("AGP.Agrupaciones", t => t.AgrupacionID)
                .ForeignKey("AGP.Precios", t => t.PrecioID)
                .ForeignKey("GRAL.Establecimientos", t => new { t.Establecimiento_idSociedad, t.Establecimiento_idEstablecimiento })
                .Index(t => new { t.AgrupacionID, t.EstablecimientoID, t.PrecioID }, unique: true, name: "IX_AgrupacionPrecioIDEstablecimiento")
                .Index(t => t.PrecioID)
                .Index(t => new { t.Establecimiento_idSociedad, t.Establecimiento_idEstablecimiento });
            
            CreateTable(
                "GRAL.Establecimientos",
                c => new
                    {
                        idSociedad = c.Int(nullable: false),
                        idEstablecimiento = c.Int(nullable: false, identity: true),
                        Nombre = c.String(maxLength: 40),
                        Direccion = c.String(maxLength: 70),
                        CUIT = c.String(nullable: false, maxLength: 15),
                        Plan = c.String(maxLength: 10),
                        idProvincia = c.Int(),
                        CantHorario = c.Int(),
                        idTransferencia = c.Int(),
                        idRepresentante = c.Int(),
                        idSectorEstablecimiento = c.Int(),
                        idTipoEstablecimiento = c.Int(),
                        idLocalidad = c.Int(),
                        Activo = c.Boolean(nullable: false),
                        SistemaActivo = c.Boolean(nullable: false),
                        PosFiscal = c.Boolean(nullable: false),
                        PosNoFiscal = c.Boolean(nullable: false),
                        Remoto = c.Int(nullable: false),
                        AmbienteRetail = c.Boolean(nullable: false),
                        TieneBBDD = c.Boolean(nullable: false),
                        AmbientePMS = c.Boolean(nullable: false),
                        Registtra = c.Boolean(nullable: false),
                        Ralrolio = c.String(maxLength: 5),
                        ClienteDesde = c.DateTime(nullable: false),
                        idEstado = c.Int(),
                        idMotivoDescuento = c.Int(),
                        idCategoriaIva = c.Int(),
                        idResponsablevisita = c.Int(),
                        idCodigoMovimiento = c.Int(),
                        PasoARetail = c.Boolean(nullable: false),
                        HabilitaSincro = c.Boolean(nullable: false),
                        idCodigoPostal = c.Int(),
                        POSCANT = c.Int(nullable: false),
                        idSectorResponsable = c.Int(),
                        idCentroCosto = c.Int(),
                        RegimenImpUM = c.Int(),
                        idDefDesc = c.Int(),
                        ApostadorExpress = c.Boolean(nullable: false),
                        EmisorRetail = c.Boolean(nullable: false),
                        MuestraItemConImporte = c.Boolean(nullable: false),
                        PreEvents = c.Boolean(nullable: false),
                        ClienteMobile = c.Boolean(nullable: false),
                        TipoComisionValeRemoto = c.Int(nullable: false),
                        FacturacionElectronica = c.Boolean(nullable: false),
                        HabilitaWalletWeb = c.Boolean(nullable: false),
                        HabilitaPuntoDeVenta = c.Boolean(nullable: false),
                        TienePoliticaFidelidad = c.Boolean(nullable: false),
                        Competencia = c.Boolean(nullable: false),
                        ConsolidaTicketPrevioSegundaVez = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => new { t.idSociedad, t.idEstablecimiento })
                .Index(t => t.CUIT, name: "IEstablecimientoCUIT");
            AlterTableAnnotations(
                "AGP.AgrupacionesPrecios",
                c => new
                    {
                        AgrupacionPrecioID = c.Guid(nullable: false, identity: true),
                        AgrupacionID = c.Int(nullable: false),
                        Precio = c.Decimal(nullable: false, precision: 18, scale: 2),
                        EstablecimientoID = c.Int(),
                        PrecioID = c.String(maxLength: 25),
                        Establecimiento_idSociedad = c.Int(),
                        Establecimiento_idEstablecimiento = c.Int(),
                    },
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { "DynamicFilter_EstablecimientoFilter_CollectionEstablecimiento", new AnnotationValues(oldValue: null, newValue: "IsNull(EstablecimientoID, Convert(-1, 'System.Int32'))") },
                });
            
            AlterTableAnnotations(
                "GRAL.Establecimientos",
                c => new
                    {
                        idSociedad = c.Int(nullable: false),
                        idEstablecimiento = c.Int(nullable: false, identity: true),
                        Nombre = c.String(maxLength: 40),
                        Direccion = c.String(maxLength: 70),
                        CUIT = c.String(nullable: false, maxLength: 15),
                        Plan = c.String(maxLength: 10),
                        idProvincia = c.Int(),
                        CantHorario = c.Int(),
                        idTransferencia = c.Int(),
                        idRepresentante = c.Int(),
                        idSectorEstablecimiento = c.Int(),
                        idTipoEstablecimiento = c.Int(),
                        idLocalidad = c.Int(),
                        Activo = c.Boolean(nullable: false),
                        SistemaActivo = c.Boolean(nullable: false),
                        PosFiscal = c.Boolean(nullable: false),
                        PosNoFiscal = c.Boolean(nullable: false),
                        Remoto = c.Int(nullable: false),
                        AmbienteRetail = c.Boolean(nullable: false),
                        TieneBBDD = c.Boolean(nullable: false),
                        AmbientePMS = c.Boolean(nullable: false),
                        Registtra = c.Boolean(nullable: false),
                        Ralrolio = c.String(maxLength: 5),
                        ClienteDesde = c.DateTime(nullable: false),
                        idEstado = c.Int(),
                        idMotivoDescuento = c.Int(),
                        idCategoriaIva = c.Int(),
                        idResponsablevisita = c.Int(),
                        idCodigoMovimiento = c.Int(),
                        PasoARetail = c.Boolean(nullable: false),
                        HabilitaSincro = c.Boolean(nullable: false),
                        idCodigoPostal = c.Int(),
                        POSCANT = c.Int(nullable: false),
                        idSectorResponsable = c.Int(),
                        idCentroCosto = c.Int(),
                        RegimenImpUM = c.Int(),
                        idDefDesc = c.Int(),
                        ApostadorExpress = c.Boolean(nullable: false),
                        EmisorRetail = c.Boolean(nullable: false),
                        MuestraItemConImporte = c.Boolean(nullable: false),
                        PreEvents = c.Boolean(nullable: false),
                        ClienteMobile = c.Boolean(nullable: false),
                        TipoComisionValeRemoto = c.Int(nullable: false),
                        FacturacionElectronica = c.Boolean(nullable: false),
                        HabilitaWalletWeb = c.Boolean(nullable: false),
                        HabilitaPuntoDeVenta = c.Boolean(nullable: false),
                        TienePoliticaFidelidad = c.Boolean(nullable: false),
                        Competencia = c.Boolean(nullable: false),
                        ConsolidaTicketPrevioSegundaVez = c.Boolean(nullable: false),
                    },
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { "DynamicFilter_EstablecimientoFilter_kljhkjhkjhk", new AnnotationValues(oldValue: null, newValue: @"MyFilterContainer.Filtro(idSociedad, idEstablecimiento)") },
                });
            
            Sql("UPDATE [agp].AgrupacionesPrecios SET EstablecimientoID = -1,Precio=0 WHERE EstablecimientoID IS NULL");
        }
        
        public override void Down()
        {
            DropForeignKey("AGP.Precios", "AmbitoID", "AGP.Ambitos");
            DropForeignKey("AGP.AgrupacionesPrecios", new[] { "Establecimiento_idSociedad", "Establecimiento_idEstablecimiento" }, "GRAL.Establecimientos");
            DropForeignKey("AGP.AgrupacionesPrecios", "PrecioID", "AGP.Precios");
            DropForeignKey("AGP.AgrupacionesPrecios", "AgrupacionID", "AGP.Agrupaciones");
            DropForeignKey("AGP.Agrupaciones", "AmbitoID", "AGP.Ambitos");
            DropIndex("GRAL.Establecimientos", "IEstablecimientoCUIT");
            DropIndex("AGP.AgrupacionesPrecios", new[] { "Establecimiento_idSociedad", "Establecimiento_idEstablecimiento" });
            DropIndex("AGP.AgrupacionesPrecios", new[] { "PrecioID" });
            DropIndex("AGP.AgrupacionesPrecios", "IX_AgrupacionPrecioIDEstablecimiento");
            DropIndex("AGP.Precios", "IX_PrecioVigenciaDesde");
            DropIndex("AGP.Agrupaciones", "IX_AmbitoAgrupacion");
            DropIndex("AGP.Ambitos", "IX_AmbitoNombre");
            DropIndex("ZZ.tMPOS", new[] { "MPOS" });
            AlterTableAnnotations(
                "GRAL.Establecimientos",
                c => new
                    {
                        idSociedad = c.Int(nullable: false),
                        idEstablecimiento = c.Int(nullable: false, identity: true),
                        Nombre = c.String(maxLength: 40),
                        Direccion = c.String(maxLength: 70),
                        CUIT = c.String(nullable: false, maxLength: 15),
                        Plan = c.String(maxLength: 10),
                        idProvincia = c.Int(),
                        CantHorario = c.Int(),
                        idTransferencia = c.Int(),
                        idRepresentante = c.Int(),
                        idSectorEstablecimiento = c.Int(),
                        idTipoEstablecimiento = c.Int(),
                        idLocalidad = c.Int(),
                        Activo = c.Boolean(nullable: false),
                        SistemaActivo = c.Boolean(nullable: false),
                        PosFiscal = c.Boolean(nullable: false),
                        PosNoFiscal = c.Boolean(nullable: false),
                        Remoto = c.Int(nullable: false),
                        AmbienteRetail = c.Boolean(nullable: false),
                        TieneBBDD = c.Boolean(nullable: false),
                        AmbientePMS = c.Boolean(nullable: false),
                        Registtra = c.Boolean(nullable: false),
                        Ralrolio = c.String(maxLength: 5),
                        ClienteDesde = c.DateTime(nullable: false),
                        idEstado = c.Int(),
                        idMotivoDescuento = c.Int(),
                        idCategoriaIva = c.Int(),
                        idResponsablevisita = c.Int(),
                        idCodigoMovimiento = c.Int(),
                        PasoARetail = c.Boolean(nullable: false),
                        HabilitaSincro = c.Boolean(nullable: false),
                        idCodigoPostal = c.Int(),
                        POSCANT = c.Int(nullable: false),
                        idSectorResponsable = c.Int(),
                        idCentroCosto = c.Int(),
                        RegimenImpUM = c.Int(),
                        idDefDesc = c.Int(),
                        ApostadorExpress = c.Boolean(nullable: false),
                        EmisorRetail = c.Boolean(nullable: false),
                        MuestraItemConImporte = c.Boolean(nullable: false),
                        PreEvents = c.Boolean(nullable: false),
                        ClienteMobile = c.Boolean(nullable: false),
                        TipoComisionValeRemoto = c.Int(nullable: false),
                        FacturacionElectronica = c.Boolean(nullable: false),
                        HabilitaWalletWeb = c.Boolean(nullable: false),
                        HabilitaPuntoDeVenta = c.Boolean(nullable: false),
                        TienePoliticaFidelidad = c.Boolean(nullable: false),
                        Competencia = c.Boolean(nullable: false),
                        ConsolidaTicketPrevioSegundaVez = c.Boolean(nullable: false),
                    },
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { "DynamicFilter_EstablecimientoFilter_kljhkjhkjhk", null },
                });
            
            AlterTableAnnotations(
                "AGP.AgrupacionesPrecios",
                c => new
                    {
                        AgrupacionPrecioID = c.Guid(nullable: false, identity: true),
                        AgrupacionID = c.Int(nullable: false),
                        Precio = c.Decimal(nullable: false, precision: 18, scale: 2),
                        EstablecimientoID = c.Int(),
                        PrecioID = c.String(maxLength: 25),
                        Establecimiento_idSociedad = c.Int(),
                        Establecimiento_idEstablecimiento = c.Int(),
                    },
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { "DynamicFilter_EstablecimientoFilter_CollectionEstablecimiento", null },
                });
            
            DropTable("GRAL.Establecimientos");
            DropTable("AGP.AgrupacionesPrecios");
            DropTable("ZZ.tMPOS");
            DropTable("AGP.Precios");
            DropTable("AGP.Agrupaciones");
            DropTable("AGP.Ambitos");
        }
    }
}
