/*
 * Applies Version_1_0_30 by detaching MovimientoAfiliacions from its Ficha_Id column, creating the
 * AFIs table with sixteen satellite tables around it, and adding one column each to AcumuladoIRPFs
 * and DatosAfiliacions. AFIs points through required foreign keys to DatosTrabajadorAFIs and five
 * other tables, and DatosTrabajadorAFIs points to ten more, so the referenced rows must exist
 * before an AFIs row is inserted. The satellite tables have non-identity keys, so their ids come
 * from the inserting code. Down undoes these steps in reverse.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class Version_1_0_30 : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Order matters here: SQL Server refuses to drop a column that a constraint or index still
        /// uses. The foreign key and index on MovimientoAfiliacions.Ficha_Id are therefore removed
        /// first, and the column itself is dropped only as the last step.
        /// </summary>
        public override void Up()
        {
            // Drops the foreign key by its exact constraint name through raw SQL. If the database
            // holds the constraint under any other name, the statement fails and the migration
            // stops.
            Sql(@"ALTER TABLE [dbo].[MovimientoAfiliacions] DROP CONSTRAINT [FK_dbo.MovimientoAfiliacions_dbo.Fichas_Ficha_Id]");
            // Removes the index on the foreign key column, which must be gone before DropColumn at
            // the end of this method.
            DropIndex("dbo.MovimientoAfiliacions", new[] { "Ficha_Id" });
            // AFIs is the only new table with an identity key, so the database assigns its Id. Its
            // six required foreign key columns make an insert fail unless matching rows exist in
            // DatosTrabajadorAFIs, EXCs, FCEs, EMPs, PES and RZS; those tables are created further
            // down. Ficha_Id is optional and indexed but has no foreign key here, and
            // Movimiento_Register_Id is a plain required integer with no index. FechaEvento is a
            // required datetime, so an unset DateTime lies outside the SQL Server datetime range
            // and the insert is rejected.
            CreateTable(
                "dbo.AFIs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        BloquearContrato = c.Int(nullable: false),
                        FechaEvento = c.DateTime(nullable: false),
                        FechaPresentacion = c.Int(nullable: false),
                        IndAltaBajaV = c.Int(nullable: false),
                        Remuneracion = c.Int(nullable: false),
                        RetribucionEspecie = c.Int(nullable: false),
                        Movimiento_Register_Id = c.Int(nullable: false),
                        DatosTrabajador_Id = c.Int(nullable: false),
                        ExplotacionClaves_Id = c.Int(nullable: false),
                        FechasControlEmpresa_Id = c.Int(nullable: false),
                        IdentificadorEmpresa_Id = c.Int(nullable: false),
                        PeculiaridadesSolicitadas_Id = c.Int(nullable: false),
                        RazonSocial_Id = c.Int(nullable: false),
                        Ficha_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DatosTrabajadorAFIs", t => t.DatosTrabajador_Id)
                .ForeignKey("dbo.EXCs", t => t.ExplotacionClaves_Id)
                .ForeignKey("dbo.FCEs", t => t.FechasControlEmpresa_Id)
                .ForeignKey("dbo.EMPs", t => t.IdentificadorEmpresa_Id)
                .ForeignKey("dbo.PES", t => t.PeculiaridadesSolicitadas_Id)
                .ForeignKey("dbo.RZS", t => t.RazonSocial_Id)
                .Index(t => t.DatosTrabajador_Id)
                .Index(t => t.ExplotacionClaves_Id)
                .Index(t => t.FechasControlEmpresa_Id)
                .Index(t => t.IdentificadorEmpresa_Id)
                .Index(t => t.PeculiaridadesSolicitadas_Id)
                .Index(t => t.RazonSocial_Id)
                .Index(t => t.Ficha_Id);
            
            // The caller supplies Id; it is not generated. Trabajador_Id is the only required
            // reference, so every row must name an existing TRAs row, while the nine other foreign
            // keys are nullable and may stay empty. Each foreign key column gets its own index,
            // and Down drops these before the tables.
            CreateTable(
                "dbo.DatosTrabajadorAFIs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        AfectadoTecho = c.Int(nullable: false),
                        Bonificacion = c.Int(nullable: false),
                        ContratoEu = c.Int(nullable: false),
                        ContratoPrenatal = c.Int(nullable: false),
                        ApellidosNombre_Id = c.Int(),
                        DatosAsociadosMovimiento_Id = c.Int(),
                        DatosRegimenEspecialAgrario_Id = c.Int(),
                        DatosSubcontratacionCesion_Id = c.Int(),
                        Domicilio_Id = c.Int(),
                        FechasAltaBaja_Id = c.Int(),
                        FechasControlTrabajadores_Id = c.Int(),
                        LocalidadDomicilio_Id = c.Int(),
                        OtrosDatos_Id = c.Int(),
                        Trabajador_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.AYNs", t => t.ApellidosNombre_Id)
                .ForeignKey("dbo.DAMs", t => t.DatosAsociadosMovimiento_Id)
                .ForeignKey("dbo.DRAs", t => t.DatosRegimenEspecialAgrario_Id)
                .ForeignKey("dbo.DSCs", t => t.DatosSubcontratacionCesion_Id)
                .ForeignKey("dbo.DOMs", t => t.Domicilio_Id)
                .ForeignKey("dbo.FABs", t => t.FechasAltaBaja_Id)
                .ForeignKey("dbo.FCTs", t => t.FechasControlTrabajadores_Id)
                .ForeignKey("dbo.LDDs", t => t.LocalidadDomicilio_Id)
                .ForeignKey("dbo.OTDs", t => t.OtrosDatos_Id)
                .ForeignKey("dbo.TRAs", t => t.Trabajador_Id)
                .Index(t => t.ApellidosNombre_Id)
                .Index(t => t.DatosAsociadosMovimiento_Id)
                .Index(t => t.DatosRegimenEspecialAgrario_Id)
                .Index(t => t.DatosSubcontratacionCesion_Id)
                .Index(t => t.Domicilio_Id)
                .Index(t => t.FechasAltaBaja_Id)
                .Index(t => t.FechasControlTrabajadores_Id)
                .Index(t => t.LocalidadDomicilio_Id)
                .Index(t => t.OtrosDatos_Id)
                .Index(t => t.Trabajador_Id);
            
            // Target of DatosTrabajadorAFIs.ApellidosNombre_Id. TipoDocumento holds at most one
            // character, and strings with no length, such as Nombre, map to nvarchar(max) on SQL
            // Server.
            CreateTable(
                "dbo.AYNs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Nombre = c.String(),
                        PrimerApellido = c.String(),
                        SegundoApellido = c.String(),
                        TipoDocumento = c.String(maxLength: 1),
                        ValorDocumento = c.String(),
                        IdentificadorExtranjero = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // The columns ending in _Id are ordinary integers with no foreign key or index, so the
            // database does not check what they hold; all of them except Ficha_Id are required.
            // ValorIdentificadorEventoCrv is capped at 8 characters and
            // ValorIdentificadorMovimiento at 15, so a 16-character value for the latter is
            // rejected on insert.
            CreateTable(
                "dbo.DAMs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        ContratoAcumulado = c.Int(nullable: false),
                        FechaEventoContrato = c.DateTime(nullable: false),
                        Ficha_Id = c.Int(),
                        IndicadorCrt_Id = c.Int(nullable: false),
                        IndicadorVvied_Id = c.Int(nullable: false),
                        IndicadorVviet_Id = c.Int(nullable: false),
                        ModalidadContratoAf_Id = c.Int(nullable: false),
                        MotivoAltaAf_Id = c.Int(nullable: false),
                        MotivoBajaAfb_Id = c.Int(nullable: false),
                        MotivoCrp_Id = c.Int(nullable: false),
                        MotivoCrw_Id = c.Int(nullable: false),
                        MotivoCrx_Id = c.Int(nullable: false),
                        MotivoCry_Id = c.Int(nullable: false),
                        MotivoDrp_Id = c.Int(nullable: false),
                        MotivoDrw_Id = c.Int(nullable: false),
                        MotivoDrx_Id = c.Int(nullable: false),
                        MotivoDry_Id = c.Int(nullable: false),
                        TipoIdentificadorMovimiento_Id = c.Int(nullable: false),
                        ValorIdentificadorEventoCrv = c.String(maxLength: 8),
                        ValorIdentificadorMovimiento = c.String(maxLength: 15),
                        RegistroActivo_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // The numeric and datetime columns are all required, and TipoCategoriaProfesional, a
            // single character, is the only nullable column.
            CreateTable(
                "dbo.DRAs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        BaseMinimaAA = c.Int(nullable: false),
                        ContratoLaboral = c.Int(nullable: false),
                        DiaEventual = c.Int(nullable: false),
                        RemuneracionGarantizada = c.Int(nullable: false),
                        RemuneracionProrrataCr = c.Int(nullable: false),
                        FechaIniActividadAa = c.DateTime(nullable: false),
                        FechaIniPluriactividadAa = c.DateTime(nullable: false),
                        TipoCategoriaProfesional = c.String(maxLength: 1),
                        RegistroActivo_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Every column is a required integer. BaseContratacion_Id and RegistroActivo_Id carry
            // no foreign key, so nothing checks them against another table.
            CreateTable(
                "dbo.DSCs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        DescuentoSegSoc = c.Int(nullable: false),
                        ImporteAtrasoActual = c.Int(nullable: false),
                        ImporteAtrasoCotizacion = c.Int(nullable: false),
                        IncluirBaseContratacion = c.Int(nullable: false),
                        IndRetencIrpf = c.Int(nullable: false),
                        RetencionIrpfDeducible = c.Int(nullable: false),
                        BaseContratacion_Id = c.Int(nullable: false),
                        RegistroActivo_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Short fields such as Piso, Portal and Bloque take at most four characters, so a
            // five-character value is rejected, while Calle has no limit. TipoVia_Id and
            // RegistroActivo_Id are required plain integers.
            CreateTable(
                "dbo.DOMs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Apartamento = c.String(maxLength: 4),
                        Bloque = c.String(maxLength: 4),
                        Calle = c.String(),
                        Escalera = c.String(maxLength: 4),
                        NumeroMunicipal = c.String(maxLength: 42),
                        Piso = c.String(maxLength: 4),
                        Portal = c.String(maxLength: 4),
                        RegistroActivo_Id = c.Int(nullable: false),
                        TipoVia_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Seven required datetime columns, a run of required integer _Id columns with no
            // foreign keys, and five identifier values capped at five characters each. Ficha_Id is
            // the only nullable integer, so every other integer must be given a value on insert.
            CreateTable(
                "dbo.FABs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Fecha1aAlta = c.DateTime(nullable: false),
                        Fecha1aAltaParcial = c.DateTime(nullable: false),
                        FechaAltaVigor = c.DateTime(nullable: false),
                        FechaBajaEfec = c.DateTime(nullable: false),
                        FechaBajaEfecParcial = c.DateTime(nullable: false),
                        FechaBajaFuturo = c.DateTime(nullable: false),
                        Ficha_Id = c.Int(),
                        IndicadorCrm_Id = c.Int(nullable: false),
                        IndicadorCrv_Id = c.Int(nullable: false),
                        IndicadorVva_Id = c.Int(nullable: false),
                        IndicadorVvb_Id = c.Int(nullable: false),
                        MotivoBaja_Id = c.Int(nullable: false),
                        Parentesco_Id = c.Int(nullable: false),
                        TipoEmpresaColectivoCrm_Id = c.Int(nullable: false),
                        TipoEmpresaColectivoCrq_Id = c.Int(nullable: false),
                        TipoEmpresaColectivoVvc_Id = c.Int(nullable: false),
                        TipoEmpresaColectivoVvd_Id = c.Int(nullable: false),
                        TipoEmpresaColectivoVve_Id = c.Int(nullable: false),
                        TipoIdentificadorEmpresaColectivoCrw_Id = c.Int(nullable: false),
                        TipoIdentificadorEmpresaColectivoCrx_Id = c.Int(nullable: false),
                        TipoIdentificadorEmpresaColectivoVvf_Id = c.Int(nullable: false),
                        TipoIdentificadorEmpresaColectivoVvg_Id = c.Int(nullable: false),
                        TipoIdentificadorEmpresaColectivoVvh_Id = c.Int(nullable: false),
                        ValorIdentificadorEmpresaColectivoCrw = c.String(maxLength: 5),
                        ValorIdentificadorEmpresaColectivoCrx = c.String(maxLength: 5),
                        ValorIdentificadorEmpresaColectivoVvf = c.String(maxLength: 5),
                        ValorIdentificadorEmpresaColectivoVvg = c.String(maxLength: 5),
                        ValorIdentificadorEmpresaColectivoVvh = c.String(maxLength: 5),
                        FechaRectificacionBaja = c.DateTime(nullable: false),
                        RegistroActivo_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Twelve required datetime columns come in Inicio/Fin pairs, and the database does not
            // check that one precedes the other. FechaAlta is stored as text of up to eight
            // characters, not as a date, and unlike most sibling tables there is no
            // RegistroActivo_Id.
            CreateTable(
                "dbo.FCTs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        FechaAltaFin = c.DateTime(nullable: false),
                        FechaAltaInicio = c.DateTime(nullable: false),
                        FechaCeseFin = c.DateTime(nullable: false),
                        FechaCeseInicio = c.DateTime(nullable: false),
                        FechaPrevistaCeseFin = c.DateTime(nullable: false),
                        FechaPrevistaCeseInicio = c.DateTime(nullable: false),
                        FechaRealtaFin = c.DateTime(nullable: false),
                        FechaRealtaInicio = c.DateTime(nullable: false),
                        FechaRectificacionAltaFin = c.DateTime(nullable: false),
                        FechaRectificacionAltaInicio = c.DateTime(nullable: false),
                        FechaRectificacionCeseFin = c.DateTime(nullable: false),
                        FechaRectificacionCeseInicio = c.DateTime(nullable: false),
                        FechaAlta = c.String(maxLength: 8),
                    })
                .PrimaryKey(t => t.Id);
            
            // The code fields have fixed caps: CodigoProvinciaInegi two characters, CodigoPostal
            // five and CodigoMunicipioInegi seven. A six-character postal code, for example, fails
            // on insert.
            CreateTable(
                "dbo.LDDs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        CodigoMunicipioInegi = c.String(maxLength: 7),
                        CodigoPostal = c.String(maxLength: 5),
                        CodigoProvinciaInegi = c.String(maxLength: 2),
                        Literal = c.String(),
                        LocalidadPoblacion = c.String(),
                        RegistroActivo_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Mostly one-character flags and short codes. Trabajador_Id here is a nullable plain
            // integer, not a foreign key, and IncParcialBajaConvenioColIV is the only required
            // column besides Id.
            CreateTable(
                "dbo.OTDs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        AcreditacionPrestacionesSS = c.String(maxLength: 10),
                        AuxiliarRepresentacionSindical = c.String(maxLength: 1),
                        ConvenioAplicable = c.String(),
                        CorregirConvenioAplicable = c.String(),
                        FondoSectorial = c.String(maxLength: 1),
                        IncParcialBajaConvenioColIV = c.Int(nullable: false),
                        NumeroRPEL = c.String(maxLength: 15),
                        TipoAutorizacionTrabajadoresExtranjeros = c.String(maxLength: 1),
                        Trabajador_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Referenced by the required DatosTrabajadorAFIs.Trabajador_Id, so a TRAs row must
            // exist before its DatosTrabajadorAFIs row. Its own _Id columns are required plain
            // integers, except Ficha_Id.
            CreateTable(
                "dbo.TRAs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        AlcanceJornada_Id = c.Int(nullable: false),
                        CodigoCategoriaProfesional_Id = c.Int(nullable: false),
                        CodigoContrato_Id = c.Int(nullable: false),
                        CodigoGrupoCotizacion_Id = c.Int(nullable: false),
                        CodigoOcupacion_Id = c.Int(nullable: false),
                        CodigoTipoIncapacidadTemporal_Id = c.Int(nullable: false),
                        Ficha_Id = c.Int(),
                        IndExclusionIncentivosContratacion_Id = c.Int(nullable: false),
                        TrabajadorContratable = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Every text column is a short string of one to five characters, and
            // CorregirTipoEmpresa is the only required value column.
            CreateTable(
                "dbo.EXCs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        CategoriaProfesional = c.String(maxLength: 2),
                        CorregirCategoriaProfesional = c.String(maxLength: 2),
                        CorregirTipoEmpresa = c.Int(nullable: false),
                        CorregirTipoVia = c.String(maxLength: 5),
                        TipoEmpresa = c.String(maxLength: 1),
                    })
                .PrimaryKey(t => t.Id);
            
            // Referenced by AFIs.FechasControlEmpresa_Id. It has four required datetime columns
            // and a required FechaApertura_Id integer with no foreign key.
            CreateTable(
                "dbo.FCEs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        DataEnvio = c.DateTime(nullable: false),
                        FechaEvento = c.DateTime(nullable: false),
                        FechaPresentacionRectificacion = c.DateTime(nullable: false),
                        FechaRecepcionMensajesEnviados = c.DateTime(nullable: false),
                        FechaApertura_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Referenced by AFIs.IdentificadorEmpresa_Id. Document-type fields are one character,
            // province codes two and AnotacionesEventoOER up to 100, while names and descriptions
            // have no limit.
            CreateTable(
                "dbo.EMPs",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        AnotacionesEventoOER = c.String(maxLength: 100),
                        CodigoProvinciaInegi = c.String(maxLength: 2),
                        CorregirCodigoProvincia = c.String(maxLength: 2),
                        CorregirTipoDocumentoRepresentante = c.String(maxLength: 1),
                        DescripcionDelegacionProvincial = c.String(),
                        DescripcionNumeroCcc = c.String(),
                        DocumentoIdentificacionRepresentante = c.String(),
                        NombreRepresentanteLegal = c.String(),
                        Nombrecomercial = c.String(),
                        PeculiaridadesAplicables_Id = c.Int(nullable: false),
                        PrimerApellidoRepresentanteLegal = c.String(),
                        RegistroActivo_Id = c.Int(nullable: false),
                        SegundoApellidoRepresentanteLegal = c.String(),
                        TipoDocumentoRepresentanteLegalEmpresa = c.String(maxLength: 1),
                        TipoDocumentoRepresentanteLegalOficina = c.String(maxLength: 1),
                        TipoEmpresa = c.String(maxLength: 1),
                        TipoIdentificadorEmpresaColectivoVvj = c.String(maxLength: 3),
                    })
                .PrimaryKey(t => t.Id);
            
            // Referenced by AFIs.PeculiaridadesSolicitadas_Id. Apart from the required
            // RegistroActivo_Id and ValorCODC, which is capped at three characters, every column
            // is an unbounded nullable string, so the database enforces no length on them.
            CreateTable(
                "dbo.PES",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        CodigoLocalidadINE = c.String(),
                        CodigoProvinciaINE = c.String(),
                        DescripcionDelegacionProvincial = c.String(),
                        IdContratoSiltralP = c.String(),
                        IdContratoSiltralSP = c.String(),
                        IdEmpresaSiltralP = c.String(),
                        IdEmpresaSiltralSP = c.String(),
                        IdPresupuestoRealP = c.String(),
                        IdPresupuestoRealSP = c.String(),
                        IdProyectoSiltralP = c.String(),
                        IdProyectoSiltralSP = c.String(),
                        IdSubsistemaSiltralP = c.String(),
                        IdSubsistemaSiltralSP = c.String(),
                        IdTareaSiltralP = c.String(),
                        IdTareaSiltralSP = c.String(),
                        RegistroActivo_Id = c.Int(nullable: false),
                        TipoCodLocalidadP = c.String(),
                        TipoCodLocalidadSP = c.String(),
                        TipoCodProvinciaP = c.String(),
                        TipoCodProvinciaSP = c.String(),
                        TipoContrato = c.String(),
                        TipoCuentaPresupuestaria = c.String(),
                        TipoMedioP = c.String(),
                        TipoMedioSP = c.String(),
                        TipoTransferencia = c.String(),
                        TipoViaP = c.String(),
                        TipoViaSP = c.String(),
                        ValorCODC = c.String(maxLength: 3),
                    })
                .PrimaryKey(t => t.Id);
            
            // Referenced by AFIs.RazonSocial_Id; only the representative name is capped, at 50
            // characters.
            CreateTable(
                "dbo.RZS",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        ApellidosNombreRepresentanteLegalOficina = c.String(maxLength: 50),
                        CodigoCuentaCotizacion = c.String(),
                        DocumentacionAdjunta = c.String(),
                        RazonSocial = c.String(),
                        RegistroActivo_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Nullable decimal(18,4) allows up to 14 digits before the point and 4 after, so
            // digits past the fourth decimal place are not kept. Existing rows get NULL.
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosActualDescuentoSegSocial", c => c.Decimal(precision: 18, scale: 4));
            // A required integer added to a table that may already hold rows. Entity Framework's
            // SQL Server generator gives such a column a default, so existing rows receive 0.
            AddColumn("dbo.DatosAfiliacions", "CoeficienteTiempoParcialInicial", c => c.Int(nullable: false));
            // The column can only be dropped now, after its foreign key and index were removed at
            // the start of this method. Any Ficha_Id values on MovimientoAfiliacions are lost, and
            // Down re-adds the column empty.
            DropColumn("dbo.MovimientoAfiliacions", "Ficha_Id");
        }
    }
}
