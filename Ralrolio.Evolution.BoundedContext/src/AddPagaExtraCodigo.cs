/*
 * Adds a string Codigo column to dbo.PagaExtras and fills it for two rows matched by Nombre; Down
 * drops the column again.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPagaExtraCodigo : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.PagaExtras", "Codigo", c => c.String());
			
            // These updates must run after AddColumn, which creates Codigo; rows with any other
            // Nombre keep a null Codigo.
            Sql("update dbo.PagaExtras set Codigo='131' where Nombre='Paga de Verano' ");
            Sql("update dbo.PagaExtras set Codigo='132' where Nombre='Paga de Navidad' ");
        }
        
        public override void Down()
        {
            DropColumn("dbo.PagaExtras", "Codigo");
        }
    }
}
