namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class ChangesModel : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ChangesModel));

        public override void Up()
        {
            DropForeignKey("dbo.BonificacionTrabajadors", "DatosContrato_Id", "dbo.DatosContratoes");
            DropIndex("dbo.BonificacionTrabajadors", new[] { "DatosContrato_Id" });
            AddColumn("dbo.Empresas", "NivelCuentasHasta", c => c.Int(nullable: false));
            AddColumn("dbo.Empresas", "NivelSubcuentasDesde", c => c.Int(nullable: false));
            AddColumn("dbo.Empresas", "NivelSubcuentasHasta", c => c.Int(nullable: false));
            AddColumn("dbo.AsientoContables", "NumeroAsiento", c => c.Int(nullable: false));
            AlterColumn("dbo.Domicilios", "Piso", c => c.Int());
            AlterColumn("dbo.BonificacionTrabajadors", "DatosContrato_Id", c => c.Int(nullable: false));
            CreateIndex("dbo.BonificacionTrabajadors", "DatosContrato_Id");
            AddForeignKey("dbo.BonificacionTrabajadors", "DatosContrato_Id", "dbo.DatosContratoes", "Id", cascadeDelete: true);
            DropColumn("dbo.EmpresaContabilidads", "NivelCuentasHasta");
            DropColumn("dbo.EmpresaContabilidads", "NivelSubcuentasDesde");
            DropColumn("dbo.EmpresaContabilidads", "NivelSubcuentasHasta");
        }
        
        public override void Down()
        {
            AddColumn("dbo.EmpresaContabilidads", "NivelSubcuentasHasta", c => c.Int(nullable: false));
            AddColumn("dbo.EmpresaContabilidads", "NivelSubcuentasDesde", c => c.Int(nullable: false));
            AddColumn("dbo.EmpresaContabilidads", "NivelCuentasHasta", c => c.Int(nullable: false));
            DropForeignKey("dbo.BonificacionTrabajadors", "DatosContrato_Id", "dbo.DatosContratoes");
            DropIndex("dbo.BonificacionTrabajadors", new[] { "DatosContrato_Id" });
            AlterColumn("dbo.BonificacionTrabajadors", "DatosContrato_Id", c => c.Int());
            AlterColumn("dbo.Domicilios", "Piso", c => c.Int(nullable: false));
            DropColumn("dbo.AsientoContables", "NumeroAsiento");
            DropColumn("dbo.Empresas", "NivelSubcuentasHasta");
            DropColumn("dbo.Empresas", "NivelSubcuentasDesde");
            DropColumn("dbo.Empresas", "NivelCuentasHasta");
            CreateIndex("dbo.BonificacionTrabajadors", "DatosContrato_Id");
            AddForeignKey("dbo.BonificacionTrabajadors", "DatosContrato_Id", "dbo.DatosContratoes", "Id");
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201602091616097_ChangesModel"; }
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
