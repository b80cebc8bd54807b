namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public partial class Categoria_WillCascadeOnDelete_PagasExtras : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.PagaExtraCategorias", "Categoria_Id", "dbo.Categorias");
            DropIndex("dbo.PagaExtraCategorias", new[] { "Categoria_Id" });
            AlterColumn("dbo.PagaExtraCategorias", "Categoria_Id", c => c.Int(nullable: false));
            CreateIndex("dbo.PagaExtraCategorias", "Categoria_Id");
            AddForeignKey("dbo.PagaExtraCategorias", "Categoria_Id", "dbo.Categorias", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.PagaExtraCategorias", "Categoria_Id", "dbo.Categorias");
            DropIndex("dbo.PagaExtraCategorias", new[] { "Categoria_Id" });
            AlterColumn("dbo.PagaExtraCategorias", "Categoria_Id", c => c.Int());
            CreateIndex("dbo.PagaExtraCategorias", "Categoria_Id");
            AddForeignKey("dbo.PagaExtraCategorias", "Categoria_Id", "dbo.Categorias", "Id");
        }
    }
}
