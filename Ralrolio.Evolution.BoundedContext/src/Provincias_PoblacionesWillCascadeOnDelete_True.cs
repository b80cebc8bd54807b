namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Provincias_PoblacionesWillCascadeOnDelete_True : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Provincias_PoblacionesWillCascadeOnDelete_True));
        
        string IMigrationMetadata.Id
        {
            get { return "201602121030525_Provincias_PoblacionesWillCascadeOnDelete_True"; }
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
            DropForeignKey("dbo.Poblacions", "Provincia_Id", "dbo.Provincias");
            AddForeignKey("dbo.Poblacions", "Provincia_Id", "dbo.Provincias", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Poblacions", "Provincia_Id", "dbo.Provincias");
            AddForeignKey("dbo.Poblacions", "Provincia_Id", "dbo.Provincias", "Id");
        }
    }
}
