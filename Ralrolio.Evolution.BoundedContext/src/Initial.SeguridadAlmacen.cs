namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "Seguridad.Almacen",
                c => new
                    {
                        AlmacenId = c.Int(nullable: false, identity: true),
                        PuntoVentaId = c.Int(nullable: false),
                        PuntoAlmacenId = c.Int(nullable: false),
                        Descripcion = c.String(),
                        AlmacenPrincipal = c.Int(nullable: false),
                        AlmacenTecnico = c.Int(nullable: false),
                        SistemaId = c.Int(nullable: false),
                        SPuntoAlmacenId = c.Int(),
                        Estado = c.Int(nullable: false),
                        UsuarioCreador = c.String(),
                        FechaCreacion = c.DateTime(nullable: false),
                        UsuarioModificador = c.String(),
                        FechaModificacion = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.AlmacenId);
            
            CreateTable(
                "Seguridad.AlmacenDetalle",
                c => new
                    {
                        AlmacenId = c.Int(nullable: false),
                        Codigo = c.String(nullable: false, maxLength: 128),
                        Descripcion = c.String(),
                        Valor = c.String(),
                    })
                .PrimaryKey(t => new { t.AlmacenId, t.Codigo });
            
            CreateTable(
                "Seguridad.AplicacionDets",
                c => new
                    {
                        AplicacionDetId = c.Int(nullable: false, identity: true),
                        AplicacionId = c.Int(nullable: false),
                        EmpresaId = c.Int(),
                        SucursalId = c.Int(),
                        PuntoVentaId = c.Int(),
                        CargoId = c.Int(),
                        EmpleadoId = c.Int(),
                        Inicio = c.DateTime(nullable: false),
                        Fin = c.DateTime(nullable: false),
                        UsuarioAltaId = c.Int(nullable: false),
                        FechaAltaUTC = c.DateTime(nullable: false),
                        UsuarioBajaId = c.Int(),
                        FechaBajaUTC = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.AplicacionDetId);
            
            CreateTable(
                "Seguridad.Aplicacions",
                c => new
                    {
                        AplicacionId = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                    })
                .PrimaryKey(t => t.AplicacionId);
            
            CreateTable(
                "Seguridad.Aprobador",
                c => new
                    {
                        AprobadorId = c.Int(nullable: false, identity: true),
                        DocumentoTipo = c.String(),
                        PuntoEmisionId = c.Int(nullable: false),
                        DefinicionId = c.Int(nullable: false),
                        SucursalId = c.Int(nullable: false),
                        PuntoVentaId = c.Int(nullable: false),
                        EmpleadoId = c.Int(),
                        CargoId = c.Int(),
                        Aprobado = c.Boolean(nullable: false),
                        Secuencia = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AprobadorId);
            
            CreateTable(
                "Seguridad.AuditoriaUuid",
                c => new
                    {
                        AuditoriaUuidId = c.Int(nullable: false, identity: true),
                        UuidGenerado = c.Boolean(nullable: false),
                        EmpresaId = c.Int(nullable: false),
                        SucursalId = c.Int(nullable: false),
                        PuntoVentaId = c.Int(nullable: false),
                        DocumentoTipo = c.String(),
                        Modulo = c.String(),
                        Numero = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AuditoriaUuidId);
            
            CreateTable(
                "Command.BDEmpleado",
                c => new
                    {
                        Cedula = c.String(nullable: false, maxLength: 128),
                        Nombre = c.String(nullable: false, maxLength: 128),
                        EstadoReplica = c.Int(nullable: false),
                        MensajeError = c.String(maxLength: 128),
                        SendServiceName = c.String(nullable: false, maxLength: 128),
                        RcvServiceName = c.String(maxLength: 128),
                        PrimaryOperationReq = c.String(nullable: false, maxLength: 25),
                        SecondaryOperationReq = c.String(maxLength: 25),
                        PrimaryOperationRsp = c.String(nullable: false, maxLength: 25),
                        SecondaryOperationRsp = c.String(maxLength: 25),
                        PrimaryIdentifierReq = c.String(nullable: false, maxLength: 100),
                        SecondaryIdentifierReq = c.String(maxLength: 100),
                        PrimaryIdentifierRsp = c.String(nullable: false, maxLength: 100),
                        SecondaryIdentifierRsp = c.String(maxLength: 100),
                        TableReference = c.String(nullable: false, maxLength: 100),
                        Element = c.String(nullable: false, maxLength: 100),
                        PrimaryValue = c.String(nullable: false, maxLength: 100),
                        SecondaryValue = c.String(maxLength: 100),
                        Firma = c.String(nullable: false, maxLength: 100),
                        IpDispositivo = c.String(nullable: false, maxLength: 100),
                        AplicacionId = c.Int(nullable: false),
                        EmpresaId = c.Int(nullable: false),
                        SucursalId = c.Int(nullable: false),
                        PuntoVentaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Cedula);
            
        }
        
        public override void Down()
        {
        }
    }
}
