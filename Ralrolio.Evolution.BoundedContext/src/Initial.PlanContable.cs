namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.PlanContables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        RegistroVersion = c.String(nullable: false),
                        CuentaContablePrefijo = c.String(),
                        Sufijo = c.String(nullable: false),
                        CuentaContable = c.String(nullable: false),
                        IsCuentaMayor = c.Boolean(nullable: false),
                        IsCuentaContableGrupal = c.Boolean(nullable: false),
                        IsCuentaResultado = c.Boolean(nullable: false),
                        IsCuentaResultadoCosto = c.Boolean(nullable: false),
                        IsCuentaBalance = c.Boolean(nullable: false),
                        IsCuentaBalanceActivo = c.Boolean(nullable: false),
                        IsCuentaBalancePasivo = c.Boolean(nullable: false),
                        IsCuentaBalancePatrimonio = c.Boolean(nullable: false),
                        IsCuentaCobrable = c.Boolean(nullable: false),
                        IsCuentaCorriente = c.Boolean(nullable: false),
                        IsCuentaPlan = c.Boolean(nullable: false),
                        IsAjuste = c.Boolean(),
                        IsCuentaControlPatrimonio = c.Boolean(nullable: false),
                        OficinaId = c.Int(nullable: false),
                        UsuarioId = c.Int(nullable: false),
                        LastOperationFecha = c.DateTime(nullable: false),
                        LastOperationHora = c.DateTime(nullable: false),
                        LastOperationLote = c.Int(nullable: false),
                        RegistroOperacionTipo = c.String(maxLength: 128, name: "RegistroOperacionTipo_Id"),
                        IsEliminado = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.PlanContableDets",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        PlanContableMayorId = c.Int(nullable: false),
                        PlanContableMenorId = c.Int(nullable: false),
                        ImportadorId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.PlanContableMayors",
                c => new
                    {
                        PlanContableId = c.Int(nullable: false),
                        PlanContableGrupalId = c.Int(nullable: false),
                        OficinaId = c.Int(nullable: false),
                        UsuarioId = c.Int(nullable: false),
                        LastOperationFecha = c.DateTime(nullable: false),
                        LastOperationHora = c.DateTime(nullable: false),
                        LastOperationLote = c.Int(nullable: false),
                        RegistroOperacionTipo = c.Int(name: "RegistroOperacionTipo_Id"),
                    })
                .PrimaryKey(t => new { t.PlanContableId, t.PlanContableGrupalId });
            
            AddForeignKey("dbo.PlanContables", "RegistroOperacionTipo_Id", "dbo.RegistroOperacionTipos", "Id");
            CreateIndex("dbo.PlanContables", "RegistroOperacionTipo_Id");
            CreateIndex("dbo.PlanContableMayors", "RegistroOperacionTipo_Id");
        }
        
        public override void Down()
        {
            DropIndex("dbo.PlanContableMayors", new[] { "RegistroOperacionTipo_Id" });
            DropIndex("dbo.PlanContables", new[] { "RegistroOperacionTipo_Id" });
            DropForeignKey("dbo.PlanContables", "RegistroOperacionTipo_Id", "dbo.RegistroOperacionTipos");
            DropTable("dbo.PlanContableMayors");
            DropTable("dbo.PlanContableDets");
            DropTable("dbo.PlanContables");
        }
    }
}
