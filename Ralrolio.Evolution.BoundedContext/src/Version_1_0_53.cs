using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    /// <summary>
    /// Update 1.0.53
    /// </summary>
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_0_53 : DbMigration, IMigrationMetadata
    {
        readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_0_53));

        public override void Up()
        {
            Sql("DELETE dbo.FacturaProfesionals");

            DropForeignKey("dbo.FacturaProfesionals", "AcumuladoIRPF_Id", "dbo.AcumuladoIRPFs");
            DropIndex("dbo.FacturaProfesionals", new[] { "AcumuladoIRPF_Id" });

            AddColumn("dbo.Preferencias", "RutaIntercambioDatos", c => c.String());
            AddColumn("dbo.FacturaProfesionals", "FechaFactura", c => c.DateTime(nullable: false));
            AddColumn("dbo.FacturaProfesionals", "Origen", c => c.Int(nullable: false));
            AddColumn("dbo.FacturaProfesionals", "Profesional_Id", c => c.Int());
            CreateIndex("dbo.FacturaProfesionals", "Profesional_Id");
            AddForeignKey("dbo.FacturaProfesionals", "Profesional_Id", "dbo.Profesionals", "Id");
            DropColumn("dbo.FacturaProfesionals", "Naturaleza");
            DropColumn("dbo.FacturaProfesionals", "RetencionOIngresoACuenta");
            DropColumn("dbo.FacturaProfesionals", "Residente");
            DropColumn("dbo.FacturaProfesionals", "Nombre");
            DropColumn("dbo.FacturaProfesionals", "NifCif");
            DropColumn("dbo.FacturaProfesionals", "NombrePersona");
            DropColumn("dbo.FacturaProfesionals", "Apellido");
            DropColumn("dbo.FacturaProfesionals", "SegundoApellido");
            DropColumn("dbo.FacturaProfesionals", "AcumuladoIRPF_Id");

            // The dates below are built as 'year-month-01' text, which datetime reads in the
            // session's date format (year-day-month under a day-first language): year-month-day is
            // set for the insert, and the language's own format is put back after it.
            Sql("SET DATEFORMAT ymd;");
            Sql(@"INSERT INTO dbo.FacturaProfesionals(CeutaOMelilla,FechaLiquidacion,NumFacturaDocumento,TipoFactura,BaseRetencion,ImporteRetencion,Valoracion,IngresoACuenta,IngresoACuentaRepercutido,Version,Centro_Id,Empresa_Id,Provincia_Id,ClavePercepcionIrpf_Id,SubClavePercepcionIrpf_Id,PorcentajeRetencion,FechaFactura,Origen,Profesional_Id)
select 0 as CeutaOMelilla, CONVERT(varchar(10), L.Ejercicio) + '-' + CONVERT(varchar(10), L.Mes) + '-01 12:00:00.000' as FechaLiquidacion, L.Id as NumFacturaDocumento, case when L.BaseRetencion is not null and L.BaseRetencion = 0 and L.Valoracion is not null and L.Valoracion > 0 then 2 else 1 end as TipoFactura, L.BaseRetencion, L.ImporteRetencion, L.Valoracion, L.IngresoACuenta, L.IngresoACuentaRepercutido, L.Version, P.Centro_Id, P.Empresa_Id, V.Id as Provincia_Id, L.ClavePercepcionIrpf_Id, L.SubClavePercepcionIrpf_Id, L.PorcentajeRetencion, CONVERT(varchar(10), L.Ejercicio) + '-' + CONVERT(varchar(10), L.Mes) + '-01 12:00:00.000' as FecjaFactura, 0 as Origen, (Select Min(Id) from Profesionals where NifCif = p.NifCif) as Profesional_Id
from LineaFichaProfesionals L
inner join FichaProfesionals F on L.FichaProfesional_Id = F.Id
inner join Profesionals P on F.IdProfesional = P.Id
left outer join Provincias V on P.Provincia = V.Codigo
WHERE L.BaseRetencion > 0 OR L.ImporteRetencion > 0  OR L.Valoracion > 0 OR L.IngresoACuenta > 0 OR L.IngresoACuentaRepercutido > 0");
            Sql("DECLARE @idioma sysname = @@LANGUAGE; SET LANGUAGE @idioma;");
        }
        
        public override void Down()
        {
            AddColumn("dbo.FacturaProfesionals", "AcumuladoIRPF_Id", c => c.Int());
            AddColumn("dbo.FacturaProfesionals", "SegundoApellido", c => c.String());
            AddColumn("dbo.FacturaProfesionals", "Apellido", c => c.String());
            AddColumn("dbo.FacturaProfesionals", "NombrePersona", c => c.String());
            AddColumn("dbo.FacturaProfesionals", "NifCif", c => c.String());
            AddColumn("dbo.FacturaProfesionals", "Nombre", c => c.String());
            AddColumn("dbo.FacturaProfesionals", "Residente", c => c.Boolean(nullable: false));
            AddColumn("dbo.FacturaProfesionals", "RetencionOIngresoACuenta", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.FacturaProfesionals", "Naturaleza", c => c.Int(nullable: false));
            DropForeignKey("dbo.FacturaProfesionals", "Profesional_Id", "dbo.Profesionals");
            DropIndex("dbo.FacturaProfesionals", new[] { "Profesional_Id" });
            DropColumn("dbo.FacturaProfesionals", "Profesional_Id");
            DropColumn("dbo.FacturaProfesionals", "Origen");
            DropColumn("dbo.FacturaProfesionals", "FechaFactura");
            DropColumn("dbo.Preferencias", "RutaIntercambioDatos");
            CreateIndex("dbo.FacturaProfesionals", "AcumuladoIRPF_Id");
            AddForeignKey("dbo.FacturaProfesionals", "AcumuladoIRPF_Id", "dbo.AcumuladoIRPFs", "Id");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201810151059280_Version_1_0_53"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
