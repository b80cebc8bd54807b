namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class ChangeLineaEnFacturaGasto : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ChangeLineaEnFacturaGasto));
        
        string IMigrationMetadata.Id
        {
            get { return "201603171304208_ChangeLineaEnFacturaGasto"; }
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
            AddColumn("dbo.LineaFacturaGastoes", "RecargoEquivalencia_Id", c => c.Int());
            CreateIndex("dbo.LineaFacturaGastoes", "RecargoEquivalencia_Id");
            AddForeignKey("dbo.LineaFacturaGastoes", "RecargoEquivalencia_Id", "dbo.RecargoIVAs", "Id");
            DropColumn("dbo.LineaFacturaGastoes", "RecargoEquivalencia");
        }
        
        public override void Down()
        {
            AddColumn("dbo.LineaFacturaGastoes", "RecargoEquivalencia", c => c.Double());
            DropForeignKey("dbo.LineaFacturaGastoes", "RecargoEquivalencia_Id", "dbo.RecargoIVAs");
            DropIndex("dbo.LineaFacturaGastoes", new[] { "RecargoEquivalencia_Id" });
            DropColumn("dbo.LineaFacturaGastoes", "RecargoEquivalencia_Id");
        }
    }
}
