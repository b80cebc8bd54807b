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
    public sealed class Nominas_Added_BC : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Nominas_Added_BC));
        
        string IMigrationMetadata.Id
        {
            get { return "201607181444167_Nominas_Added_BC"; }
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
            AddColumn("dbo.Sueldoes", "BC", c => c.Decimal(precision: 18, scale: 4));
            Sql("Update [dbo].[Sueldoes] Set BC=0;");
        }
        
        public override void Down()
        {
            DropColumn("dbo.Sueldoes", "BC");
        }
    }
}
