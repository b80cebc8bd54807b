namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class SaldoEnCuentaContableEmpresa1 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SaldoEnCuentaContableEmpresa1));
        
        public override void Up()
        {
            AddColumn("dbo.CuentaContableEmpresas", "Saldo", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.CuentaContableEmpresas", "Saldo");
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201602111620226_SaldoEnCuentaContableEmpresa1"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
