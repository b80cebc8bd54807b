namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_1_27 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_1_27));
        
        string IMigrationMetadata.Id
        {
            get { return "202101251225109_Version_1_1_27"; }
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
            AddColumn("dbo.ConceptosSalarialesConvenios", "CodigoWebExterno", c => c.Int());
            AddColumn("dbo.ConveniosMaestro", "CodigoWebExterno", c => c.String());
            Sql("update Cat set Cat.Anyo = Conv.Anyo from Categorias Cat, Convenios Conv where Cat.Convenio_Id = Conv.Id and Cat.Anyo = 0 ");
        }
        
        public override void Down()
        {
            DropColumn("dbo.ConveniosMaestro", "CodigoWebExterno");
            DropColumn("dbo.ConceptosSalarialesConvenios", "CodigoWebExterno");
        }
    }
}
