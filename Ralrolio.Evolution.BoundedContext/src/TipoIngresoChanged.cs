namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class TipoIngresoChanged : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TipoIngresoChanged));
        
        string IMigrationMetadata.Id
        {
            get { return "201607281303285_TipoIngresoChanged"; }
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
            AddColumn("dbo.DatosFormasPagoes", "TipoIngreso", c => c.Int(nullable: false));
            DropColumn("dbo.DatosCCCPagoes", "TipoIngreso");
        }
        
        public override void Down()
        {
            AddColumn("dbo.DatosCCCPagoes", "TipoIngreso", c => c.Int(nullable: false));
            DropColumn("dbo.DatosFormasPagoes", "TipoIngreso");
        }
    }
}
