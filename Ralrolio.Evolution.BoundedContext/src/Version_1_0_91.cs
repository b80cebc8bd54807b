namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_0_91 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_0_91));

        public override void Up()
        {
            DropForeignKey("dbo.Sueldoes", "AcumuladoIRPF_Id", "dbo.AcumuladoIRPFs");
            DropIndex("dbo.Sueldoes", new[] { "AcumuladoIRPF_Id" });
            AddColumn("dbo.TransferenciaSEPAs", "Bonus", c => c.Boolean(nullable: false));
            AddColumn("dbo.TransferenciaSEPAs", "Anticipos", c => c.Boolean(nullable: false));
            DropColumn("dbo.Sueldoes", "AcumuladoIRPF_Id");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Sueldoes", "AcumuladoIRPF_Id", c => c.Int());
            DropColumn("dbo.TransferenciaSEPAs", "Anticipos");
            DropColumn("dbo.TransferenciaSEPAs", "Bonus");
            CreateIndex("dbo.Sueldoes", "AcumuladoIRPF_Id");
            AddForeignKey("dbo.Sueldoes", "AcumuladoIRPF_Id", "dbo.AcumuladoIRPFs", "Id");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202002051143370_Version_1_0_91"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
