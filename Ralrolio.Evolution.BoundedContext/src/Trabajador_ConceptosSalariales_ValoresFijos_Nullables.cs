using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Trabajador_ConceptosSalariales_ValoresFijos_Nullables : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Trabajador_ConceptosSalariales_ValoresFijos_Nullables));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201603301119227_Trabajador_ConceptosSalariales_ValoresFijos_Nullables"; }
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
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "HoraExtraNormalTipo1", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "HoraExtraNormalTipo2", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "HoraExtraEstructuralTipo1", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "HoraExtraEstructuralTipo2", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "ValorHoraNocturna", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "ValorDiaSancion", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "ValorDiaAbsentismo", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "ValorDiaHuelga", c => c.Decimal(precision: 18, scale: 4));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "ValorDiaHuelga", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "ValorDiaAbsentismo", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "ValorDiaSancion", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "ValorHoraNocturna", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "HoraExtraEstructuralTipo2", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "HoraExtraEstructuralTipo1", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "HoraExtraNormalTipo2", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.DatosConceptosSalarialesTrabajadors", "HoraExtraNormalTipo1", c => c.Decimal(nullable: false, precision: 18, scale: 4));
        }
    }
}
