namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Resources;
    
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Initial));
        
        string IMigrationMetadata.Id
        {
            get { return "201602011705498_Initial"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private static object ApplicationSettingColumns(ColumnBuilder c)
        {
            return new {
                ID = c.Int(nullable: false, identity: true),
                Provider = c.String(),
                Key = c.String(),
                Value = c.String(),
                ComputerNameActualizacion = c.String(),
                AplicacionActualizacion = c.String(),
                ComputerNameCreacion = c.String(),
                AplicacionCreacion = c.String(),
                TabNumActualizacion = c.Int(nullable: false),
                TabNumCreacion = c.Int(),
                EmpCodCreacion = c.Int(),
                EmpCodActualizacion = c.Int(),
            };
        }

        private static object ClientColumns(ColumnBuilder c)
        {
            return new {
                ID = c.Int(nullable: false, identity: true),
                Key = c.String(),
                Identificador = c.Guid(nullable: false),
                UtcActualizacion = c.Binary(),
                Nombre = c.String(),
                EmpCod = c.Int(nullable: false),
                EmpRifPadre = c.Int(),
            };
        }

        private static object LiquidacionTipoTiposTablasColumns(ColumnBuilder c)
        {
            return new {
                ID = c.Int(nullable: false, identity: true),
                Nombre = c.String(),
                DescLarga = c.String(),
                EsIndefinido = c.Boolean(nullable: false),
                Status = c.Int(nullable: false),
            };
        }

        private static object TiposTablasColumns(ColumnBuilder c)
        {
            return new {
                ID = c.Int(nullable: false, identity: true),
                Nombre = c.String(),
                Tipo = c.String(),
                DescLarga = c.String(),
                LicenciaPath = c.String(),
                Mensaje = c.String(),
                EsIndefinido = c.Boolean(nullable: false),
                Status = c.Int(nullable: false),
                AñosPrestacionFuturos = c.Int(),
            };
        }

        private static object VersionTablasColumns(ColumnBuilder c)
        {
            return new {
                ID = c.Int(nullable: false, identity: true),
                Nombre = c.String(),
                Tipo = c.String(),
                DescLarga = c.String(),
                Desde = c.DateTime(),
                Hasta = c.DateTime(),
                EsIndefinido = c.Boolean(nullable: false),
                CalendarioPath = c.String(),
                Tag = c.String(),
                Gaceta = c.String(),
                Year = c.String(),
                Status = c.Int(nullable: false),
                UsuarioCreacionID = c.Int(),
                UsuarioActualizacionID = c.Int(),
                DiasHabilesPagoUtilidades = c.Int(),
                MesesPendienteUtilidades = c.Int(),
            };
        }

        private static object UsuarioColumns(ColumnBuilder c)
        {
            return new {
                ID = c.Int(nullable: false, identity: true),
                Nombre = c.String(),
                Descripcion = c.String(),
                Status = c.Int(nullable: false),
                UsuarioCreacionID = c.Int(),
            };
        }
    }
}
