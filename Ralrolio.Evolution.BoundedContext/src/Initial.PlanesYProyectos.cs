/*
 * Defines an Entity Framework code-based migration that creates seven tables and can remove them
 * again. Up creates each table with an int identity primary key and declares no foreign keys or
 * indexes. Down drops the same seven tables in the reverse of the order Up creates them. The class
 * is partial and declares IMigrationMetadata alongside DbMigration.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Columns that hold another table's key (PlanEstudioId, ProfesionId, PlanId) are plain
        /// ints with no constraint here, so the database does not check that the referenced row
        /// exists.
        /// </summary>
        public override void Up()
        {
            // Every amount column is decimal(18,4): 14 digits before the point and 4 after, so
            // 12345678901234.5678 fits and a fifth decimal place is rounded or rejected.
            // CiclicidadId is also decimal, unlike the int Id columns elsewhere.
            CreateTable(
                "dbo.TConjunto",
                c => new
                    {
                        ConjuntoId = c.Int(nullable: false, identity: true),
                        CiclicidadId = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Lectivo = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LectivoBonificacion = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NoLectivo = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NoLectivoBonificacion = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LectivoIcera = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LectivoBonificacionIcera = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NoLectivoIcera = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NoLectivoBonificacionIcera = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LectivoIai = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LectivoBonificacionIai = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NoLectivoIai = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NoLectivoBonificacionIai = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LectivoAjustePrecio = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LectivoBonificacionAjustePrecio = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NoLectivoAjustePrecio = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NoLectivoBonificacionAjustePrecio = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LectivoBase = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LectivoBonificacionBase = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NoLectivoBase = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NoLectivoBonificacionBase = c.Decimal(nullable: false, precision: 18, scale: 4),
                        PlanEstudioId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ConjuntoId);
            
            // c.String() with no maxLength maps to a nullable nvarchar(max) on SQL Server.
            // CodigoInterno is an int here but a string in TProyecto.
            CreateTable(
                "dbo.TProfesion",
                c => new
                    {
                        ProfesionId = c.Int(nullable: false, identity: true),
                        CodigoInterno = c.Int(nullable: false),
                        Nombre = c.String(),
                        Descripcion = c.String(),
                        NombreProfesional = c.String(),
                        PlanEstudioId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ProfesionId);
            
            // The key is named ConjuntoId and has its own identity seed, so its values are
            // unrelated to TConjunto.ConjuntoId. c.Int() without a nullable argument makes a
            // nullable column, and several flag-like columns are stored as strings.
            CreateTable(
                "dbo.TProyecto",
                c => new
                    {
                        ConjuntoId = c.Int(nullable: false, identity: true),
                        CodigoInterno = c.String(),
                        CorreoElectronico = c.String(),
                        OrdenCorreo = c.String(),
                        ControlDisponibilidad = c.Int(),
                        RequiereServicioComplementario = c.String(),
                        EsFormacionComplementaria = c.String(),
                        UsarCorreoPropio = c.Int(),
                        AreaVinculanteId = c.Int(),
                        RamaProfesionalId = c.String(),
                        Observaciones = c.String(),
                        ProfesionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ConjuntoId);
            
            // TPlan and TPlanCarrera have identical column layouts and differ only in table and
            // key name, so a change to one layout should be checked against the other. The
            // FechaDisponibilidad columns are ints, not dates.
            CreateTable(
                "dbo.TPlan",
                c => new
                    {
                        PlanId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Nombre = c.String(),
                        Descripcion = c.String(),
                        Inciso = c.String(),
                        PeriodoAcademico = c.String(),
                        CodigoExterno = c.String(),
                        MostrarEnDeclaracionesOficiales = c.Int(nullable: false),
                        FechaDisponibilidad = c.Int(),
                        FechaDisponibilidadFin = c.Int(),
                        UltimoPeridoId = c.Int(),
                    })
                .PrimaryKey(t => t.PlanId);
            
            // Only the key name PlanCarreraId separates this layout from TPlan.
            CreateTable(
                "dbo.TPlanCarrera",
                c => new
                    {
                        PlanCarreraId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Nombre = c.String(),
                        Descripcion = c.String(),
                        Inciso = c.String(),
                        PeriodoAcademico = c.String(),
                        CodigoExterno = c.String(),
                        MostrarEnDeclaracionesOficiales = c.Int(nullable: false),
                        FechaDisponibilidad = c.Int(),
                        FechaDisponibilidadFin = c.Int(),
                        UltimoPeridoId = c.Int(),
                    })
                .PrimaryKey(t => t.PlanCarreraId);
            
            // The other three ids are required ints that hold values only; this migration declares
            // no constraint on them.
            CreateTable(
                "dbo.TPlanEstudio",
                c => new
                    {
                        PlanEstudioId = c.Int(nullable: false, identity: true),
                        PlanId = c.Int(nullable: false),
                        InstitucionEducativaId = c.Int(nullable: false),
                        UnidadAcademicaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.PlanEstudioId);
            
            // NitId and OrgLaboralId use the same decimal(18,4) type as the amounts in TConjunto,
            // so an id with more than 14 integer digits does not fit.
            CreateTable(
                "dbo.TTrabajador",
                c => new
                    {
                        TrabajadorId = c.Int(nullable: false, identity: true),
                        NitId = c.Decimal(nullable: false, precision: 18, scale: 4),
                        OrgLaboralId = c.Decimal(nullable: false, precision: 18, scale: 4),
                        EstadoLaboralId = c.Int(nullable: false),
                        TipoVinculacionId = c.Int(),
                    })
                .PrimaryKey(t => t.TrabajadorId);
            
        }
        
        /// <summary>
        /// Rolls Up back by dropping each of the seven tables it created, along with all rows
        /// stored in them.
        /// </summary>
        public override void Down()
        {
            DropTable("dbo.TTrabajador");
            DropTable("dbo.TPlanEstudio");
            DropTable("dbo.TPlanCarrera");
            DropTable("dbo.TPlan");
            DropTable("dbo.TProyecto");
            DropTable("dbo.TProfesion");
            // TConjunto is dropped last because it is the first table Up creates.
            DropTable("dbo.TConjunto");
        }
    }
}
