/*
 * Evolves the database schema in one step under Entity Framework 6 Code First migrations. Up adds
 * a Profesionals table linked to countries, provinces and towns. It also adds flag columns to
 * Declaracions and EmpresaLaborals, payroll day and hour quantities to DatosCalculoNominas, and
 * withholding fields to FacturaProfesionals. It then removes the EmpresaLaborals link to
 * PeriodoPresentacionIrpfs and FacturaProfesionals.NifRepresentante. Down undoes the same changes
 * in reverse order, and the IMigrationMetadata half of this class supplies the Id that places this
 * migration among the others.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class NuevosCamposGestionModelo111YNomina : DbMigration
    {
        /// <summary>
        /// Running Up discards the data in EmpresaLaborals.PeriodoPresentacionIrpf_Id and
        /// FacturaProfesionals.NifRepresentante. Down recreates both columns but cannot bring those
        /// values back.
        /// </summary>
        public override void Up()
        {
            // SQL Server will not drop a column that a foreign key constraint or an index still
            // references. So the constraint and the index on PeriodoPresentacionIrpf_Id are
            // removed here, well before the DropColumn near the end of Up.
            DropForeignKey("dbo.EmpresaLaborals", "PeriodoPresentacionIrpf_Id", "dbo.PeriodoPresentacionIrpfs");
            DropIndex("dbo.EmpresaLaborals", new[] { "PeriodoPresentacionIrpf_Id" });
            // Profesionals gets an identity key and five nullable foreign keys, each with its own
            // index. Three of them (Pais_Id, Pais2_Id and ResidenciaFiscal_Id) all point to
            // dbo.Pais, so one row can reference up to three different countries. Because the keys
            // are nullable ints, a row can exist with no location at all, while SituacionFamiliar
            // and FechaAltaActividad are required.
            CreateTable(
                "dbo.Profesionals",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ConsentimientoProtecDatos = c.Boolean(nullable: false),
                        ConsentimientoProtecDatosCesionUe = c.Boolean(nullable: false),
                        NumeroIdentificativoTributario = c.String(),
                        RazonSocial = c.String(),
                        NombreComercial = c.String(),
                        Direccion = c.String(),
                        CodigoPostal = c.String(),
                        PersonaDeContacto = c.String(),
                        FechaAltaActividad = c.DateTime(nullable: false),
                        Email = c.String(),
                        Telefono = c.String(),
                        Cnae = c.String(),
                        Profesion = c.String(),
                        NumIAE = c.String(),
                        PeriodoLiquidacion = c.String(),
                        SituacionFamiliar = c.Int(nullable: false),
                        NumeroDeHijos = c.Int(),
                        Pais_Id = c.Int(),
                        Pais2_Id = c.Int(),
                        Poblacion_Id = c.Int(),
                        Provincia_Id = c.Int(),
                        ResidenciaFiscal_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Pais", t => t.Pais_Id)
                .ForeignKey("dbo.Pais", t => t.Pais2_Id)
                .ForeignKey("dbo.Poblacions", t => t.Poblacion_Id)
                .ForeignKey("dbo.Provincias", t => t.Provincia_Id)
                .ForeignKey("dbo.Pais", t => t.ResidenciaFiscal_Id)
                .Index(t => t.Pais_Id)
                .Index(t => t.Pais2_Id)
                .Index(t => t.Poblacion_Id)
                .Index(t => t.Provincia_Id)
                .Index(t => t.ResidenciaFiscal_Id);
            
            // These four Declaracions flags are non-nullable and have no explicit default.
            // Existing rows therefore get whatever default the migration SQL generator supplies
            // for a required bool.
            AddColumn("dbo.Declaracions", "Domiciliacion", c => c.Boolean(nullable: false));
            AddColumn("dbo.Declaracions", "Ingreso", c => c.Boolean(nullable: false));
            AddColumn("dbo.Declaracions", "CuentaCorrienteTributaria", c => c.Boolean(nullable: false));
            AddColumn("dbo.Declaracions", "Negativa", c => c.Boolean(nullable: false));
            // These flags carry explicit defaults, so existing companies receive a defined filing
            // pattern: monthly false, quarterly and annual true. For example, an existing
            // EmpresaLaborals row ends up with Modelo111Mensual = false and Modelo111Trimestral =
            // true, and the same for 216.
            AddColumn("dbo.EmpresaLaborals", "Modelo111Mensual", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.EmpresaLaborals", "Modelo111Trimestral", c => c.Boolean(nullable: false, defaultValue: true));
            AddColumn("dbo.EmpresaLaborals", "Modelo216Mensual", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.EmpresaLaborals", "Modelo216Trimestral", c => c.Boolean(nullable: false, defaultValue: true));
            AddColumn("dbo.EmpresaLaborals", "Modelo190Anual", c => c.Boolean(nullable: false, defaultValue: true));
            AddColumn("dbo.EmpresaLaborals", "Modelo296Anual", c => c.Boolean(nullable: false, defaultValue: true));
            AddColumn("dbo.EmpresaLaborals", "Modelo345Anual", c => c.Boolean(nullable: false, defaultValue: true));
            // The day and hour counts are decimal(18, 4), which allows fractional quantities with
            // 14 digits before the point and 4 after. Half a day is stored as 0.5000, and anything
            // above 99,999,999,999,999.9999 does not fit.
            AddColumn("dbo.DatosCalculoNominas", "VacacionesNoDisfrutadas", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasHuelgaParcial", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasEnfermedad", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasAccidente", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasMaternidad", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasRiesgoEmbarazo", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasSalarioTramitacion", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasPagaVerano", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasPagaNavidad", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasPagaBeneficios", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasPagaEspecial1", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasPagaEspecial2", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "DiasPagaEspecial3", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "HorasCotizadasSalariosTramitacion", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoNominas", "HorasTrabajadasExpRegEmpParcial", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            // Naturaleza is a required int. PorcentajeRetencion and RetencionOIngresoACuenta below
            // share the decimal(18, 4) shape of the payroll quantities.
            AddColumn("dbo.FacturaProfesionals", "Naturaleza", c => c.Int(nullable: false));
            AddColumn("dbo.FacturaProfesionals", "PorcentajeRetencion", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.FacturaProfesionals", "RetencionOIngresoACuenta", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            // This column can only be dropped now that its foreign key and index are gone.
            DropColumn("dbo.EmpresaLaborals", "PeriodoPresentacionIrpf_Id");
            DropColumn("dbo.FacturaProfesionals", "NifRepresentante");
        }
        
        /// <summary>
        /// Mirrors Up step by step in reverse so the schema returns to the previous migration's
        /// shape. The columns dropped here lose their data, and dropping the table deletes every
        /// Profesionals row.
        /// </summary>
        public override void Down()
        {
            // The restored columns come back without their old values: NifRepresentante as a
            // nullable string and PeriodoPresentacionIrpf_Id as a nullable int. Every existing row
            // holds null in both.
            AddColumn("dbo.FacturaProfesionals", "NifRepresentante", c => c.String());
            AddColumn("dbo.EmpresaLaborals", "PeriodoPresentacionIrpf_Id", c => c.Int());
            // The Profesionals foreign keys and indexes are removed ahead of DropTable, in the
            // reverse of the order Up created them.
            DropForeignKey("dbo.Profesionals", "ResidenciaFiscal_Id", "dbo.Pais");
            DropForeignKey("dbo.Profesionals", "Provincia_Id", "dbo.Provincias");
            DropForeignKey("dbo.Profesionals", "Poblacion_Id", "dbo.Poblacions");
            DropForeignKey("dbo.Profesionals", "Pais2_Id", "dbo.Pais");
            DropForeignKey("dbo.Profesionals", "Pais_Id", "dbo.Pais");
            DropIndex("dbo.Profesionals", new[] { "ResidenciaFiscal_Id" });
            DropIndex("dbo.Profesionals", new[] { "Provincia_Id" });
            DropIndex("dbo.Profesionals", new[] { "Poblacion_Id" });
            DropIndex("dbo.Profesionals", new[] { "Pais2_Id" });
            DropIndex("dbo.Profesionals", new[] { "Pais_Id" });
            DropColumn("dbo.FacturaProfesionals", "RetencionOIngresoACuenta");
            DropColumn("dbo.FacturaProfesionals", "PorcentajeRetencion");
            DropColumn("dbo.FacturaProfesionals", "Naturaleza");
            DropColumn("dbo.DatosCalculoNominas", "HorasTrabajadasExpRegEmpParcial");
            DropColumn("dbo.DatosCalculoNominas", "HorasCotizadasSalariosTramitacion");
            DropColumn("dbo.DatosCalculoNominas", "DiasPagaEspecial3");
            DropColumn("dbo.DatosCalculoNominas", "DiasPagaEspecial2");
            DropColumn("dbo.DatosCalculoNominas", "DiasPagaEspecial1");
            DropColumn("dbo.DatosCalculoNominas", "DiasPagaBeneficios");
            DropColumn("dbo.DatosCalculoNominas", "DiasPagaNavidad");
            DropColumn("dbo.DatosCalculoNominas", "DiasPagaVerano");
            DropColumn("dbo.DatosCalculoNominas", "DiasSalarioTramitacion");
            DropColumn("dbo.DatosCalculoNominas", "DiasRiesgoEmbarazo");
            DropColumn("dbo.DatosCalculoNominas", "DiasMaternidad");
            DropColumn("dbo.DatosCalculoNominas", "DiasAccidente");
            DropColumn("dbo.DatosCalculoNominas", "DiasEnfermedad");
            DropColumn("dbo.DatosCalculoNominas", "DiasHuelgaParcial");
            DropColumn("dbo.DatosCalculoNominas", "VacacionesNoDisfrutadas");
            DropColumn("dbo.EmpresaLaborals", "Modelo345Anual");
            DropColumn("dbo.EmpresaLaborals", "Modelo296Anual");
            DropColumn("dbo.EmpresaLaborals", "Modelo190Anual");
            DropColumn("dbo.EmpresaLaborals", "Modelo216Trimestral");
            DropColumn("dbo.EmpresaLaborals", "Modelo216Mensual");
            DropColumn("dbo.EmpresaLaborals", "Modelo111Trimestral");
            DropColumn("dbo.EmpresaLaborals", "Modelo111Mensual");
            DropColumn("dbo.Declaracions", "Negativa");
            DropColumn("dbo.Declaracions", "CuentaCorrienteTributaria");
            DropColumn("dbo.Declaracions", "Ingreso");
            DropColumn("dbo.Declaracions", "Domiciliacion");
            // The table is dropped only after its constraints and indexes are gone. The columns
            // added to the other tables have already been removed by this point.
            DropTable("dbo.Profesionals");
            // The index and the foreign key are rebuilt only after the column exists again. Adding
            // the constraint succeeds because every restored value is null, and a foreign key does
            // not check null values.
            CreateIndex("dbo.EmpresaLaborals", "PeriodoPresentacionIrpf_Id");
            AddForeignKey("dbo.EmpresaLaborals", "PeriodoPresentacionIrpf_Id", "dbo.PeriodoPresentacionIrpfs", "Id");
        }
    }
}
