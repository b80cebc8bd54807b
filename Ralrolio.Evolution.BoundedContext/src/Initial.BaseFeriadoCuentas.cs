namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {

        string IMigrationMetadata.Id
        {
            get { return "202112220142272_Initial"; }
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
            AddColumn("dbo.Base_Feriado", "CuentaMayor", c => c.Double());
            AddColumn("dbo.Base_Feriado", "CuentaResultadoAcumulativa", c => c.Double());
            CreateIndex("dbo.Base_Feriado", "CC_Id");
            AddForeignKey("dbo.Base_Feriado", "CC_Id", "dbo.Base_CentroCosto", "Id");
        }
    }
}
