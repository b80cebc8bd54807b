/*
 * Defines one Entity Framework 6 schema migration: Up adds three tables and extends several
 * existing ones with columns, indexes and foreign keys, and Down removes each of them again. The
 * other part of this partial class supplies the migration metadata, including the identifier EF
 * uses to order and record migrations. The order of steps in both directions follows the
 * foreign-key dependencies between the tables.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddFichaProfesionalYFLC : DbMigration
    {
        /// <summary>
        /// Applies the schema change in dependency order: referenced tables first, then the
        /// referencing tables, then the columns on existing tables, then the indexes and keys that
        /// need those columns.
        /// </summary>
        public override void Up()
        {
            // ClavePercepcionIrpf_Id is non-nullable, so every row must point at an existing
            // ClavePercepcionIrpfs row. SubClavePercepcionIrpf_Id is nullable, so that link is
            // optional. Decimal(18, 4) allows 14 digits before the point and 4 after, for example
            // 12345678901234.5678. Each foreign-key column also gets its own index.
            CreateTable(
                "dbo.FichaProfesionals",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        MesAlta = c.Int(nullable: false),
                        AnyoAlta = c.Int(nullable: false),
                        Baja = c.Boolean(nullable: false),
                        ImporteRPPF = c.Decimal(nullable: false, precision: 18, scale: 4),
                        CotizacionFLC = c.Int(nullable: false),
                        ClavePercepcionIrpf_Id = c.Int(nullable: false),
                        SubClavePercepcionIrpf_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ClavePercepcionIrpfs", t => t.ClavePercepcionIrpf_Id)
                .ForeignKey("dbo.SubClavePercepcionIrpfs", t => t.SubClavePercepcionIrpf_Id)
                .Index(t => t.ClavePercepcionIrpf_Id)
                .Index(t => t.SubClavePercepcionIrpf_Id);
            
            // This table is created after FichaProfesionals because its FichaProfesional_Id
            // foreign key needs the target table to exist already.
            CreateTable(
                "dbo.LineaFichaProfesionals",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Orden = c.Int(nullable: false),
                        Descripcion = c.String(),
                        BaseRetencion = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Retenidos = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Ajuste = c.Decimal(nullable: false, precision: 18, scale: 4),
                        FechaBajadaFLC = c.DateTime(nullable: false),
                        FechaBajadaFLC1 = c.DateTime(nullable: false),
                        Reparto = c.Int(nullable: false),
                        Descendiente = c.Decimal(),
                        Descendiente1 = c.Decimal(),
                        AcumuladoIRPF_Id = c.Int(nullable: false),
                        FichaProfesional_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.AcumuladoIRPFs", t => t.AcumuladoIRPF_Id)
                .ForeignKey("dbo.FichaProfesionals", t => t.FichaProfesional_Id)
                .Index(t => t.AcumuladoIRPF_Id)
                .Index(t => t.FichaProfesional_Id);
            
            // FLCCreadoes declares no foreign keys, so its place in the sequence does not depend
            // on the other tables.
            CreateTable(
                "dbo.FLCCreadoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Eliminado = c.Int(nullable: false),
                        Usuario = c.String(),
                        FechaEliminado = c.String(),
                        UserIdEliminado = c.String(),
                        LastUserModificado = c.String(),
                        FechaModificado = c.String(),
                        UserIdModificado = c.String(),
                        Password = c.Int(nullable: false),
                        UserRole = c.String(),
                        Controlador = c.String(),
                        FechaCreado = c.String(),
                        UserIdCreado = c.String(),
                        Mes = c.Int(nullable: false),
                        Anyo = c.Int(nullable: false),
                        Aportacion = c.Decimal(precision: 18, scale: 4),
                        FechaAportacion = c.DateTime(),
                        FechaAportacion1 = c.DateTime(),
                        NumeroTransferencia = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // These non-nullable columns are added to tables that may already hold rows. No
            // explicit default value is given here.
            AddColumn("dbo.Centroes", "IdUserResponsable", c => c.Int(nullable: false));
            AddColumn("dbo.Centroes", "FLCPagoMensual", c => c.Boolean(nullable: false));
            AddColumn("dbo.Centroes", "FLCPagoSemestral", c => c.Boolean(nullable: false));
            AddColumn("dbo.Centroes", "FLCPagoAnual", c => c.Boolean(nullable: false));
            AddColumn("dbo.Centroes", "FLC1FundacionLaboralConstruccionAsturias", c => c.Boolean(nullable: false));
            // Both IRPF key tables get a column with the same name and the same decimal(18, 4)
            // type.
            AddColumn("dbo.ClavePercepcionIrpfs", "PorcentajeReduccion", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.SubClavePercepcionIrpfs", "PorcentajeReduccion", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "CuotaFLC", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DepartamentoAsociadoes", "FechaInicio", c => c.DateTime());
            AddColumn("dbo.DepartamentoAsociadoes", "FechaFin", c => c.DateTime());
            // Both new Profesionals columns are nullable. Existing rows can therefore keep NULL,
            // and the foreign keys added below succeed without first filling these columns.
            AddColumn("dbo.Profesionals", "Centro_Id", c => c.Int());
            AddColumn("dbo.Profesionals", "DomicilioResidente_Id", c => c.Int());
            // The indexes are built before the foreign keys, matching the index-then-key pattern
            // EF uses for the new tables above.
            CreateIndex("dbo.Profesionals", "Centro_Id");
            CreateIndex("dbo.Profesionals", "DomicilioResidente_Id");
            AddForeignKey("dbo.Profesionals", "Centro_Id", "dbo.Centroes", "Id");
            AddForeignKey("dbo.Profesionals", "DomicilioResidente_Id", "dbo.Domicilios", "Id");
        }
        
        /// <summary>
        /// Undoes Up in reverse: foreign keys first, then indexes, then columns, then tables. SQL
        /// Server will not drop an indexed or referenced column, so this order matters.
        /// </summary>
        public override void Down()
        {
            // Rows in LineaFichaProfesionals reference FichaProfesionals while the foreign keys
            // still exist. Deleting the child rows first keeps the second delete from violating
            // that constraint.
            Sql("delete from dbo.LineaFichaProfesionals;");
            Sql("delete from dbo.FichaProfesionals;");
            // Every foreign key touching the new columns and tables is removed before any index or
            // column it relies on.
            DropForeignKey("dbo.FichaProfesionals", "SubClavePercepcionIrpf_Id", "dbo.SubClavePercepcionIrpfs");
            DropForeignKey("dbo.LineaFichaProfesionals", "FichaProfesional_Id", "dbo.FichaProfesionals");
            DropForeignKey("dbo.LineaFichaProfesionals", "AcumuladoIRPF_Id", "dbo.AcumuladoIRPFs");
            DropForeignKey("dbo.FichaProfesionals", "ClavePercepcionIrpf_Id", "dbo.ClavePercepcionIrpfs");
            DropForeignKey("dbo.Profesionals", "DomicilioResidente_Id", "dbo.Domicilios");
            DropForeignKey("dbo.Profesionals", "Centro_Id", "dbo.Centroes");
            // With the foreign keys gone, the indexes on those columns can be dropped. The columns
            // themselves can only be removed after that.
            DropIndex("dbo.LineaFichaProfesionals", new[] { "FichaProfesional_Id" });
            DropIndex("dbo.LineaFichaProfesionals", new[] { "AcumuladoIRPF_Id" });
            DropIndex("dbo.FichaProfesionals", new[] { "SubClavePercepcionIrpf_Id" });
            DropIndex("dbo.FichaProfesionals", new[] { "ClavePercepcionIrpf_Id" });
            DropIndex("dbo.Profesionals", new[] { "DomicilioResidente_Id" });
            DropIndex("dbo.Profesionals", new[] { "Centro_Id" });
            // Columns are dropped in the reverse order from the one in which Up added them.
            DropColumn("dbo.Profesionals", "DomicilioResidente_Id");
            DropColumn("dbo.Profesionals", "Centro_Id");
            DropColumn("dbo.DepartamentoAsociadoes", "FechaFin");
            DropColumn("dbo.DepartamentoAsociadoes", "FechaInicio");
            DropColumn("dbo.DatosCalculoNominas", "CuotaFLC");
            DropColumn("dbo.SubClavePercepcionIrpfs", "PorcentajeReduccion");
            DropColumn("dbo.ClavePercepcionIrpfs", "PorcentajeReduccion");
            DropColumn("dbo.Centroes", "FLC1FundacionLaboralConstruccionAsturias");
            DropColumn("dbo.Centroes", "FLCPagoAnual");
            DropColumn("dbo.Centroes", "FLCPagoSemestral");
            DropColumn("dbo.Centroes", "FLCPagoMensual");
            DropColumn("dbo.Centroes", "IdUserResponsable");
            // LineaFichaProfesionals is dropped before FichaProfesionals, the reverse of the order
            // in which Up created them.
            DropTable("dbo.FLCCreadoes");
            DropTable("dbo.LineaFichaProfesionals");
            DropTable("dbo.FichaProfesionals");
        }
    }
}
