namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class AddNewDataToTramos : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddNewDataToTramos));
        
        string IMigrationMetadata.Id
        {
            get { return "201609191208533_AddNewDataToTramos"; }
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
            AddColumn("dbo.Tramoes", "Contrato", c => c.String());
            AddColumn("dbo.Tramoes", "HorasTiempoParcial", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.Tramoes", "CoeficienteEREParcial", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.Tramoes", "BaseHorasExtra", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.Tramoes", "BaseHorasExtraEstructurales", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.Tramoes", "PrestacionINSSEnfermedad", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.Tramoes", "PrestacionINSSAccidente", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.Tramoes", "HorasComplementarias", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.Tramoes", "BaseHorasComplementarias", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.Tramoes", "ImporteBonificaTutoria", c => c.Decimal(nullable: false, precision: 18, scale: 4));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tramoes", "ImporteBonificaTutoria");
            DropColumn("dbo.Tramoes", "BaseHorasComplementarias");
            DropColumn("dbo.Tramoes", "HorasComplementarias");
            DropColumn("dbo.Tramoes", "PrestacionINSSAccidente");
            DropColumn("dbo.Tramoes", "PrestacionINSSEnfermedad");
            DropColumn("dbo.Tramoes", "BaseHorasExtraEstructurales");
            DropColumn("dbo.Tramoes", "BaseHorasExtra");
            DropColumn("dbo.Tramoes", "CoeficienteEREParcial");
            DropColumn("dbo.Tramoes", "HorasTiempoParcial");
            DropColumn("dbo.Tramoes", "Contrato");
        }
    }
}
