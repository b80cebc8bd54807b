using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_0_49 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_0_49));
        
        string IMigrationMetadata.Id
        {
            get { return "201808030621022_Version_1_0_49"; }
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
                "dbo.DatosAtrasoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        NDias = c.Int(nullable: false),
                        Cotizados = c.Int(nullable: false),
                        Previsionales = c.Int(nullable: false),
                        FechaDesde = c.DateTime(),
                        FechaHasta = c.DateTime(nullable: false),
                        BrutoCotizableAtraso = c.Int(nullable: false),
                        HorasExtraAtraso = c.Int(nullable: false),
                        BrutoNoCotizableAtraso = c.Int(nullable: false),
                        Centro_Id = c.Int(),
                        Empresa_Id = c.Int(),
                        Ficha_Id = c.Int(),
                        Trabajador_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Centroes", t => t.Centro_Id)
                .ForeignKey("dbo.Empresas", t => t.Empresa_Id)
                .ForeignKey("dbo.Fichas", t => t.Ficha_Id)
                .ForeignKey("dbo.Trabajadors", t => t.Trabajador_Id)
                .Index(t => t.Centro_Id)
                .Index(t => t.Empresa_Id)
                .Index(t => t.Ficha_Id)
                .Index(t => t.Trabajador_Id);
            
            AddColumn("dbo.Centroes", "FPHIB", c => c.Boolean(nullable: false));
            AddColumn("dbo.Sueldoes", "BrutoCotizableAtraso", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.Sueldoes", "HorasExtraAtraso", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.Sueldoes", "HorasExtraEstructuralesAtraso", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.Sueldoes", "RetribucionEspecieAtraso", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.Sueldoes", "BrutoNoCotizableAtraso", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.Sueldoes", "DatosAtraso_Id", c => c.Int());
            AddColumn("dbo.TransferenciaSEPAs", "Atrasos", c => c.Boolean(nullable: false));
            CreateIndex("dbo.Sueldoes", "DatosAtraso_Id");
            AddForeignKey("dbo.Sueldoes", "DatosAtraso_Id", "dbo.DatosAtrasoes", "Id");
            DropColumn("dbo.LineaFichaProfesionals", "MesString");
        }
        
        public override void Down()
        {
            AddColumn("dbo.LineaFichaProfesionals", "MesString", c => c.String());
            DropForeignKey("dbo.DatosAtrasoes", "Trabajador_Id", "dbo.Trabajadors");
            DropForeignKey("dbo.DatosAtrasoes", "Ficha_Id", "dbo.Fichas");
            DropForeignKey("dbo.DatosAtrasoes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.DatosAtrasoes", "Centro_Id", "dbo.Centroes");
            DropForeignKey("dbo.Sueldoes", "DatosAtraso_Id", "dbo.DatosAtrasoes");
            DropIndex("dbo.DatosAtrasoes", new[] { "Trabajador_Id" });
            DropIndex("dbo.DatosAtrasoes", new[] { "Ficha_Id" });
            DropIndex("dbo.DatosAtrasoes", new[] { "Empresa_Id" });
            DropIndex("dbo.DatosAtrasoes", new[] { "Centro_Id" });
            DropIndex("dbo.Sueldoes", new[] { "DatosAtraso_Id" });
            DropColumn("dbo.TransferenciaSEPAs", "Atrasos");
            DropColumn("dbo.Sueldoes", "DatosAtraso_Id");
            DropColumn("dbo.Sueldoes", "BrutoNoCotizableAtraso");
            DropColumn("dbo.Sueldoes", "RetribucionEspecieAtraso");
            DropColumn("dbo.Sueldoes", "HorasExtraEstructuralesAtraso");
            DropColumn("dbo.Sueldoes", "HorasExtraAtraso");
            DropColumn("dbo.Sueldoes", "BrutoCotizableAtraso");
            DropColumn("dbo.Centroes", "FPHIB");
            DropTable("dbo.DatosAtrasoes");
        }
    }
}
