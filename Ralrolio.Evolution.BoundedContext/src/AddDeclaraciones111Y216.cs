/*
 * Entity Framework 6 code-first migration that adds tax-declaration storage to the schema. Up
 * creates the Declaracions and EstadoDeclaracions tables with their keys, indexes and foreign
 * keys, then adds three nullable foreign-key columns to the existing EmpresaLaborals and
 * Conceptoes tables. Down removes the same objects in dependency order: constraints first, then
 * indexes, columns and tables, so each drop no longer has anything depending on it.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDeclaraciones111Y216 : DbMigration
    {
        /// <summary>
        /// The new tables are created first; then the existing tables are altered by adding each
        /// column, then its index, then its foreign key.
        /// </summary>
        public override void Up()
        {
            // The decimal columns have precision 18 and scale 4, which leaves 14 digits before the
            // point: 12345678901234.5678 fits, but a value with 15 integer digits is rejected.
            // Estado_Id and Periodo_Id are non-nullable foreign keys, so every row must reference
            // an existing state and period.
            CreateTable(
                "dbo.Declaracions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        Referencia = c.Int(nullable: false),
                        EnProceso = c.Boolean(nullable: false),
                        PendienteDatosCompensar = c.Boolean(nullable: false),
                        CalculoSolicitado = c.DateTime(),
                        EnPantalla = c.Boolean(nullable: false),
                        CalculoRealizado = c.DateTime(),
                        Modificable = c.Boolean(nullable: false),
                        Presentada = c.DateTime(),
                        Complementaria = c.Boolean(nullable: false),
                        Rectificacion = c.Boolean(nullable: false),
                        RetribucionesDinerarias = c.Decimal(nullable: false, precision: 18, scale: 4),
                        RetribucionesEspecie = c.Decimal(nullable: false, precision: 18, scale: 4),
                        IngresoACuenta = c.Decimal(nullable: false, precision: 18, scale: 4),
                        CuotaMede = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Soporte = c.Boolean(nullable: false),
                        PresentadaEnSoporteExterno = c.Boolean(nullable: false),
                        IngresoEnBc = c.Boolean(nullable: false),
                        CodigoUsuarioIngresoBc = c.String(nullable: false, maxLength: 128),
                        NumeroPeticiones = c.Int(nullable: false),
                        Version = c.Int(),
                        Estado_Id = c.Int(nullable: false),
                        Periodo_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.EstadoDeclaracions", t => t.Estado_Id)
                .ForeignKey("dbo.TipoPeriodoes", t => t.Periodo_Id)
                .Index(t => t.Estado_Id)
                .Index(t => t.Periodo_Id);
            
            // Id has no identity option here, unlike Declaracions, so each insert must supply its
            // own key value.
            CreateTable(
                "dbo.EstadoDeclaracions",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Nombre = c.String(),
                        Version = c.Int(),
                        Periodo_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.TipoPeriodoes", t => t.Periodo_Id)
                .Index(t => t.Periodo_Id);
            
            // Nullable, so rows already in EmpresaLaborals and Conceptoes get NULL, which the
            // foreign keys added below accept without a matching row in the referenced table.
            AddColumn("dbo.EmpresaLaborals", "AgenciaTributariaPresentacionIrpf_Id", c => c.Int());
            AddColumn("dbo.EmpresaLaborals", "PeriodoPresentacionIrpf_Id", c => c.Int());
            AddColumn("dbo.Conceptoes", "OtrasRetribucionesClaveL_Id", c => c.Int());
            // Each new foreign-key column gets its own index, as the two created tables get for
            // their key columns.
            CreateIndex("dbo.EmpresaLaborals", "AgenciaTributariaPresentacionIrpf_Id");
            CreateIndex("dbo.EmpresaLaborals", "PeriodoPresentacionIrpf_Id");
            CreateIndex("dbo.Conceptoes", "OtrasRetribucionesClaveL_Id");
            // The constraints come last, after the columns they use have been added.
            AddForeignKey("dbo.EmpresaLaborals", "AgenciaTributariaPresentacionIrpf_Id", "dbo.AgenciaTributariaPresentacionIrpfs", "Id");
            AddForeignKey("dbo.EmpresaLaborals", "PeriodoPresentacionIrpf_Id", "dbo.PeriodoPresentacionIrpfs", "Id");
            AddForeignKey("dbo.Conceptoes", "OtrasRetribucionesClaveL_Id", "dbo.SubclaveRetencions", "Id");
        }
        
        /// <summary>
        /// Reverses Up in the opposite order, so that nothing still depends on an object when it is
        /// dropped.
        /// </summary>
        public override void Down()
        {
            // Foreign keys are dropped first because SQL Server refuses to drop a table that a
            // constraint references, or a column that a constraint uses.
            DropForeignKey("dbo.Conceptoes", "OtrasRetribucionesClaveL_Id", "dbo.SubclaveRetencions");
            DropForeignKey("dbo.EmpresaLaborals", "PeriodoPresentacionIrpf_Id", "dbo.PeriodoPresentacionIrpfs");
            DropForeignKey("dbo.EmpresaLaborals", "AgenciaTributariaPresentacionIrpf_Id", "dbo.AgenciaTributariaPresentacionIrpfs");
            DropForeignKey("dbo.Declaracions", "Periodo_Id", "dbo.TipoPeriodoes");
            DropForeignKey("dbo.Declaracions", "Estado_Id", "dbo.EstadoDeclaracions");
            DropForeignKey("dbo.EstadoDeclaracions", "Periodo_Id", "dbo.TipoPeriodoes");
            // Indexes are removed before their columns, because SQL Server will not drop a column
            // that an index still covers.
            DropIndex("dbo.Conceptoes", new[] { "OtrasRetribucionesClaveL_Id" });
            DropIndex("dbo.EmpresaLaborals", new[] { "PeriodoPresentacionIrpf_Id" });
            DropIndex("dbo.EmpresaLaborals", new[] { "AgenciaTributariaPresentacionIrpf_Id" });
            DropIndex("dbo.EstadoDeclaracions", new[] { "Periodo_Id" });
            DropIndex("dbo.Declaracions", new[] { "Periodo_Id" });
            DropIndex("dbo.Declaracions", new[] { "Estado_Id" });
            DropColumn("dbo.Conceptoes", "OtrasRetribucionesClaveL_Id");
            DropColumn("dbo.EmpresaLaborals", "PeriodoPresentacionIrpf_Id");
            DropColumn("dbo.EmpresaLaborals", "AgenciaTributariaPresentacionIrpf_Id");
            // EstadoDeclaracions can be dropped ahead of Declaracions because the foreign key from
            // Declaracions to it was removed earlier in this method.
            DropTable("dbo.EstadoDeclaracions");
            DropTable("dbo.Declaracions");
        }
    }
}
