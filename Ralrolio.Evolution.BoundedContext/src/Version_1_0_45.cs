namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_0_45 : DbMigration, IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(Version_1_0_45));
        
        string IMigrationMetadata.Id
        {
            get { return "201806270854001_Version_1_0_45"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.DBAs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        BasePrestacionDesempleo = c.String(maxLength: 450),
                        TipoDePrestacionDesempleo = c.String(maxLength: 20),
                        TipoAportacionDesempleo = c.Int(nullable: false),
                        TipoBasePatrDesempleoGarantia = c.Int(nullable: false),
                        BasePatronalDesempleo = c.Decimal(nullable: false, precision: 18, scale: 4),
                        BasePatronalDesGarantia = c.Decimal(nullable: false, precision: 18, scale: 4),
                        TipoDePrestacionTrasladada = c.Int(nullable: false),
                        BaseDrTrasladada_Siprocese3 = c.String(maxLength: 20),
                        PagaPatronal = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.FDIs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        IdentificadorFDI = c.Int(nullable: false),
                        IdentificadorDatosTrabajadorFDI = c.Int(nullable: false),
                        IdentificadorEmpresa = c.Int(nullable: false),
                        NumeroRefPeriodoIT = c.Int(nullable: false),
                        NIF = c.String(maxLength: 12, fixedLength: true),
                        NombreRazon = c.String(maxLength: 40, fixedLength: true),
                        DatosTrabajador_Id = c.Int(),
                        IdentificadorEmpresa_Id = c.Int(),
                        VariacionPeriodoIT_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DatosTrabajadorFDIs", t => t.DatosTrabajador_Id)
                .ForeignKey("dbo.EMPs", t => t.IdentificadorEmpresa_Id)
                .ForeignKey("dbo.VariacionesPeridoIT", t => t.VariacionPeriodoIT_Id)
                .Index(t => t.DatosTrabajador_Id)
                .Index(t => t.IdentificadorEmpresa_Id)
                .Index(t => t.VariacionPeriodoIT_Id);
            
            CreateTable(
                "dbo.DatosTrabajadorFDIs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        IdentificadorDatosTrabajadorFDI = c.Int(nullable: false),
                        Texto_Id = c.Int(),
                        Trabajador_Id = c.Int(),
                        OtrosDatosParte_Id = c.Int(),
                        DatosIncapacidadTemporal_Id = c.Int(),
                        DatosMaternidadPaternidad_Id = c.Int(),
                        OtrosDatosIT_Id = c.Int(),
                        Domicilio_Id = c.Int(),
                        LocalidadDomicilio_Id = c.Int(),
                        DatosEconomicos_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DECs", t => t.DatosEconomicos_Id)
                .ForeignKey("dbo.DITs", t => t.DatosIncapacidadTemporal_Id)
                .ForeignKey("dbo.DMPs", t => t.DatosMaternidadPaternidad_Id)
                .ForeignKey("dbo.DOMs", t => t.Domicilio_Id)
                .ForeignKey("dbo.LDDs", t => t.LocalidadDomicilio_Id)
                .ForeignKey("dbo.ODIs", t => t.OtrosDatosIT_Id)
                .ForeignKey("dbo.ODPs", t => t.OtrosDatosParte_Id)
                .ForeignKey("dbo.TXTs", t => t.Texto_Id)
                .ForeignKey("dbo.TRAs", t => t.Trabajador_Id)
                .Index(t => t.DatosEconomicos_Id)
                .Index(t => t.DatosIncapacidadTemporal_Id)
                .Index(t => t.DatosMaternidadPaternidad_Id)
                .Index(t => t.Domicilio_Id)
                .Index(t => t.LocalidadDomicilio_Id)
                .Index(t => t.OtrosDatosIT_Id)
                .Index(t => t.OtrosDatosParte_Id)
                .Index(t => t.Texto_Id)
                .Index(t => t.Trabajador_Id);
            
            CreateTable(
                "dbo.BMPs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        DatosTrabajadorFDI_Id = c.Int(nullable: false),
                        FechaEfectosBMP = c.String(maxLength: 8, fixedLength: true),
                        ValorBMP = c.Decimal(nullable: false, precision: 18, scale: 4),
                        TipoBMP = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NumeroReguladorBMP = c.String(maxLength: 11, fixedLength: true),
                        Operacion = c.Int(nullable: false),
                        FechaMaximaActualBMP = c.String(maxLength: 8, fixedLength: true),
                        FechaFinPrestacion = c.String(maxLength: 8, fixedLength: true),
                        ClaveSeguridadActualBMP = c.String(maxLength: 12, fixedLength: true),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DatosTrabajadorFDIs", t => t.DatosTrabajadorFDI_Id, cascadeDelete: true)
                .Index(t => t.DatosTrabajadorFDI_Id);
            
            CreateTable(
                "dbo.DECs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ContingenciaCobertura = c.Int(nullable: false),
                        BPIndefinidoAp = c.Decimal(nullable: false, precision: 18, scale: 4),
                        BPEventualidad = c.Decimal(nullable: false, precision: 18, scale: 4),
                        DEAutonomos = c.Decimal(nullable: false, precision: 18, scale: 4),
                        DiasSalarioMesAnterior = c.Int(nullable: false),
                        BaseEventualidadAj = c.Decimal(nullable: false, precision: 18, scale: 4),
                        BaseDesemplomMesAnterior = c.Decimal(nullable: false, precision: 18, scale: 4),
                        BaseDesempleoMesAnteriorAj = c.Decimal(nullable: false, precision: 18, scale: 4),
                        DatosTrabajadorFDI_Id = c.Int(nullable: false),
                        PagaDelegada = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.DITs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ContingenciaIniProceso = c.Int(nullable: false),
                        FechaBajaLaboralIT = c.String(maxLength: 8, fixedLength: true),
                        FechaAltaLaboralIT = c.String(maxLength: 8, fixedLength: true),
                        FechaControl = c.String(maxLength: 8, fixedLength: true),
                        Porcentaje = c.Int(nullable: false),
                        FechaInicialPeriodo = c.String(maxLength: 8, fixedLength: true),
                        FechaFinalPeriodo = c.String(maxLength: 8, fixedLength: true),
                        FechaSiguientePeriodo = c.String(maxLength: 8, fixedLength: true),
                        ComplementoCP = c.Boolean(nullable: false),
                        FechaTopeCobranzaCompCP = c.String(maxLength: 8, fixedLength: true),
                        FechaBajaLaboralOrigen = c.String(maxLength: 8, fixedLength: true),
                        DatosTrabajadorFDI_Id = c.Int(nullable: false),
                        IncapacidadLargaDuracion = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.DMPs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        TipoProceso = c.Int(nullable: false),
                        FechaNacimientoMenor = c.String(maxLength: 8, fixedLength: true),
                        FechaMaximaPrestacion = c.String(maxLength: 8, fixedLength: true),
                        FechaFinPrestacion = c.String(maxLength: 8, fixedLength: true),
                        FechaInicioBase = c.String(maxLength: 8, fixedLength: true),
                        FechaFinBase = c.String(maxLength: 8, fixedLength: true),
                        Cobrado = c.Boolean(nullable: false),
                        Mantiene = c.String(maxLength: 8, fixedLength: true),
                        SituacionLaboral = c.Int(nullable: false),
                        DatosTrabajadorFDI_Id = c.Int(nullable: false),
                        BeneficioTrasladado = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ODIs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        RiesgoEmbarazada = c.Int(nullable: false),
                        HorasTrabajadas = c.Int(nullable: false),
                        HorasAnteriores = c.Decimal(nullable: false, precision: 18, scale: 4),
                        DatosTrabajadorFDI_Id = c.Int(nullable: false),
                        TipoNormalizadoParcialidad = c.Int(nullable: false),
                        NumeroERE_Siprocese2 = c.String(maxLength: 15),
                        IndicacionERE = c.Int(nullable: false),
                        NumeroHuelga = c.String(maxLength: 20),
                        DatosInformativos = c.Int(nullable: false),
                        OcupacionCNO_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CodigoCNOes", t => t.OcupacionCNO_Id)
                .Index(t => t.OcupacionCNO_Id);
            
            CreateTable(
                "dbo.ODPs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        PaisNacimientoMenor = c.Int(nullable: false),
                        FechaInicioSubsSuspendida = c.String(maxLength: 8, fixedLength: true),
                        FechaFinSubsSuspendida = c.String(maxLength: 8, fixedLength: true),
                        TipoJornadaRiesgoRepercute = c.Int(nullable: false),
                        DatosTrabajadorFDI_Id = c.Int(nullable: false),
                        MotivoParcialidad = c.Int(nullable: false),
                        NumeroERE_CodigoProceso57 = c.String(maxLength: 15),
                        SituacionLaboralContrato = c.Int(nullable: false),
                        FechaBajaLaboralCartas = c.String(maxLength: 8, fixedLength: true),
                        FechaAltaLaboralCartas = c.String(maxLength: 8, fixedLength: true),
                        Origen = c.Boolean(nullable: false),
                        FechaPrimeraBajaOrigen = c.String(maxLength: 8, fixedLength: true),
                        NumeroHorasJornadaAnterior = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.TXTs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Usuario = c.String(maxLength: 20),
                        Operacion = c.String(maxLength: 20),
                        FechaOperacionComprimida = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.DatosTrabajadorAFIs", "DatosBasesAdicionales_Id", c => c.Int());
            AddColumn("dbo.VariacionesDiaYHora", "NumeroERE", c => c.String(maxLength: 15));
            CreateIndex("dbo.DatosTrabajadorAFIs", "DatosBasesAdicionales_Id");
            AddForeignKey("dbo.DatosTrabajadorAFIs", "DatosBasesAdicionales_Id", "dbo.DBAs", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.FDIs", "VariacionPeriodoIT_Id", "dbo.VariacionesPeridoIT");
            DropForeignKey("dbo.FDIs", "IdentificadorEmpresa_Id", "dbo.EMPs");
            DropForeignKey("dbo.FDIs", "DatosTrabajador_Id", "dbo.DatosTrabajadorFDIs");
            DropForeignKey("dbo.DatosTrabajadorFDIs", "Trabajador_Id", "dbo.TRAs");
            DropForeignKey("dbo.DatosTrabajadorFDIs", "Texto_Id", "dbo.TXTs");
            DropForeignKey("dbo.DatosTrabajadorFDIs", "OtrosDatosParte_Id", "dbo.ODPs");
            DropForeignKey("dbo.DatosTrabajadorFDIs", "OtrosDatosIT_Id", "dbo.ODIs");
            DropForeignKey("dbo.ODIs", "OcupacionCNO_Id", "dbo.CodigoCNOes");
            DropForeignKey("dbo.DatosTrabajadorFDIs", "LocalidadDomicilio_Id", "dbo.LDDs");
            DropForeignKey("dbo.DatosTrabajadorFDIs", "Domicilio_Id", "dbo.DOMs");
            DropForeignKey("dbo.DatosTrabajadorFDIs", "DatosMaternidadPaternidad_Id", "dbo.DMPs");
            DropForeignKey("dbo.DatosTrabajadorFDIs", "DatosIncapacidadTemporal_Id", "dbo.DITs");
            DropForeignKey("dbo.DatosTrabajadorFDIs", "DatosEconomicos_Id", "dbo.DECs");
            DropForeignKey("dbo.BMPs", "DatosTrabajadorFDI_Id", "dbo.DatosTrabajadorFDIs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "DatosBasesAdicionales_Id", "dbo.DBAs");
            DropIndex("dbo.ODIs", new[] { "OcupacionCNO_Id" });
            DropIndex("dbo.BMPs", new[] { "DatosTrabajadorFDI_Id" });
            DropIndex("dbo.DatosTrabajadorFDIs", new[] { "Trabajador_Id" });
            DropIndex("dbo.DatosTrabajadorFDIs", new[] { "Texto_Id" });
            DropIndex("dbo.DatosTrabajadorFDIs", new[] { "OtrosDatosParte_Id" });
            DropIndex("dbo.DatosTrabajadorFDIs", new[] { "OtrosDatosIT_Id" });
            DropIndex("dbo.DatosTrabajadorFDIs", new[] { "LocalidadDomicilio_Id" });
            DropIndex("dbo.DatosTrabajadorFDIs", new[] { "Domicilio_Id" });
            DropIndex("dbo.DatosTrabajadorFDIs", new[] { "DatosMaternidadPaternidad_Id" });
            DropIndex("dbo.DatosTrabajadorFDIs", new[] { "DatosIncapacidadTemporal_Id" });
            DropIndex("dbo.DatosTrabajadorFDIs", new[] { "DatosEconomicos_Id" });
            DropIndex("dbo.FDIs", new[] { "VariacionPeriodoIT_Id" });
            DropIndex("dbo.FDIs", new[] { "IdentificadorEmpresa_Id" });
            DropIndex("dbo.FDIs", new[] { "DatosTrabajador_Id" });
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "DatosBasesAdicionales_Id" });
            DropColumn("dbo.VariacionesDiaYHora", "NumeroERE");
            DropColumn("dbo.DatosTrabajadorAFIs", "DatosBasesAdicionales_Id");
            DropTable("dbo.TXTs");
            DropTable("dbo.ODPs");
            DropTable("dbo.ODIs");
            DropTable("dbo.DMPs");
            DropTable("dbo.DITs");
            DropTable("dbo.DECs");
            DropTable("dbo.BMPs");
            DropTable("dbo.DatosTrabajadorFDIs");
            DropTable("dbo.FDIs");
            DropTable("dbo.DBAs");
        }
    }
}
