namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using Ralrolio.Evolution.BoundedContext.Utilities;
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Nominas_Added_IndemnizacionMaternidadPaternidad : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Nominas_Added_IndemnizacionMaternidadPaternidad));
        
        string IMigrationMetadata.Id
        {
            get { return "201603221354016_Nominas_Added_IndemnizacionMaternidadPaternidad"; }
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
            AddColumn("dbo.Sueldoes", "IndemnizacionMaternidadPaternidad", c => c.Decimal(precision: 18, scale: 4));
            Sql(SqlUtilities.GetSqlToInitializeAllNumericFieldsInTable("Sueldoes"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Sueldoes", "IndemnizacionMaternidadPaternidad");
        }
    }
}
