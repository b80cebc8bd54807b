namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class ChangeCalendarioPhilosophy : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ChangeCalendarioPhilosophy));
        
        string IMigrationMetadata.Id
        {
            get { return "201607291051583_ChangeCalendarioPhilosophy"; }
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
            // Nullable, so a calendar that no centre points to, which the update below skips, keeps
            // NULL instead of 0, which the foreign key added below would reject.
            AddColumn("dbo.DatosCalendarios", "Centro_Id", c => c.Int());
            Sql("update d set d.Centro_Id = c.Id from dbo.DatosCalendarios d inner join dbo.Centroes c on c.DatosCalendario_Id = d.Id;");
            Sql("update dbo.Centroes set DatosCalendario_Id = null;");
            DropForeignKey("dbo.Centroes", "DatosCalendario_Id", "dbo.DatosCalendarios");
            DropIndex("dbo.Centroes", new[] { "DatosCalendario_Id" });
            CreateIndex("dbo.DatosCalendarios", "Centro_Id");
            AddForeignKey("dbo.DatosCalendarios", "Centro_Id", "dbo.Centroes", "Id");
            DropColumn("dbo.Centroes", "DatosCalendario_Id");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Centroes", "DatosCalendario_Id", c => c.Int());
            Sql("update c set c.DatosCalendario_Id = d.Id from dbo.Centroes c inner join dbo.DatosCalendarios d on d.Centro_Id = c.Id;");
            DropForeignKey("dbo.DatosCalendarios", "Centro_Id", "dbo.Centroes");
            DropIndex("dbo.DatosCalendarios", new[] { "Centro_Id" });
            DropColumn("dbo.DatosCalendarios", "Centro_Id");
            CreateIndex("dbo.Centroes", "DatosCalendario_Id");
            AddForeignKey("dbo.Centroes", "DatosCalendario_Id", "dbo.DatosCalendarios", "Id");
        }
    }
}
