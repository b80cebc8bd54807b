namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Version_1_0_29 : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing withholding records get NULL, which the foreign key added below
            // accepts without a matching ClaveRetencions row.
            AddColumn("dbo.RegistroRetencions", "ClaveRetencionNoResidente_Id", c => c.Int());
            CreateIndex("dbo.RegistroRetencions", "ClaveRetencionNoResidente_Id");
            AddForeignKey("dbo.RegistroRetencions", "ClaveRetencionNoResidente_Id", "dbo.ClaveRetencions", "Id");
        }
        
        public override void Down()
        {
            // The constraint is dropped before the index and column it depends on.
            DropForeignKey("dbo.RegistroRetencions", "ClaveRetencionNoResidente_Id", "dbo.ClaveRetencions");
            DropIndex("dbo.RegistroRetencions", new[] { "ClaveRetencionNoResidente_Id" });
            DropColumn("dbo.RegistroRetencions", "ClaveRetencionNoResidente_Id");
        }
    }
}
