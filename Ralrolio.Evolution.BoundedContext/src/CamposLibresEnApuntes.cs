namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class CamposLibresEnApuntes : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(CamposLibresEnApuntes));

        public CamposLibresEnApuntes()
        {
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201602051339130_CamposLibresEnApuntes"; }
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
            DropForeignKey("dbo.ConceptoApunteContables", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.ApunteContables", "Concepto_Id", "dbo.ConceptoApunteContables");
            DropForeignKey("dbo.ApunteContables", "Contrapartida_Id", "dbo.CuentaContableEmpresas");
            DropForeignKey("dbo.ReferenciaApunteContables", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.ApunteContables", "Referencia_Id", "dbo.ReferenciaApunteContables");
            DropIndex("dbo.ApunteContables", new[] { "Concepto_Id" });
            DropIndex("dbo.ApunteContables", new[] { "Contrapartida_Id" });
            DropIndex("dbo.ApunteContables", new[] { "Referencia_Id" });
            DropIndex("dbo.ConceptoApunteContables", new[] { "Empresa_Id" });
            DropIndex("dbo.ReferenciaApunteContables", new[] { "Empresa_Id" });
            AddColumn("dbo.ApunteContables", "ContrapartidaString", c => c.String());
            AddColumn("dbo.ApunteContables", "Concepto", c => c.String());
            AddColumn("dbo.ApunteContables", "Referencia", c => c.String());
            DropColumn("dbo.ApunteContables", "Concepto_Id");
            DropColumn("dbo.ApunteContables", "Contrapartida_Id");
            DropColumn("dbo.ApunteContables", "Referencia_Id");
            DropTable("dbo.ConceptoApunteContables");
            DropTable("dbo.ReferenciaApunteContables");
        }
        
        public override void Down()
        {
            CreateTable(
                "dbo.ReferenciaApunteContables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Concepto = c.String(),
                        ConceptoContable = c.String(),
                        Codigo = c.Int(nullable: false),
                        Empresa_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ConceptoApunteContables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Concepto = c.String(),
                        ConceptoContable = c.String(),
                        Codigo = c.Int(nullable: false),
                        Empresa_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.ApunteContables", "Referencia_Id", c => c.Int());
            AddColumn("dbo.ApunteContables", "Contrapartida_Id", c => c.Int());
            AddColumn("dbo.ApunteContables", "Concepto_Id", c => c.Int());
            DropColumn("dbo.ApunteContables", "Referencia");
            DropColumn("dbo.ApunteContables", "Concepto");
            DropColumn("dbo.ApunteContables", "ContrapartidaString");
            CreateIndex("dbo.ReferenciaApunteContables", "Empresa_Id");
            CreateIndex("dbo.ConceptoApunteContables", "Empresa_Id");
            CreateIndex("dbo.ApunteContables", "Referencia_Id");
            CreateIndex("dbo.ApunteContables", "Contrapartida_Id");
            CreateIndex("dbo.ApunteContables", "Concepto_Id");
            AddForeignKey("dbo.ApunteContables", "Referencia_Id", "dbo.ReferenciaApunteContables", "Id");
            AddForeignKey("dbo.ReferenciaApunteContables", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.ApunteContables", "Contrapartida_Id", "dbo.CuentaContableEmpresas", "Id");
            AddForeignKey("dbo.ApunteContables", "Concepto_Id", "dbo.ConceptoApunteContables", "Id");
            AddForeignKey("dbo.ConceptoApunteContables", "Empresa_Id", "dbo.Empresas", "Id");
        }
    }
}
