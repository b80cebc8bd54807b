using System;
using System.Data.Entity.Migrations;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Nominas_Added_DiasVacaciones : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Nominas_Added_DiasVacaciones));
        
        string IMigrationMetadata.Id
        {
            get { return "201607180836488_Nominas_Added_DiasVacaciones"; }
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
            AddColumn("dbo.Sueldoes", "DiasVacaciones", c => c.Decimal(precision: 18, scale: 4));

            Sql("Update [dbo].[Sueldoes] Set DiasVacaciones=0;");

        }
        
        public override void Down()
        {
            DropColumn("dbo.Sueldoes", "DiasVacaciones");
        }
    }
}
