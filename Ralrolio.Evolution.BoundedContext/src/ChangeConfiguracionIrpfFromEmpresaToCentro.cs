/*
 * Moves the optional link to dbo.ConfiguracionIrpfs from dbo.EmpresaLaborals to dbo.Centroes. Up
 * removes the old foreign key, index and column and builds the same three objects on Centroes, and
 * Down does the reverse.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ChangeConfiguracionIrpfFromEmpresaToCentro : DbMigration
    {
        public override void Up()
        {
            // The key and index must go before the column can be dropped. No values are copied
            // across, so new Centroes rows start NULL and the old EmpresaLaborals values are lost.
            DropForeignKey("dbo.EmpresaLaborals", "ConfiguracionIrpf_Id", "dbo.ConfiguracionIrpfs");
            DropIndex("dbo.EmpresaLaborals", new[] { "ConfiguracionIrpf_Id" });
            AddColumn("dbo.Centroes", "ConfiguracionIrpf_Id", c => c.Int());
            CreateIndex("dbo.Centroes", "ConfiguracionIrpf_Id");
            AddForeignKey("dbo.Centroes", "ConfiguracionIrpf_Id", "dbo.ConfiguracionIrpfs", "Id");
            DropColumn("dbo.EmpresaLaborals", "ConfiguracionIrpf_Id");
        }
        
        public override void Down()
        {
            // The column is re-added first so the later index and key have something to build on;
            // it comes back empty.
            AddColumn("dbo.EmpresaLaborals", "ConfiguracionIrpf_Id", c => c.Int());
            DropForeignKey("dbo.Centroes", "ConfiguracionIrpf_Id", "dbo.ConfiguracionIrpfs");
            DropIndex("dbo.Centroes", new[] { "ConfiguracionIrpf_Id" });
            DropColumn("dbo.Centroes", "ConfiguracionIrpf_Id");
            CreateIndex("dbo.EmpresaLaborals", "ConfiguracionIrpf_Id");
            AddForeignKey("dbo.EmpresaLaborals", "ConfiguracionIrpf_Id", "dbo.ConfiguracionIrpfs", "Id");
        }
    }
}
