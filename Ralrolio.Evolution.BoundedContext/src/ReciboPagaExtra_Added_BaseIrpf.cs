using System.CodeDom.Compiler;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class ReciboPagaExtra_Added_BaseIrpf : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ReciboPagaExtra_Added_BaseIrpf));
        
        string IMigrationMetadata.Id
        {
            get { return "201607211517070_ReciboPagaExtra_Added_BaseIrpf"; }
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
            AddColumn("dbo.Sueldoes", "BaseIrpfPaga", c => c.Decimal(precision: 18, scale: 4));
            Sql("Update [dbo].[Sueldoes] Set BaseIrpfPaga=0;");
        }
        
        public override void Down()
        {
            DropColumn("dbo.Sueldoes", "BaseIrpfPaga");
        }
    }
}
