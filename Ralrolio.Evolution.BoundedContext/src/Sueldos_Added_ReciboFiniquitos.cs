using System;
using System.Data.Entity.Migrations;
using Ralrolio.Evolution.BoundedContext.Utilities;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Sueldos_Added_ReciboFiniquitos : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Sueldos_Added_ReciboFiniquitos));
        
        string IMigrationMetadata.Id
        {
            get { return "201607131503086_Sueldos_Added_ReciboFiniquitos"; }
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
            AddColumn("dbo.Sueldoes", "HasFiniquito", c => c.Boolean());
            AddColumn("dbo.Sueldoes", "ImporteFiniquito", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.Sueldoes", "Indeminizacion", c => c.Decimal(precision: 18, scale: 4));

            Sql(SqlUtilities.GetSqlToInitializeAllNumericFieldsInTable("Sueldoes"));

            AddColumn("dbo.Sueldoes", "FechaAlta", c => c.DateTime());
            AddColumn("dbo.Sueldoes", "FechaBaja", c => c.DateTime());
            AddColumn("dbo.Sueldoes", "Motivo", c => c.String());
            AddColumn("dbo.Sueldoes", "Nomina_Id2", c => c.Int(nullable: true));

            AddColumn("dbo.Conceptoes", "ReciboFiniquito_Id", c => c.Int());
            AddColumn("dbo.Conceptoes", "ReciboFiniquito_Id1", c => c.Int());
            CreateIndex("dbo.Sueldoes", "Nomina_Id2");
            CreateIndex("dbo.Conceptoes", "ReciboFiniquito_Id");
            CreateIndex("dbo.Conceptoes", "ReciboFiniquito_Id1");
            AddForeignKey("dbo.Conceptoes", "ReciboFiniquito_Id", "dbo.Sueldoes", "Id");
            AddForeignKey("dbo.Conceptoes", "ReciboFiniquito_Id1", "dbo.Sueldoes", "Id");
            AddForeignKey("dbo.Sueldoes", "Nomina_Id2", "dbo.Sueldoes", "Id");

            Sql("Update [dbo].[Sueldoes] Set HasFiniquito=0;");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Sueldoes", "Nomina_Id2", "dbo.Sueldoes");
            DropForeignKey("dbo.Conceptoes", "ReciboFiniquito_Id1", "dbo.Sueldoes");
            DropForeignKey("dbo.Conceptoes", "ReciboFiniquito_Id", "dbo.Sueldoes");
            DropIndex("dbo.Conceptoes", new[] { "ReciboFiniquito_Id1" });
            DropIndex("dbo.Conceptoes", new[] { "ReciboFiniquito_Id" });
            DropIndex("dbo.Sueldoes", new[] { "Nomina_Id2" });
            DropColumn("dbo.Conceptoes", "ReciboFiniquito_Id1");
            DropColumn("dbo.Conceptoes", "ReciboFiniquito_Id");
            DropColumn("dbo.Sueldoes", "Nomina_Id2");
            DropColumn("dbo.Sueldoes", "Motivo");
            DropColumn("dbo.Sueldoes", "FechaBaja");
            DropColumn("dbo.Sueldoes", "FechaAlta");
            DropColumn("dbo.Sueldoes", "Indeminizacion");
            DropColumn("dbo.Sueldoes", "ImporteFiniquito");
            DropColumn("dbo.Sueldoes", "HasFiniquito");
        }
    }
}
