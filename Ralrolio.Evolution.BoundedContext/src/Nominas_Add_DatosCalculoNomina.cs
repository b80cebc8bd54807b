namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Nominas_Add_DatosCalculoNomina : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Nominas_Add_DatosCalculoNomina));
        
        string IMigrationMetadata.Id
        {
            get { return "201602111744281_Nominas_Add_DatosCalculoNomina"; }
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
            CreateTable(
                "dbo.DatosCalculoNominas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FechaInicio = c.DateTime(nullable: false),
                        Extra = c.String(),
                        Dia = c.Int(nullable: false),
                        FichaActiva_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Fichas", t => t.FichaActiva_Id)
                .Index(t => t.FichaActiva_Id);
            
            AddColumn("dbo.ConceptoSalarials", "DatosCalculoNomina_Id", c => c.Int());
            AddColumn("dbo.PagaExtras", "DatosCalculoNomina_Id", c => c.Int());
            AddColumn("dbo.VariacionBases", "DatosCalculoNomina_Id", c => c.Int());
            AddColumn("dbo.Nominas", "DatosCalculoNomina_Id", c => c.Int());
            CreateIndex("dbo.ConceptoSalarials", "DatosCalculoNomina_Id");
            CreateIndex("dbo.PagaExtras", "DatosCalculoNomina_Id");
            CreateIndex("dbo.VariacionBases", "DatosCalculoNomina_Id");
            CreateIndex("dbo.Nominas", "DatosCalculoNomina_Id");
            AddForeignKey("dbo.ConceptoSalarials", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas", "Id");
            AddForeignKey("dbo.PagaExtras", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas", "Id");
            AddForeignKey("dbo.VariacionBases", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas", "Id");
            AddForeignKey("dbo.Nominas", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Nominas", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.VariacionBases", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.PagaExtras", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.DatosCalculoNominas", "FichaActiva_Id", "dbo.Fichas");
            DropForeignKey("dbo.ConceptoSalarials", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropIndex("dbo.DatosCalculoNominas", new[] { "FichaActiva_Id" });
            DropIndex("dbo.Nominas", new[] { "DatosCalculoNomina_Id" });
            DropIndex("dbo.VariacionBases", new[] { "DatosCalculoNomina_Id" });
            DropIndex("dbo.PagaExtras", new[] { "DatosCalculoNomina_Id" });
            DropIndex("dbo.ConceptoSalarials", new[] { "DatosCalculoNomina_Id" });
            DropColumn("dbo.Nominas", "DatosCalculoNomina_Id");
            DropColumn("dbo.VariacionBases", "DatosCalculoNomina_Id");
            DropColumn("dbo.PagaExtras", "DatosCalculoNomina_Id");
            DropColumn("dbo.ConceptoSalarials", "DatosCalculoNomina_Id");
            DropTable("dbo.DatosCalculoNominas");
        }
    }
}
