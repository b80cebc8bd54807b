/*
 * Adds to dbo.VariacionesConceptoSalarialTrabajador a nullable Concepto_Id and seven NOT NULL
 * value columns, four decimal(18,4) and three int. Concepto_Id gets an index and a foreign key to
 * the Id column of dbo.ConceptoSalarials. Down removes these in reverse order of creation.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class VariacionesConceptos_Added_Concepto_Clave_Importe_Bruto1 : DbMigration
    {
        public override void Up()
        {
            // Concepto_Id is the only nullable column added here, so a row may have no linked
            // ConceptoSalarials record.
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "Concepto_Id", c => c.Int());
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "ImporteAPagar", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "Unidades", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "ImporteReducido", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "Importe", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "ClaveBruto", c => c.Int(nullable: false));
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "Clave", c => c.Int(nullable: false));
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "Tipo", c => c.Int(nullable: false));
            // The index is built before the foreign key, and both need the Concepto_Id column to
            // exist already.
            CreateIndex("dbo.VariacionesConceptoSalarialTrabajador", "Concepto_Id");
            AddForeignKey("dbo.VariacionesConceptoSalarialTrabajador", "Concepto_Id", "dbo.ConceptoSalarials", "Id");
        }
        
        public override void Down()
        {
            // The foreign key and the index depend on Concepto_Id, so they go first; dropping the
            // column while they remain would fail.
            DropForeignKey("dbo.VariacionesConceptoSalarialTrabajador", "Concepto_Id", "dbo.ConceptoSalarials");
            DropIndex("dbo.VariacionesConceptoSalarialTrabajador", new[] { "Concepto_Id" });
            // Columns are dropped in the exact reverse of the order Up added them.
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "Tipo");
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "Clave");
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "ClaveBruto");
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "Importe");
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "ImporteReducido");
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "Unidades");
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "ImporteAPagar");
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "Concepto_Id");
        }
    }
}
