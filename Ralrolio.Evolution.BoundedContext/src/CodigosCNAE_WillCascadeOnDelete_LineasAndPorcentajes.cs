namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public partial class CodigosCNAE_WillCascadeOnDelete_LineasAndPorcentajes : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.LineaCodigoCNAEs", "CodigoCnae_Id", "dbo.CodigoCNAEs");
            DropForeignKey("dbo.PorcentajeCNAEs", "LineaCodigoCnae_Id", "dbo.LineaCodigoCNAEs");
            DropIndex("dbo.LineaCodigoCNAEs", new[] { "CodigoCnae_Id" });
            AlterColumn("dbo.LineaCodigoCNAEs", "CodigoCnae_Id", c => c.Int());
            CreateIndex("dbo.LineaCodigoCNAEs", "CodigoCnae_Id");
            AddForeignKey("dbo.LineaCodigoCNAEs", "CodigoCnae_Id", "dbo.CodigoCNAEs", "Id", cascadeDelete: true);
            AddForeignKey("dbo.PorcentajeCNAEs", "LineaCodigoCnae_Id", "dbo.LineaCodigoCNAEs", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.PorcentajeCNAEs", "LineaCodigoCnae_Id", "dbo.LineaCodigoCNAEs");
            DropForeignKey("dbo.LineaCodigoCNAEs", "CodigoCnae_Id", "dbo.CodigoCNAEs");
            DropIndex("dbo.LineaCodigoCNAEs", new[] { "CodigoCnae_Id" });
            AlterColumn("dbo.LineaCodigoCNAEs", "CodigoCnae_Id", c => c.Int());
            CreateIndex("dbo.LineaCodigoCNAEs", "CodigoCnae_Id");
            AddForeignKey("dbo.PorcentajeCNAEs", "LineaCodigoCnae_Id", "dbo.LineaCodigoCNAEs", "Id");
            AddForeignKey("dbo.LineaCodigoCNAEs", "CodigoCnae_Id", "dbo.CodigoCNAEs", "Id");
        }
    }
}
