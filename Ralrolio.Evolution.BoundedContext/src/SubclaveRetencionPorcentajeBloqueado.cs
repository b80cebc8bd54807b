using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class SubclaveRetencionPorcentajeBloqueado : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SubclaveRetencionPorcentajeBloqueado));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201603301420209_SubclaveRetencionPorcentajeBloqueado"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AlterColumn("dbo.SubclaveRetencions", "PorcentajeBloqueado", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.SubclaveRetencions", "PorcentajeBloqueado", c => c.Decimal(nullable: false, precision: 18, scale: 4));
        }
    }
}
