namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_0_21 : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "201801291507223_Version_1_0_21"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(Version_1_0_21));
        
        public override void Up()
        {
            Sql(@"ALTER TABLE [dbo].[ConceptoSalarialCuentaContables] DROP CONSTRAINT [FK_dbo.ConfiguracionConceptoSalarialCuentaContables_dbo.PlantillaEnlaceContables_PlantillaEnlaceContable_Id]");
            DropForeignKey("dbo.ConceptoSalarialCuentaContables", "PlantillaEnlaceContable_Id", "dbo.PlantillaEnlaceContables");
            DropForeignKey("dbo.CuentaContableLaborals", "PlantillaEnlaceContable_Id", "dbo.PlantillaEnlaceContables");
            DropForeignKey("dbo.EmpresaEnlaceContables", "PlantillaElegida_Id", "dbo.PlantillaEnlaceContables");
            DropIndex("dbo.ConceptoSalarialCuentaContables", new[] { "PlantillaEnlaceContable_Id" });
            DropIndex("dbo.CuentaContableLaborals", new[] { "PlantillaEnlaceContable_Id" });
            DropIndex("dbo.EmpresaEnlaceContables", new[] { "PlantillaElegida_Id" });
            DropTable("dbo.PlantillaEnlaceContables");
            DropTable("dbo.ConceptoSalarialCuentaContables");
            DropTable("dbo.CuentaContableLaborals");
            DropTable("dbo.EmpresaEnlaceContables");
        }
        
        public override void Down()
        {
            CreateTable(
                "dbo.EmpresaEnlaceContables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        EmpresasId = c.Int(nullable: false),
                        CentrosDeCostoId = c.Int(nullable: false),
                        ConceptosSalariales_Id = c.Boolean(nullable: false),
                        ConceptoSalarialDeterminante = c.Boolean(nullable: false),
                        FacturacionLaboral = c.Boolean(nullable: false),
                        Elegido = c.Boolean(nullable: false),
                        TerceroId = c.Boolean(nullable: false),
                        TipoDeCuentaId = c.Int(nullable: false),
                        PlantillaElegida_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.CuentaContableLaborals",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Numero = c.String(),
                        Detalle = c.String(),
                        Agrupador = c.Boolean(nullable: false),
                        ConceptoSalarialId = c.Int(nullable: false),
                        ModuleCode = c.String(),
                        TipoEnlaceContableId = c.Int(nullable: false),
                        PlantillaEnlaceContable_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ConceptoSalarialCuentaContables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CuentaId = c.Int(nullable: false),
                        ModuleCode = c.String(),
                        ConceptoCode = c.String(),
                        TipoEnlaceContableId = c.Int(nullable: false),
                        PlantillaEnlaceContable_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.PlantillaEnlaceContables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Nombre = c.String(),
                        Descripcion = c.Boolean(nullable: false),
                        EsPlantilla = c.Boolean(nullable: false),
                        PlantillaBase_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateIndex("dbo.EmpresaEnlaceContables", "PlantillaElegida_Id");
            CreateIndex("dbo.CuentaContableLaborals", "PlantillaEnlaceContable_Id");
            CreateIndex("dbo.ConceptoSalarialCuentaContables", "PlantillaEnlaceContable_Id");
            AddForeignKey("dbo.EmpresaEnlaceContables", "PlantillaElegida_Id", "dbo.PlantillaEnlaceContables", "Id");
            AddForeignKey("dbo.CuentaContableLaborals", "PlantillaEnlaceContable_Id", "dbo.PlantillaEnlaceContables", "Id");
            AddForeignKey("dbo.ConceptoSalarialCuentaContables", "PlantillaEnlaceContable_Id", "dbo.PlantillaEnlaceContables", "Id");
        }
    }
}
