/*
 * Schema migration that adds debt tracking. Up first renames the existing Nomina_Id column and
 * index on Sueldoes. It then creates DeudaBases, whose rows point to a worker and up to three
 * salary concepts, and DescuentoDeudas, whose rows record one deduction against one debt within
 * one Sueldoes row. Down undoes these steps in reverse order.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Laboral_Added_Prestamos_Embargos : DbMigration
    {
        public override void Up()
        {
            // The column and its index are renamed as a pair. This keeps the IX_ name matching its
            // column, which is the name Down relies on to rename them back.
            RenameColumn("dbo.Sueldoes", "Nomina_Id", "Nomina_Id1");
            RenameIndex("dbo.Sueldoes", "IX_Nomina_Id", "IX_Nomina_Id1");
            // Money columns use precision 18 and scale 4, so they hold up to 14 integer digits and
            // 4 decimals, for example 12345.6789. The DateTime columns use precision 0, so no
            // fractional seconds are stored. Columns such as PorcentajeEmbargo and the LimiteI to
            // LimiteIII values are non-nullable, so every row must supply them. The four link
            // columns are nullable.
            CreateTable(
                "dbo.DeudaBases",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FechaCreacion = c.DateTime(nullable: false, precision: 0),
                        FechaInicioDeduccion = c.DateTime(precision: 0),
                        Monto = c.Decimal(nullable: false, precision: 18, scale: 4),
                        SaldoPendiente = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Descripcion = c.String(maxLength: 128, storeType: "nvarchar"),
                        EstatusDeuda = c.Int(nullable: false),
                        Trabajador_Id = c.Int(),
                        ConceptoNomina_Id = c.Int(),
                        ConceptoPagaExtra_Id = c.Int(),
                        Concepto_Id = c.Int(),
                        NumeroInstrumentoLegal = c.String(maxLength: 128, storeType: "nvarchar"),
                        TipoPrestacion = c.Int(nullable: false),
                        PorcentajeEmbargo = c.Decimal(nullable: false, precision: 18, scale: 4),
                        MontoEmbargo = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LimiteI = c.Int(nullable: false),
                        LimiteII = c.Int(nullable: false),
                        LimiteIII = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ConceptoSalarials", t => t.ConceptoNomina_Id)
                .ForeignKey("dbo.ConceptoSalarials", t => t.ConceptoPagaExtra_Id)
                .ForeignKey("dbo.ConceptoSalarials", t => t.Concepto_Id)
                .ForeignKey("dbo.Trabajadors", t => t.Trabajador_Id)
                .Index(t => t.ConceptoNomina_Id)
                .Index(t => t.ConceptoPagaExtra_Id)
                .Index(t => t.Concepto_Id)
                .Index(t => t.Trabajador_Id);
            
            // Deuda_Id and Sueldo_Id are both required, so a deduction row cannot exist without
            // its debt and its Sueldoes row. This table is created after DeudaBases because it
            // references that table.
            CreateTable(
                "dbo.DescuentoDeudas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FechaDescuento = c.DateTime(nullable: false, precision: 0),
                        MontoDescuento = c.Decimal(nullable: false, precision: 18, scale: 4),
                        SaldoRestante = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Deuda_Id = c.Int(nullable: false),
                        Sueldo_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DeudaBases", t => t.Deuda_Id)
                .ForeignKey("dbo.Sueldoes", t => t.Sueldo_Id)
                .Index(t => t.Deuda_Id)
                .Index(t => t.Sueldo_Id);
            
        }
        
        public override void Down()
        {
            // Foreign keys are dropped before the indexes and tables they depend on. DeudaBases
            // cannot be removed while DescuentoDeudas still references it.
            DropForeignKey("dbo.DeudaBases", "Trabajador_Id", "dbo.Trabajadors");
            DropForeignKey("dbo.DeudaBases", "Concepto_Id", "dbo.ConceptoSalarials");
            DropForeignKey("dbo.DeudaBases", "ConceptoPagaExtra_Id", "dbo.ConceptoSalarials");
            DropForeignKey("dbo.DeudaBases", "ConceptoNomina_Id", "dbo.ConceptoSalarials");
            DropForeignKey("dbo.DescuentoDeudas", "Sueldo_Id", "dbo.Sueldoes");
            DropForeignKey("dbo.DescuentoDeudas", "Deuda_Id", "dbo.DeudaBases");
            DropIndex("dbo.DescuentoDeudas", new[] { "Sueldo_Id" });
            DropIndex("dbo.DescuentoDeudas", new[] { "Deuda_Id" });
            DropIndex("dbo.DeudaBases", new[] { "Trabajador_Id" });
            DropIndex("dbo.DeudaBases", new[] { "Concepto_Id" });
            DropIndex("dbo.DeudaBases", new[] { "ConceptoPagaExtra_Id" });
            DropIndex("dbo.DeudaBases", new[] { "ConceptoNomina_Id" });
            // DescuentoDeudas is dropped first because its rows reference DeudaBases.
            DropTable("dbo.DescuentoDeudas");
            DropTable("dbo.DeudaBases");
            // The index is renamed before the column, the reverse of the order in Up. This returns
            // Sueldoes to its names from before the migration.
            RenameIndex("dbo.Sueldoes", "IX_Nomina_Id1", "IX_Nomina_Id");
            RenameColumn("dbo.Sueldoes", "Nomina_Id1", "Nomina_Id");
        }
    }
}
