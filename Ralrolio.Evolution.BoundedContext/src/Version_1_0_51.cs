namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Version_1_0_51 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Preferencias", "RutaBaseConf", c => c.String());
            AddColumn("dbo.Tramoes", "Motivo", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tramoes", "Motivo");
            DropColumn("dbo.Preferencias", "RutaBaseConf");
        }
    }
}
