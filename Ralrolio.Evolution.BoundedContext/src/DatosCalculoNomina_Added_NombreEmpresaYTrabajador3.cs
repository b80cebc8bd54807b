/*
 * Adds three string columns for the worker, centre and company names to the
 * dbo.DatosCalculoNominas table when the migration is applied, and removes them again when it is
 * rolled back.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DatosCalculoNomina_Added_NombreEmpresaYTrabajador3 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DatosCalculoNominas", "NombreTrabajador", c => c.String());
            AddColumn("dbo.DatosCalculoNominas", "NombreCentro", c => c.String());
            AddColumn("dbo.DatosCalculoNominas", "NombreEmpresa", c => c.String());
        }
        
        /// <summary>
        /// Drops the same three columns that Up adds, in reverse order.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.DatosCalculoNominas", "NombreEmpresa");
            DropColumn("dbo.DatosCalculoNominas", "NombreCentro");
            DropColumn("dbo.DatosCalculoNominas", "NombreTrabajador");
        }
    }
}
