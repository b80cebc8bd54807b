namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class HorasTrabajoFromIntToDouble : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(HorasTrabajoFromIntToDouble));
        
        string IMigrationMetadata.Id
        {
            get { return "201603221003336_HorasTrabajoFromIntToDouble"; }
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
            AlterColumn("dbo.DatosCalendarios", "HorasTrabajo", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.DatosCalendarios", "HorasTrabajo", c => c.Int(nullable: false));
        }
    }
}
