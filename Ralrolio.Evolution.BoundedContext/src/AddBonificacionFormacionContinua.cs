namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class AddBonificacionFormacionContinua : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddBonificacionFormacionContinua));
        
        string IMigrationMetadata.Id
        {
            get { return "201709111544335_AddBonificacionFormacionContinua"; }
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
                "dbo.TrabajadorBonificacionFormacionContinuas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Importe = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Aplicada = c.Boolean(nullable: false),
                        Trabajador_Id = c.Int(nullable: false),
                        Variacion_Id = c.Int(nullable: false),
                        Empresa_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Trabajadors", t => t.Trabajador_Id, cascadeDelete: false)
                .ForeignKey("dbo.Variacions", t => t.Variacion_Id, cascadeDelete: false)
                .Index(t => t.Trabajador_Id)
                .Index(t => t.Variacion_Id);
            
            AddColumn("dbo.CotizacionFormacions", "CreditoMinimoFormacionContinua", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.CotizacionFormacions", "ImportePorTrabajadorNuevosCentrosFormacionContinua", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.CotizacionFormacions", "PorcentajeAdicionalFormacionIndividual", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.CotizacionFormacions", "PorcentajeCredito1A9Trabajadores", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.CotizacionFormacions", "PorcentajeCredito10A49Trabajadores", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.CotizacionFormacions", "PorcentajeCredito50A249Trabajadores", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.CotizacionFormacions", "PorcentajeCreditoMas250Trabajadores", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnyoMenos1", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnyoMenos2", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnyoMenos3", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.CreditoFormacionContinuas", "AnyadirCreditoAdicional", c => c.Boolean(nullable: false));
            AddColumn("dbo.CreditoFormacionContinuas", "Centro_Id", c => c.Int());
            CreateIndex("dbo.CreditoFormacionContinuas", "Centro_Id");
            AddForeignKey("dbo.CreditoFormacionContinuas", "Centro_Id", "dbo.Centroes", "Id");
            DropColumn("dbo.CreditoFormacionContinuas", "CuentaCotizacion");
            DropColumn("dbo.CreditoFormacionContinuas", "PorcentajeCreditoAdicional");
        }
        
        public override void Down()
        {
            AddColumn("dbo.CreditoFormacionContinuas", "PorcentajeCreditoAdicional", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.CreditoFormacionContinuas", "CuentaCotizacion", c => c.String());
            DropForeignKey("dbo.TrabajadorBonificacionFormacionContinuas", "Variacion_Id", "dbo.Variacions");
            DropForeignKey("dbo.TrabajadorBonificacionFormacionContinuas", "Trabajador_Id", "dbo.Trabajadors");
            DropForeignKey("dbo.CreditoFormacionContinuas", "Centro_Id", "dbo.Centroes");
            DropIndex("dbo.TrabajadorBonificacionFormacionContinuas", new[] { "Variacion_Id" });
            DropIndex("dbo.TrabajadorBonificacionFormacionContinuas", new[] { "Trabajador_Id" });
            DropIndex("dbo.CreditoFormacionContinuas", new[] { "Centro_Id" });
            DropColumn("dbo.CreditoFormacionContinuas", "Centro_Id");
            DropColumn("dbo.CreditoFormacionContinuas", "AnyadirCreditoAdicional");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnyoMenos3");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnyoMenos2");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnyoMenos1");
            DropColumn("dbo.CotizacionFormacions", "PorcentajeCreditoMas250Trabajadores");
            DropColumn("dbo.CotizacionFormacions", "PorcentajeCredito50A249Trabajadores");
            DropColumn("dbo.CotizacionFormacions", "PorcentajeCredito10A49Trabajadores");
            DropColumn("dbo.CotizacionFormacions", "PorcentajeCredito1A9Trabajadores");
            DropColumn("dbo.CotizacionFormacions", "PorcentajeAdicionalFormacionIndividual");
            DropColumn("dbo.CotizacionFormacions", "ImportePorTrabajadorNuevosCentrosFormacionContinua");
            DropColumn("dbo.CotizacionFormacions", "CreditoMinimoFormacionContinua");
            DropTable("dbo.TrabajadorBonificacionFormacionContinuas");
        }
    }
}
