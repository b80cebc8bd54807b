namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class AddTipoAtrasos : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddTipoAtrasos));


        public override void Up()
        {
            CreateTable(
                "dbo.TipoAtrasos",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Usuario_Id = c.Int(nullable: false),
                        Descripcion = c.String(),
                        Codigo = c.String(),
                        Orden = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);

        }
        
        public override void Down()
        {
            DropTable("dbo.TipoAtrasos");
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201602111018447_AddTipoAtrasos"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
