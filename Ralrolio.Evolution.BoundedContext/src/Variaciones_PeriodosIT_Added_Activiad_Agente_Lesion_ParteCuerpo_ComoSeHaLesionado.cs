/*
 * An Entity Framework 6 code-first migration that adds six lookup tables and links the
 * DatosParteAccidentes table to them through eight optional foreign-key columns. Up creates the
 * tables first, then adds the columns, indexes and foreign keys, because a constraint can only
 * reference a table and column that already exist. Down undoes the same steps in reverse:
 * constraints, then indexes, then columns, then tables. The partial class is completed by the
 * metadata part, which supplies the migration Id and reads the target model from resources.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Variaciones_PeriodosIT_Added_Activiad_Agente_Lesion_ParteCuerpo_ComoSeHaLesionado : DbMigration
    {
        public override void Up()
        {
            // Each of the six tables has the same shape. Id is an identity primary key, so the
            // database assigns it on insert. NombreEn and NombreEs are nullable strings with no
            // length limit. NombreAy is a required int, so every row must carry a value for it.
            CreateTable(
                "dbo.ActividadFisicas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        NombreEn = c.String(),
                        NombreEs = c.String(),
                        NombreAy = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // AgenteMaterials is the one table that is referenced three times. Three separate
            // columns below point at it.
            CreateTable(
                "dbo.AgenteMaterials",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        NombreEn = c.String(),
                        NombreEs = c.String(),
                        NombreAy = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // The table names here are repeated verbatim by the foreign keys below and by Down.
            // Renaming a table means changing all of those places together.
            CreateTable(
                "dbo.ComoSeHaLesionadoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        NombreEn = c.String(),
                        NombreEs = c.String(),
                        NombreAy = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Desviacions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        NombreEn = c.String(),
                        NombreEs = c.String(),
                        NombreAy = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Lesions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        NombreEn = c.String(),
                        NombreEs = c.String(),
                        NombreAy = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ParteDelCuerpoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        NombreEn = c.String(),
                        NombreEs = c.String(),
                        NombreAy = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // c.Int() with no arguments is nullable. Existing DatosParteAccidentes rows therefore
            // get NULL, and no default value is needed. Each of these relations stays optional.
            AddColumn("dbo.DatosParteAccidentes", "ActividadFisica_Id", c => c.Int());
            // This column, the next one and AgenteMateriaLesion_Id all reference AgenteMaterials.
            // Each one holds its own independent link to a row of that table.
            AddColumn("dbo.DatosParteAccidentes", "AgenteMaterialActividadFisica_Id", c => c.Int());
            AddColumn("dbo.DatosParteAccidentes", "AgenteMaterialDesviacion_Id", c => c.Int());
            AddColumn("dbo.DatosParteAccidentes", "AgenteMateriaLesion_Id", c => c.Int());
            AddColumn("dbo.DatosParteAccidentes", "ComoSeHaLesionado_Id", c => c.Int());
            AddColumn("dbo.DatosParteAccidentes", "Desviacion_Id", c => c.Int());
            AddColumn("dbo.DatosParteAccidentes", "Lesion_Id", c => c.Int());
            AddColumn("dbo.DatosParteAccidentes", "ParteDelCuerpo_Id", c => c.Int());
            // Each foreign-key column gets its own single-column index. The Down method relies on
            // the convention-based names of these indexes to find and drop them.
            CreateIndex("dbo.DatosParteAccidentes", "ActividadFisica_Id");
            CreateIndex("dbo.DatosParteAccidentes", "AgenteMaterialActividadFisica_Id");
            CreateIndex("dbo.DatosParteAccidentes", "AgenteMaterialDesviacion_Id");
            CreateIndex("dbo.DatosParteAccidentes", "AgenteMateriaLesion_Id");
            CreateIndex("dbo.DatosParteAccidentes", "ComoSeHaLesionado_Id");
            CreateIndex("dbo.DatosParteAccidentes", "Desviacion_Id");
            CreateIndex("dbo.DatosParteAccidentes", "Lesion_Id");
            CreateIndex("dbo.DatosParteAccidentes", "ParteDelCuerpo_Id");
            // These constraints are added only after both the referenced table and the referencing
            // column exist. No cascade delete is requested, so deleting a lookup row that an
            // accident row still points to fails.
            AddForeignKey("dbo.DatosParteAccidentes", "ActividadFisica_Id", "dbo.ActividadFisicas", "Id");
            // Three constraints target the same table and column. Their names come from the
            // referencing column, so they do not collide.
            AddForeignKey("dbo.DatosParteAccidentes", "AgenteMaterialActividadFisica_Id", "dbo.AgenteMaterials", "Id");
            AddForeignKey("dbo.DatosParteAccidentes", "AgenteMaterialDesviacion_Id", "dbo.AgenteMaterials", "Id");
            AddForeignKey("dbo.DatosParteAccidentes", "AgenteMateriaLesion_Id", "dbo.AgenteMaterials", "Id");
            AddForeignKey("dbo.DatosParteAccidentes", "ComoSeHaLesionado_Id", "dbo.ComoSeHaLesionadoes", "Id");
            AddForeignKey("dbo.DatosParteAccidentes", "Desviacion_Id", "dbo.Desviacions", "Id");
            AddForeignKey("dbo.DatosParteAccidentes", "Lesion_Id", "dbo.Lesions", "Id");
            AddForeignKey("dbo.DatosParteAccidentes", "ParteDelCuerpo_Id", "dbo.ParteDelCuerpoes", "Id");
        }
        
        /// <summary>
        /// Down reverses Up in the opposite order, so that no step removes something another object
        /// still depends on.
        /// </summary>
        public override void Down()
        {
            // Foreign keys go first. A column cannot be dropped while a constraint uses it, and a
            // table cannot be dropped while it is still referenced.
            DropForeignKey("dbo.DatosParteAccidentes", "ParteDelCuerpo_Id", "dbo.ParteDelCuerpoes");
            DropForeignKey("dbo.DatosParteAccidentes", "Lesion_Id", "dbo.Lesions");
            DropForeignKey("dbo.DatosParteAccidentes", "Desviacion_Id", "dbo.Desviacions");
            DropForeignKey("dbo.DatosParteAccidentes", "ComoSeHaLesionado_Id", "dbo.ComoSeHaLesionadoes");
            DropForeignKey("dbo.DatosParteAccidentes", "AgenteMateriaLesion_Id", "dbo.AgenteMaterials");
            DropForeignKey("dbo.DatosParteAccidentes", "AgenteMaterialDesviacion_Id", "dbo.AgenteMaterials");
            DropForeignKey("dbo.DatosParteAccidentes", "AgenteMaterialActividadFisica_Id", "dbo.AgenteMaterials");
            DropForeignKey("dbo.DatosParteAccidentes", "ActividadFisica_Id", "dbo.ActividadFisicas");
            // DropIndex identifies each index by its column array. That array must match the
            // columns passed to CreateIndex in Up.
            DropIndex("dbo.DatosParteAccidentes", new[] { "ParteDelCuerpo_Id" });
            DropIndex("dbo.DatosParteAccidentes", new[] { "Lesion_Id" });
            DropIndex("dbo.DatosParteAccidentes", new[] { "Desviacion_Id" });
            DropIndex("dbo.DatosParteAccidentes", new[] { "ComoSeHaLesionado_Id" });
            DropIndex("dbo.DatosParteAccidentes", new[] { "AgenteMateriaLesion_Id" });
            DropIndex("dbo.DatosParteAccidentes", new[] { "AgenteMaterialDesviacion_Id" });
            DropIndex("dbo.DatosParteAccidentes", new[] { "AgenteMaterialActividadFisica_Id" });
            DropIndex("dbo.DatosParteAccidentes", new[] { "ActividadFisica_Id" });
            // Dropping these columns discards every link from accident rows to the lookup tables.
            DropColumn("dbo.DatosParteAccidentes", "ParteDelCuerpo_Id");
            DropColumn("dbo.DatosParteAccidentes", "Lesion_Id");
            DropColumn("dbo.DatosParteAccidentes", "Desviacion_Id");
            DropColumn("dbo.DatosParteAccidentes", "ComoSeHaLesionado_Id");
            DropColumn("dbo.DatosParteAccidentes", "AgenteMateriaLesion_Id");
            DropColumn("dbo.DatosParteAccidentes", "AgenteMaterialDesviacion_Id");
            DropColumn("dbo.DatosParteAccidentes", "AgenteMaterialActividadFisica_Id");
            DropColumn("dbo.DatosParteAccidentes", "ActividadFisica_Id");
            // The lookup tables are dropped last, once nothing references them. Their rows are
            // lost.
            DropTable("dbo.ParteDelCuerpoes");
            DropTable("dbo.Lesions");
            DropTable("dbo.Desviacions");
            DropTable("dbo.ComoSeHaLesionadoes");
            DropTable("dbo.AgenteMaterials");
            DropTable("dbo.ActividadFisicas");
        }
    }
}
