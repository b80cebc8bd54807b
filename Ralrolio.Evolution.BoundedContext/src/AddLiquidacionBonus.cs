/*
 * Moves the Bonus link in the schema: Up replaces the Bonus_Id column on
 * VariacionesConceptoSalarialTrabajador with Bonus_Id on Sueldoes and VariacionAsociada_Id on
 * Bonus, each indexed and foreign-keyed to the referenced Id; Down restores the earlier shape.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddLiquidacionBonus : DbMigration
    {
        public override void Up()
        {
            // The foreign key and index on this column go first, because the column itself is
            // dropped at the end of Up.
            DropForeignKey("dbo.VariacionesConceptoSalarialTrabajador", "Bonus_Id", "dbo.Bonus");
            DropIndex("dbo.VariacionesConceptoSalarialTrabajador", new[] { "Bonus_Id" });
            // Both columns are nullable, so existing rows get NULL, which the foreign keys added
            // below accept without a matching Id.
            AddColumn("dbo.Sueldoes", "Bonus_Id", c => c.Int());
            AddColumn("dbo.Bonus", "VariacionAsociada_Id", c => c.Int());
            CreateIndex("dbo.Sueldoes", "Bonus_Id");
            CreateIndex("dbo.Bonus", "VariacionAsociada_Id");
            AddForeignKey("dbo.Sueldoes", "Bonus_Id", "dbo.Bonus", "Id");
            AddForeignKey("dbo.Bonus", "VariacionAsociada_Id", "dbo.VariacionesConceptoSalarialTrabajador", "Id");
            // Dropping the column discards its values; Up copies none of them into the new
            // columns.
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "Bonus_Id");
        }
        
        public override void Down()
        {
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "Bonus_Id", c => c.Int());
            // Down removes constraints, then indexes, then columns, reversing the order Up built
            // them.
            DropForeignKey("dbo.Bonus", "VariacionAsociada_Id", "dbo.VariacionesConceptoSalarialTrabajador");
            DropForeignKey("dbo.Sueldoes", "Bonus_Id", "dbo.Bonus");
            DropIndex("dbo.Bonus", new[] { "VariacionAsociada_Id" });
            DropIndex("dbo.Sueldoes", new[] { "Bonus_Id" });
            DropColumn("dbo.Bonus", "VariacionAsociada_Id");
            DropColumn("dbo.Sueldoes", "Bonus_Id");
            CreateIndex("dbo.VariacionesConceptoSalarialTrabajador", "Bonus_Id");
            AddForeignKey("dbo.VariacionesConceptoSalarialTrabajador", "Bonus_Id", "dbo.Bonus", "Id");
        }
    }
}
