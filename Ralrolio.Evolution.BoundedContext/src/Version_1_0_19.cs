/*
 * An Entity Framework 6 schema migration adds a RegistroModeloes table of record rows, each
 * optionally tied to one Declaracions row through Modelo190_Id. It also adds five nullable columns
 * to Declaracions for a contact person, a replacement flag and a prior receipt. Up builds the
 * table with its primary key, foreign key and index before adding the columns, and Down undoes
 * each step in reverse. EF runs Up when the database moves forward past this migration and Down
 * when it moves back before it, so each method expects the schema the other leaves behind.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Version_1_0_19 : DbMigration
    {
        /// <summary>
        /// Modelo190_Id is nullable, so a record row can exist with no declaration. The foreign key
        /// is created without cascade delete, so SQL Server rejects deleting a declaration while
        /// any record row still points at it; such rows must be removed or unlinked first. Nif,
        /// Clave and the other string columns have no length limit and accept NULL, so the database
        /// enforces none of their formats.
        /// </summary>
        public override void Up()
        {
            // Every numeric, boolean and non-null column here has no default, which works only
            // because the table is new and empty. Inserts must supply each value. The decimals
            // allow 14 integer and 4 fractional digits, so 12345678901234.5678 is the largest
            // value that fits.
            CreateTable(
                "dbo.RegistroModeloes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Nif = c.String(),
                        NifRepresentante = c.String(),
                        ApellidosNombre = c.String(),
                        Clave = c.String(),
                        PercepcionIntegra = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Retenciones = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ValoracionEspecie = c.Decimal(nullable: false, precision: 18, scale: 4),
                        IngresosACuentaEfectuados = c.Decimal(nullable: false, precision: 18, scale: 4),
                        IngresosACuentaRepercutidos = c.Decimal(nullable: false, precision: 18, scale: 4),
                        PercepcionIntegraIncapacidad = c.Decimal(nullable: false, precision: 18, scale: 4),
                        RetencionesIncapacidad = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ValoracionEspecieIncapacidad = c.Decimal(nullable: false, precision: 18, scale: 4),
                        IngresosACuentaEfectuadosIncapacidad = c.Decimal(nullable: false, precision: 18, scale: 4),
                        IngresosACuentaRepercutidosIncapacidad = c.Decimal(nullable: false, precision: 18, scale: 4),
                        EjercicioDevengo = c.Int(nullable: false),
                        GastosDeducibles = c.Decimal(nullable: false, precision: 18, scale: 4),
                        PensionCompensatoria = c.Decimal(nullable: false, precision: 18, scale: 4),
                        AnualidadesAlimentos = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ReduccionesAplicables = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Subclave = c.Int(),
                        AnoNacimiento = c.Int(),
                        SituacionFamiliar = c.Int(nullable: false),
                        NifConyuge = c.String(),
                        Discapacidad = c.Int(nullable: false),
                        CeutaMelilla = c.Boolean(nullable: false),
                        MovilidadGeografica = c.Boolean(nullable: false),
                        PrestamoVivienda = c.Boolean(nullable: false),
                        ContratoRelacion = c.Int(nullable: false),
                        DescendientesMenores3 = c.Int(nullable: false),
                        DescendientesMenores3PorEntero = c.Int(nullable: false),
                        DescendientesResto = c.Int(nullable: false),
                        DescendientesRestoPorEntero = c.Int(nullable: false),
                        DescendientesDiscapacidad33 = c.Int(nullable: false),
                        DescendientesDiscapacidad33PorEntero = c.Int(nullable: false),
                        DescendientesMovilidadReducida = c.Int(nullable: false),
                        DescendientesMovilidadReducidaPorEntero = c.Int(nullable: false),
                        DescendientesDiscapacidad65 = c.Int(nullable: false),
                        DescendientesDiscapacidad65PorEntero = c.Int(nullable: false),
                        AscendientesMenores75 = c.Int(nullable: false),
                        AscendientesMenores75PorEntero = c.Int(nullable: false),
                        AscendientesMayores75 = c.Int(nullable: false),
                        AscendientesMayores75PorEntero = c.Int(nullable: false),
                        AscendientesDiscapacidad33 = c.Int(nullable: false),
                        AscendientesDiscapacidad33PorEntero = c.Int(nullable: false),
                        AscendientesMovilidadReducida = c.Int(nullable: false),
                        AscendientesMovilidadReducidaPorEntero = c.Int(nullable: false),
                        AscendientesDiscapacidad65 = c.Int(nullable: false),
                        AscendientesDiscapacidad65PorEntero = c.Int(nullable: false),
                        ComputoPrimerosHijos1 = c.Int(nullable: false),
                        ComputoPrimerosHijos2 = c.Int(nullable: false),
                        ComputoPrimerosHijos3 = c.Int(nullable: false),
                        ReduccionRendimientos = c.Boolean(nullable: false),
                        TipoRegistro = c.Int(nullable: false),
                        Modelo190_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Declaracions", t => t.Modelo190_Id)
                .Index(t => t.Modelo190_Id);
            
            // Every added column is nullable, so existing declaration rows get NULL and no default
            // is needed.
            AddColumn("dbo.Declaracions", "NombrePersonaContacto", c => c.String());
            // With no maxLength, each of these string columns maps to nvarchar(max) on SQL Server,
            // so phone numbers and email addresses are stored as free text with no format check.
            AddColumn("dbo.Declaracions", "TelefonoPersonaContacto", c => c.String());
            AddColumn("dbo.Declaracions", "EmailPersonaContacto", c => c.String());
            // Because this is a nullable bool, existing declarations read as NULL here, not false.
            AddColumn("dbo.Declaracions", "Sustitutiva", c => c.Boolean());
            // Nothing in the schema links this value to Sustitutiva: a declaration may hold a
            // receipt while Sustitutiva is NULL or false, or the reverse.
            AddColumn("dbo.Declaracions", "JustificanteDeclaracionAnterior", c => c.String());
        }
        
        /// <summary>
        /// Rolling back permanently discards every record row and the contact, replacement and
        /// prior-receipt data stored on declarations.
        /// </summary>
        public override void Down()
        {
            // The foreign key and its index are removed before the table they belong to, which
            // reverses the order Up created them in.
            DropForeignKey("dbo.RegistroModeloes", "Modelo190_Id", "dbo.Declaracions");
            // This index came from the Index call chained onto CreateTable in Up. Dropping it
            // explicitly, after its constraint, mirrors that creation even though DropTable would
            // also remove it.
            DropIndex("dbo.RegistroModeloes", new[] { "Modelo190_Id" });
            // Columns are dropped in the reverse of the order Up added them. None carries a
            // constraint or index, so the order among these five drops does not matter.
            DropColumn("dbo.Declaracions", "JustificanteDeclaracionAnterior");
            DropColumn("dbo.Declaracions", "Sustitutiva");
            DropColumn("dbo.Declaracions", "EmailPersonaContacto");
            DropColumn("dbo.Declaracions", "TelefonoPersonaContacto");
            // NombrePersonaContacto was the first column Up added, so it is the last of the five
            // removed.
            DropColumn("dbo.Declaracions", "NombrePersonaContacto");
            // The table is dropped last, once nothing it defines is still attached.
            DropTable("dbo.RegistroModeloes");
        }
    }
}
