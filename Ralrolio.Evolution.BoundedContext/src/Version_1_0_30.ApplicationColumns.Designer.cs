namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;

    public sealed partial class Version_1_0_30 : DbMigration, IMigrationMetadata
    {
        private static Func<ColumnBuilder, object> ApplicationActividadColumns = (c) => new 
            {
                ApplicationActividadId = c.Int(nullable: false, identity: true),
                Nombre = c.String(),
                DescripcionLarga = c.String(),
                UrlImagen = c.String(),
                OperadorInsercion = c.String(),
                OperadorActualizacion = c.String(),
                DescripcionHtml = c.String(),
                Otro = c.Int(nullable: false),
            };

        private static Func<ColumnBuilder, object> ApplicationColumns = (c) => new 
            {
                ApplicationId = c.Int(nullable: false, identity: true),
                Nombre = c.String(),
                DescripcionLarga = c.String(),
                InsertionTime = c.DateTime(),
                OperadorInsercion = c.String(),
                DescripcionHtml = c.String(),
                LastModifiedDate = c.DateTime(),
                OperadorActualizacion = c.String(),
                DeleteDate = c.DateTime(),
                OperadorEliminacion = c.String(),
                Otro = c.Int(nullable: false),
            };

        private static Func<ColumnBuilder, object> ApplicationServicioColumns = (c) => new 
            {
                ApplicationServicioId = c.Int(nullable: false, identity: true),
                Comentario = c.String(),
                Direccion = c.String(),
                HorarioAtencion = c.String(),
                Telefono = c.String(),
                Bibliografia = c.String(),
                Accesos = c.String(),
                SitioWeb = c.String(),
                OperadorInsercion = c.String(),
                OperadorActualizacion = c.String(),
                DescripcionHtml = c.String(),
                Otro = c.Int(nullable: false),
            };

        private static Func<ColumnBuilder, object> ApplicationTurnoColumns = (c) => new 
            {
                ApplicationTurnoId = c.Int(nullable: false, identity: true),
                Descripcion = c.String(),
                Codigo = c.String(),
                HorarioAtencion = c.String(),
                DescripcionHtml = c.String(),
                Otro = c.Int(nullable: false),
            };

        private static Func<ColumnBuilder, object> ApplicationTurnoDetalleColumns = (c) => new 
            {
                ApplicationTurnoDetalleId = c.Int(nullable: false, identity: true),
                Nombre = c.String(),
                FechaInicio = c.DateTime(nullable: false),
                FechaFin = c.DateTime(nullable: false),
                HoraInicio = c.DateTime(),
                HoraFin = c.DateTime(),
                DescripcionHtml = c.String(),
                Otro = c.Int(nullable: false),
            };

        private static Func<ColumnBuilder, object> LocacionColumns = (c) => new 
            {
                LocacionId = c.Int(nullable: false, identity: true),
                Pais = c.String(),
                Ciudad = c.String(),
                Direccion = c.String(),
                Comentario = c.String(),
                Moneda = c.String(),
                Telefono = c.String(),
                Bibliografia = c.String(),
                Accesos = c.String(),
                SitioWeb = c.String(),
                OperadorInsercion = c.String(),
                OperadorActualizacion = c.String(),
                DescripcionHtml = c.String(),
                Otro = c.Int(nullable: false),
            };
    }
}
