/*
 * Entity Framework migration that links Categorias rows, optionally, to ConveniosEmpresa. Up adds
 * a nullable int column, indexes it and adds the foreign key. Down removes these in reverse order.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddCategoriasAConvenioEmpresa : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Categorias", "ConvenioEmpresa_Id", c => c.Int());
            CreateIndex("dbo.Categorias", "ConvenioEmpresa_Id");
            AddForeignKey("dbo.Categorias", "ConvenioEmpresa_Id", "dbo.ConveniosEmpresa", "Id");
        }
        
        public override void Down()
        {
            // The constraint is dropped before the column it uses, because SQL Server refuses to
            // drop a column that a foreign key still references.
            DropForeignKey("dbo.Categorias", "ConvenioEmpresa_Id", "dbo.ConveniosEmpresa");
            DropIndex("dbo.Categorias", new[] { "ConvenioEmpresa_Id" });
            DropColumn("dbo.Categorias", "ConvenioEmpresa_Id");
        }
    }
}
