/*
 * Moves the schema forward in Up and back in Down. Up replaces the DatosCalculoNomina_Id column on
 * PagaExtras, ConceptoSalarialTrabajadors and VariacionBases with three join tables keyed by a
 * calculation id and an item id. It also makes FichaActiva_Id required and re-creates several
 * foreign keys with cascade delete. Down repeats the steps in mirror order and restores the
 * non-cascading keys and nullable columns. The partial's IMigrationMetadata members supply the
 * migration Id and the stored Target model.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using Ralrolio.Evolution.BoundedContext.Utilities;
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Empresa_Cascade_Delete : DbMigration
    {
        public override void Up()
        {
            // Each foreign key is dropped before its index or column is dropped or altered below.
            // The keys on Trabajadors, Sueldoes, DatosCalculoNominas and Tramoes are dropped only
            // so they can be re-added further down with new delete rules.
            DropForeignKey("dbo.ConceptoSalarialTrabajadors", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.PagaExtras", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.VariacionBases", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.Trabajadors", "EmpresaId", "dbo.EmpresaLaborals");
            DropForeignKey("dbo.Sueldoes", "EmpresaLaboral_Id", "dbo.EmpresaLaborals");
            DropForeignKey("dbo.Sueldoes", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.DatosCalculoNominas", "FichaActiva_Id", "dbo.Fichas");
            DropForeignKey("dbo.Tramoes", "Trabajador_Id", "dbo.Trabajadors");
            DropIndex("dbo.PagaExtras", new[] { "DatosCalculoNomina_Id" });
            DropIndex("dbo.ConceptoSalarialTrabajadors", new[] { "DatosCalculoNomina_Id" });
            DropIndex("dbo.VariacionBases", new[] { "DatosCalculoNomina_Id" });
            DropIndex("dbo.DatosCalculoNominas", new[] { "FichaActiva_Id" });
            // The composite primary key lets each calculation/concept pair appear only once. These
            // foreign keys get no cascadeDelete, so deleting a referenced row fails while pairs
            // still point to it.
            CreateTable(
                "dbo.DatosCalculoNomina_ConceptosSalarialesTrabajador",
                c => new
                    {
                        idcalculo = c.Int(nullable: false),
                        idconcepto = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.idcalculo, t.idconcepto })
                .ForeignKey("dbo.DatosCalculoNominas", t => t.idcalculo)
                .ForeignKey("dbo.ConceptoSalarialTrabajadors", t => t.idconcepto)
                .Index(t => t.idcalculo)
                .Index(t => t.idconcepto);
            
            // Same pattern as the concept join table, pairing calculations with PagaExtras rows.
            CreateTable(
                "dbo.DatosCalculoNomina_PagasExtra",
                c => new
                    {
                        idcalculo = c.Int(nullable: false),
                        idpagaextra = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.idcalculo, t.idpagaextra })
                .ForeignKey("dbo.DatosCalculoNominas", t => t.idcalculo)
                .ForeignKey("dbo.PagaExtras", t => t.idpagaextra)
                .Index(t => t.idcalculo)
                .Index(t => t.idpagaextra);
            
            // Same pattern again, pairing calculations with VariacionBases rows.
            CreateTable(
                "dbo.DatosCalculoNomina_Variaciones",
                c => new
                    {
                        idcalculo = c.Int(nullable: false),
                        idvariacion = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.idcalculo, t.idvariacion })
                .ForeignKey("dbo.DatosCalculoNominas", t => t.idcalculo)
                .ForeignKey("dbo.VariacionBases", t => t.idvariacion)
                .Index(t => t.idcalculo)
                .Index(t => t.idvariacion);
            
            // This ALTER fails if any existing DatosCalculoNominas row still holds NULL in
            // FichaActiva_Id.
            AlterColumn("dbo.DatosCalculoNominas", "FichaActiva_Id", c => c.Int(nullable: false));
            CreateIndex("dbo.DatosCalculoNominas", "FichaActiva_Id");
            AddForeignKey("dbo.Trabajadors", "EmpresaId", "dbo.EmpresaLaborals", "Id", cascadeDelete: true);
            // No cascadeDelete here, so an EmpresaLaborals row cannot be deleted while Sueldoes
            // rows reference it.
            AddForeignKey("dbo.Sueldoes", "EmpresaLaboral_Id", "dbo.EmpresaLaborals", "Id");
            AddForeignKey("dbo.Sueldoes", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas", "Id", cascadeDelete: true);
            AddForeignKey("dbo.DatosCalculoNominas", "FichaActiva_Id", "dbo.Fichas", "Id", cascadeDelete: true);
            AddForeignKey("dbo.Tramoes", "Trabajador_Id", "dbo.Trabajadors", "Id", cascadeDelete: true);
            // The columns can go only now, after their foreign keys and indexes were removed at
            // the start of Up.
            DropColumn("dbo.PagaExtras", "DatosCalculoNomina_Id");
            DropColumn("dbo.ConceptoSalarialTrabajadors", "DatosCalculoNomina_Id");
            DropColumn("dbo.VariacionBases", "DatosCalculoNomina_Id");
            // Runs raw SQL built by SqlUtilities from a bracketed table name and constraint name.
            // It runs last, and Down has no matching step.
            Sql(SqlUtilities.DropForeignKey("[ConceptoSalarials]", "[FK_dbo.ConceptoSalarials_dbo.DatosCalculoNominas_DatosCalculoNomina_Id]"));
        }

        /// <summary>
        /// Down undoes Up in mirror order: columns first, then keys, indexes and tables, then
        /// indexes and keys rebuilt.
        /// </summary>
        public override void Down()
        {
            // The columns come back nullable because existing rows have no value for them.
            AddColumn("dbo.VariacionBases", "DatosCalculoNomina_Id", c => c.Int());
            AddColumn("dbo.ConceptoSalarialTrabajadors", "DatosCalculoNomina_Id", c => c.Int());
            AddColumn("dbo.PagaExtras", "DatosCalculoNomina_Id", c => c.Int());
            // These keys must be gone before the join tables can be dropped and the cascading keys
            // replaced.
            DropForeignKey("dbo.Tramoes", "Trabajador_Id", "dbo.Trabajadors");
            DropForeignKey("dbo.DatosCalculoNominas", "FichaActiva_Id", "dbo.Fichas");
            DropForeignKey("dbo.Sueldoes", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.Sueldoes", "EmpresaLaboral_Id", "dbo.EmpresaLaborals");
            DropForeignKey("dbo.Trabajadors", "EmpresaId", "dbo.EmpresaLaborals");
            DropForeignKey("dbo.DatosCalculoNomina_Variaciones", "idvariacion", "dbo.VariacionBases");
            DropForeignKey("dbo.DatosCalculoNomina_Variaciones", "idcalculo", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.DatosCalculoNomina_PagasExtra", "idpagaextra", "dbo.PagaExtras");
            DropForeignKey("dbo.DatosCalculoNomina_PagasExtra", "idcalculo", "dbo.DatosCalculoNominas");
            DropForeignKey("dbo.DatosCalculoNomina_ConceptosSalarialesTrabajador", "idconcepto", "dbo.ConceptoSalarialTrabajadors");
            DropForeignKey("dbo.DatosCalculoNomina_ConceptosSalarialesTrabajador", "idcalculo", "dbo.DatosCalculoNominas");
            // Each index is dropped before its table is dropped.
            DropIndex("dbo.DatosCalculoNomina_Variaciones", new[] { "idvariacion" });
            DropIndex("dbo.DatosCalculoNomina_Variaciones", new[] { "idcalculo" });
            DropIndex("dbo.DatosCalculoNomina_PagasExtra", new[] { "idpagaextra" });
            DropIndex("dbo.DatosCalculoNomina_PagasExtra", new[] { "idcalculo" });
            DropIndex("dbo.DatosCalculoNomina_ConceptosSalarialesTrabajador", new[] { "idconcepto" });
            DropIndex("dbo.DatosCalculoNomina_ConceptosSalarialesTrabajador", new[] { "idcalculo" });
            DropIndex("dbo.DatosCalculoNominas", new[] { "FichaActiva_Id" });
            AlterColumn("dbo.DatosCalculoNominas", "FichaActiva_Id", c => c.Int());
            DropTable("dbo.DatosCalculoNomina_Variaciones");
            DropTable("dbo.DatosCalculoNomina_PagasExtra");
            DropTable("dbo.DatosCalculoNomina_ConceptosSalarialesTrabajador");
            CreateIndex("dbo.DatosCalculoNominas", "FichaActiva_Id");
            // The indexes are restored before the foreign keys on the same columns are added back.
            CreateIndex("dbo.VariacionBases", "DatosCalculoNomina_Id");
            CreateIndex("dbo.ConceptoSalarialTrabajadors", "DatosCalculoNomina_Id");
            CreateIndex("dbo.PagaExtras", "DatosCalculoNomina_Id");
            // None of these keys passes cascadeDelete, so deletes in Down revert to blocking while
            // references remain.
            AddForeignKey("dbo.Tramoes", "Trabajador_Id", "dbo.Trabajadors", "Id");
            AddForeignKey("dbo.DatosCalculoNominas", "FichaActiva_Id", "dbo.Fichas", "Id");
            AddForeignKey("dbo.Sueldoes", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas", "Id");
            AddForeignKey("dbo.Sueldoes", "EmpresaLaboral_Id", "dbo.EmpresaLaborals", "Id");
            AddForeignKey("dbo.Trabajadors", "EmpresaId", "dbo.EmpresaLaborals", "Id");
            AddForeignKey("dbo.VariacionBases", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas", "Id");
            AddForeignKey("dbo.PagaExtras", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas", "Id");
            AddForeignKey("dbo.ConceptoSalarialTrabajadors", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas", "Id");
        }
    }
}
