/*
 * An Entity Framework 6 migration that reshapes the IRPF-related tables. Up moves
 * LineaFichaProfesionals off its AcumuladoIRPFs reference onto two perception-key references. It
 * also links AcumuladoIRPFs to Trabajadors and adds EC flag columns to EstadoDeclaracions. Down
 * undoes each step in reverse order.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Version_1_0_18 : DbMigration
    {
        public override void Up()
        {
            // The foreign key and then its index are removed first, because the AcumuladoIRPF_Id
            // column they cover cannot be dropped while they exist; the column itself goes last.
            DropForeignKey("dbo.LineaFichaProfesionals", "AcumuladoIRPF_Id", "dbo.AcumuladoIRPFs");
            DropIndex("dbo.LineaFichaProfesionals", new[] { "AcumuladoIRPF_Id" });
            // Existing rows need a value for this non-nullable column, so the default fills them
            // with false.
            AddColumn("dbo.EstadoDeclaracions", "EC", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.EstadoDeclaracions", "EC_Fecha", c => c.DateTime());
            AddColumn("dbo.AcumuladoIRPFs", "Trabajador_Id", c => c.Int());
            AddColumn("dbo.LineaFichaProfesionals", "Ejercicio", c => c.Int(nullable: false));
            AddColumn("dbo.LineaFichaProfesionals", "NifCif", c => c.String());
            AddColumn("dbo.LineaFichaProfesionals", "ClavePercepcionIrpf_Id", c => c.Int());
            AddColumn("dbo.LineaFichaProfesionals", "SubClavePercepcionIrpf_Id", c => c.Int());
            CreateIndex("dbo.AcumuladoIRPFs", "Trabajador_Id");
            CreateIndex("dbo.LineaFichaProfesionals", "ClavePercepcionIrpf_Id");
            CreateIndex("dbo.LineaFichaProfesionals", "SubClavePercepcionIrpf_Id");
            // Each new nullable reference column gets its index before its foreign key to the
            // target table's Id.
            AddForeignKey("dbo.AcumuladoIRPFs", "Trabajador_Id", "dbo.Trabajadors", "Id");
            AddForeignKey("dbo.LineaFichaProfesionals", "ClavePercepcionIrpf_Id", "dbo.ClavePercepcionIrpfs", "Id");
            AddForeignKey("dbo.LineaFichaProfesionals", "SubClavePercepcionIrpf_Id", "dbo.SubClavePercepcionIrpfs", "Id");
            DropColumn("dbo.ConceptoSalarials", "GastoDeducibleIRPF");
            DropColumn("dbo.LineaFichaProfesionals", "AcumuladoIRPF_Id");
        }
        
        /// <summary>
        /// Columns are re-added first, then foreign keys and indexes are dropped before their
        /// columns. The old index and key are rebuilt last, once AcumuladoIRPF_Id exists again.
        /// </summary>
        public override void Down()
        {
            // The restored column comes back nullable and null on every row, so the rebuilt
            // foreign key points nowhere until it is refilled.
            AddColumn("dbo.LineaFichaProfesionals", "AcumuladoIRPF_Id", c => c.Int());
            AddColumn("dbo.ConceptoSalarials", "GastoDeducibleIRPF", c => c.Boolean(nullable: false, defaultValue: false));
            DropForeignKey("dbo.LineaFichaProfesionals", "SubClavePercepcionIrpf_Id", "dbo.SubClavePercepcionIrpfs");
            DropForeignKey("dbo.LineaFichaProfesionals", "ClavePercepcionIrpf_Id", "dbo.ClavePercepcionIrpfs");
            DropForeignKey("dbo.AcumuladoIRPFs", "Trabajador_Id", "dbo.Trabajadors");
            DropIndex("dbo.LineaFichaProfesionals", new[] { "SubClavePercepcionIrpf_Id" });
            DropIndex("dbo.LineaFichaProfesionals", new[] { "ClavePercepcionIrpf_Id" });
            DropIndex("dbo.AcumuladoIRPFs", new[] { "Trabajador_Id" });
            DropColumn("dbo.LineaFichaProfesionals", "SubClavePercepcionIrpf_Id");
            DropColumn("dbo.LineaFichaProfesionals", "ClavePercepcionIrpf_Id");
            DropColumn("dbo.LineaFichaProfesionals", "NifCif");
            DropColumn("dbo.LineaFichaProfesionals", "Ejercicio");
            DropColumn("dbo.AcumuladoIRPFs", "Trabajador_Id");
            DropColumn("dbo.EstadoDeclaracions", "EC_Fecha");
            DropColumn("dbo.EstadoDeclaracions", "EC");
            CreateIndex("dbo.LineaFichaProfesionals", "AcumuladoIRPF_Id");
            AddForeignKey("dbo.LineaFichaProfesionals", "AcumuladoIRPF_Id", "dbo.AcumuladoIRPFs", "Id");
        }
    }
}
