namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_0_34 : DbMigration, IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(Version_1_0_34));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201804101353129_Version_1_0_34"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            DropForeignKey("dbo.MovimientoAfiliacions", "CategoriaConvenio_Id", "dbo.Categorias");
            DropForeignKey("dbo.MovimientoAfiliacions", "CausaCambioPuestoTrabajo_Id", "dbo.TipoCausaCambioPuestoTrabajoes");
            DropForeignKey("dbo.MovimientoAfiliacions", "CodigoOcupacion_Id", "dbo.Ocupacions");
            DropForeignKey("dbo.MovimientoAfiliacions", "Contrato_Id", "dbo.Contratoes");
            DropForeignKey("dbo.MovimientoAfiliacions", "MujerReincorporada_Id", "dbo.TipoMujerReincorporadas");
            DropForeignKey("dbo.MovimientoAfiliacions", "RegimenSS_Id", "dbo.Regimen");
            DropForeignKey("dbo.MovimientoAfiliacions", "SituacionDesempleoContratacionCaracterEspecial_Id", "dbo.TipoRelacionLaboralCaracterEspecials");
            DropForeignKey("dbo.MovimientoAfiliacions", "TipoReduccionJornada_Id", "dbo.TipoReduccionJornadas");
            DropForeignKey("dbo.MovimientoAfiliacions", "TipoSubcontratacionCesion_Id", "dbo.TipoSubcontratacions");
            DropForeignKey("dbo.MovimientoAfiliacions", "TrabajadorEnSituacionExclusionsocial_Id", "dbo.TiposituacionExclusionSocials");
            DropForeignKey("dbo.MovimientoAfiliacions", "TrabajadorExcedenteSectorIndustrial_Id", "dbo.TipoTrabajadorExcedenteSectorIndustrials");
            DropIndex("dbo.MovimientoAfiliacions", new[] { "CategoriaConvenio_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "CausaCambioPuestoTrabajo_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "CodigoOcupacion_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "Contrato_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "MujerReincorporada_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "RegimenSS_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "SituacionDesempleoContratacionCaracterEspecial_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "TipoReduccionJornada_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "TipoSubcontratacionCesion_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "TrabajadorEnSituacionExclusionsocial_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "TrabajadorExcedenteSectorIndustrial_Id" });
            AddColumn("dbo.EmpresaLaborals", "TextoNotificacionFinContrato", c => c.String());
            AddColumn("dbo.EmpresaLaborals", "TextoCartaFiniquito", c => c.String());
            AlterColumn("dbo.EmpresaEnlaceContables", "CodigoEmpresaContable", c => c.String());
            DropTable("dbo.MovimientoAfiliacions");
        }
        
        public override void Down()
        {
            CreateTable(
                "dbo.MovimientoAfiliacions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        TipoDocumento = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false),
                        CodigoMensaje = c.String(),
                        NumeroDocumentoCotizante = c.String(),
                        TipoDocumentoCotizante = c.String(),
                        Nombre = c.String(),
                        Apellido = c.String(),
                        TipoDocumentoCreador = c.Int(nullable: false),
                        CodigoEmpresa = c.String(),
                        DigitoEmpresa = c.String(),
                        TipoDocumentoEmpresa = c.Int(nullable: false),
                        NumeroAfiliacion = c.String(),
                        FechaAfiliacion = c.DateTime(nullable: false),
                        FechaAlta = c.DateTime(),
                        FechaCreacionMovimiento = c.DateTime(),
                        FechaAntiguedad = c.DateTime(),
                        FechaEfecto = c.DateTime(),
                        FechaBaja = c.DateTime(),
                        Jubilado = c.Boolean(nullable: false),
                        Minusvalia = c.Boolean(nullable: false),
                        NIE = c.String(),
                        NIFCif = c.String(),
                        NumeroIdentificacionExtranjero = c.String(),
                        NumeroRegistroPersonal = c.String(),
                        PasaporteExtranjero = c.String(),
                        ProvinciaPublica = c.String(),
                        VisadoResidencia = c.String(),
                        RegimenSS = c.Int(),
                        TipoCotizacion = c.Int(nullable: false),
                        GrupoCotizacion = c.Int(nullable: false),
                        CNAE = c.String(),
                        Jornada = c.Int(nullable: false),
                        ConvenioColectivo = c.String(),
                        CodigoConvenioColectivo = c.String(),
                        AntiguoCodigoCuentaCotizacion = c.String(),
                        NuevoCodigoCuentaCotizacion = c.String(),
                        ActividadPrincipal = c.String(),
                        ActividadSecundaria = c.String(),
                        IndicadorConvenioCotizacion = c.Boolean(nullable: false),
                        CodigoRegimenSeguridadSocial = c.Int(),
                        AntiguoCodigoRegimenSeguridadSocial = c.Int(),
                        NuevoCodigoRegimenSeguridadSocial = c.String(),
                        Dos_Provincia = c.String(),
                        Dos_Nombre = c.String(),
                        Dos_PrimerApellido = c.String(),
                        Dos_SegundoApellido = c.String(),
                        Dos_DocumentoExtranjero = c.String(),
                        Dos_NIFCIF = c.String(),
                        Dos_CodigoPostal = c.String(),
                        Dos_Telefono = c.String(),
                        Dos_FechaOcurrencia = c.DateTime(),
                        CodigoProvinciaPublicaDos = c.Int(),
                        AfiliacionReconocidaCotizada = c.Boolean(nullable: false),
                        Tres_Nombre = c.String(),
                        Tres_PrimerApellido = c.String(),
                        Tres_SegundoApellido = c.String(),
                        Tres_DocumentoExtranjero = c.String(),
                        Tres_NIFCIF = c.String(),
                        Tres_CodigoPostal = c.String(),
                        Tres_Telefono = c.String(),
                        Tres_FechaOcurrencia = c.DateTime(),
                        Tres_ProvinciaPublica = c.String(),
                        Cuatro_Provincia = c.String(),
                        Cuatro_Nombre = c.String(),
                        Cuatro_PrimerApellido = c.String(),
                        Cuatro_SegundoApellido = c.String(),
                        Cuatro_DocumentoExtranjero = c.String(),
                        Cuatro_NIFCIF = c.String(),
                        Cuatro_CodigoPostal = c.String(),
                        Cuatro_Telefono = c.String(),
                        Cuatro_FechaOcurrencia = c.DateTime(),
                        IndicadorConvenioCotizacionCuatro = c.Boolean(nullable: false),
                        TipoDocumentoCotizanteCuatro = c.String(),
                        CodigoProvincia = c.String(),
                        Cinco_Nombre = c.String(),
                        Cinco_PrimerApellido = c.String(),
                        Cinco_SegundoApellido = c.String(),
                        Cinco_DocumentoExtranjero = c.String(),
                        Cinco_NIFCIF = c.String(),
                        Cinco_CodigoPostal = c.String(),
                        Cinco_Telefono = c.String(),
                        Cinco_FechaOcurrencia = c.DateTime(),
                        Seis_FechaAlta = c.DateTime(),
                        Seis_FechaCreacionMovimiento = c.DateTime(),
                        RetribucionFija = c.Boolean(nullable: false),
                        RetribucionFlexible = c.Boolean(nullable: false),
                        IncentivosConvenio = c.Boolean(nullable: false),
                        FechaProrrateo = c.DateTime(),
                        ColectivoIntegracionDiscapacidad = c.Boolean(nullable: false),
                        Seis_Provincia = c.String(),
                        Seis_Nombre = c.String(),
                        Seis_PrimerApellido = c.String(),
                        Seis_SegundoApellido = c.String(),
                        Seis_DocumentoExtranjero = c.String(),
                        Seis_NIFCIF = c.String(),
                        Seis_CodigoPostal = c.String(),
                        Seis_Telefono = c.String(),
                        Seis_FechaOcurrencia = c.DateTime(),
                        Seis_IndicadorConvenioCotizacion = c.Boolean(nullable: false),
                        Seis_IndicadorSituacionEspecial = c.Boolean(nullable: false),
                        Seis_TipoDocumentoCotizanteCuatro = c.String(),
                        Seis_CodigoProvincia = c.String(),
                        Ocho_Nombre = c.String(),
                        Ocho_PrimerApellido = c.String(),
                        Ocho_SegundoApellido = c.String(),
                        Ocho_DocumentoExtranjero = c.String(),
                        Ocho_NIFCIF = c.String(),
                        Ocho_CodigoPostal = c.String(),
                        Ocho_Telefono = c.String(),
                        Ocho_FechaOcurrencia = c.DateTime(),
                        Nueve_FechaAlta = c.DateTime(),
                        Nueve_FechaCreacionMovimiento = c.DateTime(),
                        FechaSolicitudCertificado = c.DateTime(),
                        Nueve_BaseCotizacion = c.Decimal(precision: 18, scale: 4),
                        Nueve_ImporteFijo = c.Decimal(precision: 18, scale: 4),
                        Nueve_IndicadorConvenioCotizacion = c.Boolean(nullable: false),
                        Colectivo = c.Int(nullable: false),
                        ProBetis_ProrrataPagas = c.Boolean(nullable: false),
                        ProBetis_Proporcionalidad = c.Boolean(nullable: false),
                        Once_FechaAlta = c.DateTime(),
                        Once_FechaCreacionMovimiento = c.DateTime(),
                        MujerReincorporada_Id = c.Int(nullable: false),
                        ContratoCaracter_Id = c.Int(nullable: false),
                        Contrato_Id = c.Int(nullable: false),
                        SituacionDesempleoContratacionCaracterEspecial_Id = c.Int(nullable: false),
                        TrabajadorExcedenteSectorIndustrial_Id = c.Int(nullable: false),
                        TrabajadorEnSituacionExclusionsocial_Id = c.Int(nullable: false),
                        CausaCambioPuestoTrabajo_Id = c.Int(nullable: false),
                        CodigoOcupacion_Id = c.Int(nullable: false),
                        CategoriaConvenio_Id = c.Int(nullable: false),
                        TipoSubcontratacionCesion_Id = c.Int(nullable: false),
                        TipoReduccionJornada_Id = c.Int(nullable: false),
                        RegimenSS_Id = c.Int(),
                        CaracteristicaContingencias = c.Int(nullable: false),
                        Once_Nombre = c.String(),
                        BajaFchIni = c.DateTime(),
                        BajaFchFin = c.DateTime(),
                        BajaPETPC = c.Boolean(nullable: false),
                        BajaIExoneracionCuota = c.Boolean(nullable: false),
                        BajaParcialLaboralFutura = c.Boolean(nullable: false),
                        BajaFechaCesion = c.DateTime(),
                        BajaPendienteDeConfirmacion = c.DateTime(),
                        BajaFechaBajaEmpresaCedente = c.DateTime(),
                        BajaFechaBajaEmpresaCesionaria = c.DateTime(),
                        BajaINEM = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            AlterColumn("dbo.EmpresaEnlaceContables", "CodigoEmpresaContable", c => c.Int(nullable: false));
            DropColumn("dbo.EmpresaLaborals", "TextoCartaFiniquito");
            DropColumn("dbo.EmpresaLaborals", "TextoNotificacionFinContrato");
            CreateIndex("dbo.MovimientoAfiliacions", "TrabajadorExcedenteSectorIndustrial_Id");
            CreateIndex("dbo.MovimientoAfiliacions", "TrabajadorEnSituacionExclusionsocial_Id");
            CreateIndex("dbo.MovimientoAfiliacions", "TipoSubcontratacionCesion_Id");
            CreateIndex("dbo.MovimientoAfiliacions", "TipoReduccionJornada_Id");
            CreateIndex("dbo.MovimientoAfiliacions", "SituacionDesempleoContratacionCaracterEspecial_Id");
            CreateIndex("dbo.MovimientoAfiliacions", "RegimenSS_Id");
            CreateIndex("dbo.MovimientoAfiliacions", "MujerReincorporada_Id");
            CreateIndex("dbo.MovimientoAfiliacions", "Contrato_Id");
            CreateIndex("dbo.MovimientoAfiliacions", "CodigoOcupacion_Id");
            CreateIndex("dbo.MovimientoAfiliacions", "CausaCambioPuestoTrabajo_Id");
            CreateIndex("dbo.MovimientoAfiliacions", "CategoriaConvenio_Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "TrabajadorExcedenteSectorIndustrial_Id", "dbo.TipoTrabajadorExcedenteSectorIndustrials", "Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "TrabajadorEnSituacionExclusionsocial_Id", "dbo.TiposituacionExclusionSocials", "Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "TipoSubcontratacionCesion_Id", "dbo.TipoSubcontratacions", "Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "TipoReduccionJornada_Id", "dbo.TipoReduccionJornadas", "Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "SituacionDesempleoContratacionCaracterEspecial_Id", "dbo.TipoRelacionLaboralCaracterEspecials", "Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "RegimenSS_Id", "dbo.Regimen", "Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "MujerReincorporada_Id", "dbo.TipoMujerReincorporadas", "Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "Contrato_Id", "dbo.Contratoes", "Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "CodigoOcupacion_Id", "dbo.Ocupacions", "Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "CausaCambioPuestoTrabajo_Id", "dbo.TipoCausaCambioPuestoTrabajoes", "Id");
            AddForeignKey("dbo.MovimientoAfiliacions", "CategoriaConvenio_Id", "dbo.Categorias", "Id");
        }
    }
}
