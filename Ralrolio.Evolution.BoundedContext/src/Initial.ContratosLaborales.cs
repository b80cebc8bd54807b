namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public partial class Initial : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Lab_ContratoLaboralBase",
                c => new
                    {
                        ContratoLaboralBaseId = c.Int(nullable: false, identity: true),
                        CodigoContratoLaboralBase = c.String(),
                        Descripcion = c.String(),
                        Activo = c.Boolean(nullable: false),
                        DescripcionDetallada = c.String(),
                        JustificacionContratacion = c.String(),
                        DuracionContrato = c.String(),
                        DuracionPeriodoPrueba = c.String(),
                        BaseLegal = c.String(),
                        AutonomiaTemporal = c.Boolean(nullable: false),
                        ModeloJornada = c.String(),
                        CondicionesEspecialesTrabajo = c.String(),
                        FechaInicioVigencia = c.DateTime(),
                        EsConvenioMultiservicio = c.Boolean(nullable: false),
                        EsServicioTemporal = c.Boolean(nullable: false),
                        NumeroHorasSemanales = c.Int(nullable: false),
                        LibroReclamaciones = c.String(),
                        MedioSolicitarInformacion = c.String(),
                        ReferenciaLegalDocumentacion = c.String(),
                        IntegridadTrabajoNoDiscriminacion = c.String(),
                        EmpresaId = c.Int(nullable: false),
                        LeyAutonomiaTemporalId = c.Int(),
                        ConvenioMultiservicioId = c.Int(),
                        ServicioTemporalId = c.Int(),
                        TipoContratoId = c.Int(),
                        TipoJornadaTrabajoId = c.Int(),
                    })
                .PrimaryKey(t => t.ContratoLaboralBaseId);
            
            CreateTable(
                "dbo.Lab_TipoAhorroContrato",
                c => new
                    {
                        TipoAhorroContratoId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        Observacion = c.String(),
                        EmpresaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipoAhorroContratoId);
            
            CreateTable(
                "dbo.Lab_TipoContrato",
                c => new
                    {
                        TipoContratoId = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        Activo = c.Boolean(nullable: false),
                        CumplimientoInformacionMinimaRequerida = c.Boolean(nullable: false),
                        RequiereExpediente = c.Boolean(nullable: false),
                        RequiereFirma = c.Boolean(nullable: false),
                        EmpresaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipoContratoId);
            
            CreateTable(
                "dbo.Lab_TipoTiempoTemporal",
                c => new
                    {
                        TipoTiempoTemporalId = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        Activo = c.Boolean(nullable: false),
                        EmpresaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipoTiempoTemporalId);
            
            CreateTable(
                "dbo.Lab_TipoJornadaTrabajo",
                c => new
                    {
                        TipoJornadaTrabajoId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        Activo = c.Boolean(nullable: false),
                        EmpresaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipoJornadaTrabajoId);
            
            CreateTable(
                "dbo.Lab_ConvenioMultiservicio",
                c => new
                    {
                        ConvenioMultiservicioId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        EmpresaId = c.Int(nullable: false),
                        ContratoLaboralBaseCaracteristicaId = c.Int(),
                    })
                .PrimaryKey(t => t.ConvenioMultiservicioId);
            
            CreateTable(
                "dbo.Lab_ServicioTemporal",
                c => new
                    {
                        ServicioTemporalId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        CantidadUnidadTiempoMaximo = c.Long(nullable: false),
                        Descripcion = c.String(),
                        CantidadUnidadTiempoMinimo = c.Int(nullable: false),
                        Observacion = c.String(),
                        EmpresaId = c.Int(nullable: false),
                        TipoTiempoTemporalId = c.Int(),
                    })
                .PrimaryKey(t => t.ServicioTemporalId);
            
            CreateTable(
                "dbo.Lab_ContratoLaboralBaseCaracteristica",
                c => new
                    {
                        ContratoLaboralBaseCaracteristicaId = c.Int(nullable: false, identity: true),
                        CantidadNumeroVecesMaximoPermitido = c.String(),
                        DetallePermitido = c.String(),
                        OrdenPriorizacion = c.Int(nullable: false),
                        PeriodoVigenciaPermitida = c.String(),
                        Activo = c.Boolean(nullable: false),
                        EsPrioritario = c.Boolean(nullable: false),
                        Observacion = c.String(),
                        EmpresaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ContratoLaboralBaseCaracteristicaId);
            
            CreateTable(
                "dbo.Lab_TiempoAhorroPorContrato",
                c => new
                    {
                        TiempoAhorroPorContratoId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        EmpresaId = c.Int(nullable: false),
                        TipoAhorroContratoId = c.Int(),
                    })
                .PrimaryKey(t => t.TiempoAhorroPorContratoId);
            
            CreateTable(
                "dbo.Fac_PuntoCaracteristica",
                c => new
                    {
                        PuntoCaracteristicaId = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        EmpresaId = c.Int(nullable: false),
                        ContratoLaboralBaseId = c.Int(),
                    })
                .PrimaryKey(t => t.PuntoCaracteristicaId);
        }
        
        public override void Down()
        {
            DropTable("dbo.Fac_PuntoCaracteristica");
            DropTable("dbo.Lab_TiempoAhorroPorContrato");
            DropTable("dbo.Lab_ContratoLaboralBaseCaracteristica");
            DropTable("dbo.Lab_ServicioTemporal");
            DropTable("dbo.Lab_ConvenioMultiservicio");
            DropTable("dbo.Lab_TipoJornadaTrabajo");
            DropTable("dbo.Lab_TipoTiempoTemporal");
            DropTable("dbo.Lab_TipoContrato");
            DropTable("dbo.Lab_TipoAhorroContrato");
            DropTable("dbo.Lab_ContratoLaboralBase");
        }
    }
}
