/*
 * An Entity Framework 6 migration that adds two related tables for storing calculation rows. Up
 * creates DatosCalculoPeriodosITs, which references the existing DatosCalculoNominas table, and
 * then DatosImportePrestacionGarantias, which references the new table, so each referenced table
 * exists before its foreign key is declared. Down undoes this in reverse: foreign keys, then
 * indexes, then tables.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Nominas_Added_DatosCalculoPeriodosIt : DbMigration
    {
        public override void Up()
        {
            // Every row needs a DatosCalculoNominas parent. With cascade delete, deleting a
            // DatosCalculoNominas row also deletes its rows here. The decimals use precision 18
            // and scale 4, so they keep four decimal places.
            CreateTable(
                "dbo.DatosCalculoPeriodosITs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FechaInicio = c.String(),
                        BaseCalculo = c.Decimal(nullable: false, precision: 18, scale: 4),
                        TipoIncapacidad = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Dias = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Importe = c.Decimal(nullable: false, precision: 18, scale: 4),
                        AntiguedadLD = c.Decimal(nullable: false, precision: 18, scale: 4),
                        AntiguedadDSD = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Coeficiente = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Porcentaje = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Total = c.Int(nullable: false),
                        Parte = c.Int(nullable: false),
                        DatosCalculoNomina_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DatosCalculoNominas", t => t.DatosCalculoNomina_Id, cascadeDelete: true)
                .Index(t => t.DatosCalculoNomina_Id);
            
            // The foreign key to DatosCalculoPeriodosITs has no cascade delete. A period row that
            // still has rows here therefore cannot be deleted until these rows are removed.
            CreateTable(
                "dbo.DatosImportePrestacionGarantias",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Dias = c.Int(nullable: false),
                        Importe = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ImporteObligatorio = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ImporteComplementario = c.Decimal(nullable: false, precision: 18, scale: 4),
                        DatosCalculoPeriodosIT_Id = c.Int(nullable: false),
                        Prestacion_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DatosCalculoPeriodosITs", t => t.DatosCalculoPeriodosIT_Id)
                .Index(t => t.DatosCalculoPeriodosIT_Id);
            
        }
        
        public override void Down()
        {
            // The foreign keys are dropped first so that the indexes and tables they depend on can
            // be removed afterwards.
            DropForeignKey("dbo.DatosCalculoPeriodosITs", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.DatosImportePrestacionGarantias", "DatosCalculoPeriodosIT_Id", "dbo.DatosCalculoPeriodosITs");
            DropIndex("dbo.DatosImportePrestacionGarantias", new[] { "DatosCalculoPeriodosIT_Id" });
            DropIndex("dbo.DatosCalculoPeriodosITs", new[] { "DatosCalculoNomina_Id" });
            // The child table is dropped before the DatosCalculoPeriodosITs table it referenced,
            // reversing the order used in Up.
            DropTable("dbo.DatosImportePrestacionGarantias");
            DropTable("dbo.DatosCalculoPeriodosITs");
        }
    }
}
