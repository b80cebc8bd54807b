namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Initial));
        
        string IMigrationMetadata.Id
        {
            get { return "202401120204120_Initial"; }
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
                "Laboral.Dotacion",
                c => new
                    {
                        Id_Dotacion = c.Int(nullable: false, identity: true),
                        Tx_Descripcion = c.String(),
                        Id_Empleado = c.Int(nullable: false),
                        Id_Empleado_Creacion = c.Int(),
                        Id_Empleado_Modificacion = c.Int(),
                    })
                .PrimaryKey(t => t.Id_Dotacion);
            
            CreateTable(
                "Laboral.Cargo_Organico_Aprueba",
                c => new
                    {
                        Id_Cargo_Organico_Aprueba = c.Int(nullable: false, identity: true),
                        Id_Cargo_Organico = c.Int(nullable: false),
                        Id_Tipo_Descriptor = c.Int(nullable: false),
                        Id_Aprueba = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id_Cargo_Organico_Aprueba);
            
            CreateTable(
                "Laboral.Empleado_Recibio_Dotacion",
                c => new
                    {
                        Id_Empleado_Recibio_Dotacion = c.Int(nullable: false, identity: true),
                        Id_Empleado = c.Int(nullable: false),
                        Id_Dotacion = c.Int(nullable: false),
                        Id_Empleado_Creacion = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id_Empleado_Recibio_Dotacion);
            
            CreateTable(
                "Laboral.Cargo_Organico_Grupo_Ocupacional",
                c => new
                    {
                        Id_Cargo_Organico_Grupo_Ocupacional = c.Int(nullable: false, identity: true),
                        Id_Grupo_Ocupacional = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id_Cargo_Organico_Grupo_Ocupacional);
            
            CreateTable(
                "Laboral.Cargo_Organico",
                c => new
                    {
                        Id_Cargo_Organico = c.Int(nullable: false, identity: true),
                        Vl_Nivel_Minimo_Organico = c.Int(),
                        Vl_Nivel_Maximo_Organico = c.Int(),
                        Vl_Numero_Posiciones_Organico = c.Int(),
                        Tx_Codigo_Cargo = c.String(),
                        Bl_Requiere_Aprobacion_Vacaciones = c.Boolean(nullable: false),
                        Bl_Requiere_Aprobacion_Licencia_Maternidad_Paternidad = c.Boolean(nullable: false),
                        Bl_Requiere_Aprobacion_Horas_Extra = c.Boolean(nullable: false),
                        Bl_Requiere_Aprobacion_Permisos = c.Boolean(nullable: false),
                        Bl_Requiere_Aprobacion_Licencia_Luto = c.Boolean(nullable: false),
                        Bl_Requiere_Aprobacion_Horarios_Sin_Marcacion = c.Boolean(nullable: false),
                        Bl_Requiere_Aprobacion_Incapacidad = c.Boolean(nullable: false),
                        Bl_Requiere_Aprobacion_Novedades_No_Remunerada = c.Boolean(nullable: false),
                        Vl_Jornada_Laboral_Semanal = c.Int(),
                        Fc_Creacion = c.DateTime(),
                        Bl_Estado = c.Boolean(nullable: false),
                        Bl_Requiere_Aprobacion_Radicar_Novedades_Mi_Equipo = c.Boolean(nullable: false),
                        Vl_Horas_Para_Calcular_Locacion_Cargo = c.Double(nullable: false),
                        Bl_Requiere_Aprobacion_Actualizar_InformacionBasica = c.Boolean(nullable: false),
                        Tx_Nombre_Cargo = c.String(),
                        Fc_Modificacion = c.DateTime(),
                        Tx_Codigo_Cargo_Label_Comprobante = c.String(),
                        Fc_Inactivacion = c.DateTime(),
                        Tx_Descripcion_Cargo = c.String(),
                        Bl_Requiere_Aprobacion_Actualizar_InformacionBasica_Jefe = c.Boolean(nullable: false),
                        Bl_Cargo_Jefe = c.Boolean(nullable: false),
                        Bl_Cargo_Critico = c.Boolean(nullable: false),
                        Tx_Observacion = c.String(),
                        Id_Entidad = c.Int(nullable: false),
                        Vl_Numero_Posiciones_Ocupadas_Organico = c.Int(),
                        Vl_Numero_Posiciones_Libres_Organico = c.Int(),
                        Id_Tipo_Cargo = c.Int(),
                        Id_Tipo_Funcion = c.Int(),
                        Id_Tipo_Ascenso = c.Int(),
                        Id_Empleado_Temporal = c.Int(),
                        Id_Ente = c.Int(),
                        Id_Grupo_Ocupacional = c.Int(),
                        Id_Empleado_Libre_Nombramiento = c.Int(),
                        Id_Empleado_Creacion = c.Int(),
                        Id_Tercero = c.Int(),
                        Id_Cargo_Superior = c.Int(),
                        Id_Cargo_Superior_Aprueba = c.Int(),
                        Id_Empleado_Actualizacion = c.Int(),
                    })
                .PrimaryKey(t => t.Id_Cargo_Organico);
            
            CreateTable(
                "Laboral.Cargo_Organico_Tipo_Funcion",
                c => new
                    {
                        Id_Cargo_Organico_Tipo_Funcion = c.Int(nullable: false, identity: true),
                        Id_Cargo_Organico = c.Int(nullable: false),
                        Id_Tipo_Funcion = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id_Cargo_Organico_Tipo_Funcion);
            
            CreateTable(
                "Laboral.Cargo_Organico_Tipo_Ascenso",
                c => new
                    {
                        Id_Cargo_Organico_Tipo_Ascenso = c.Int(nullable: false, identity: true),
                        Id_Cargo_Organico = c.Int(nullable: false),
                        Id_Tipo_Ascenso = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id_Cargo_Organico_Tipo_Ascenso);
            
            CreateTable(
                "Laboral.Cargo_Organico_Ente",
                c => new
                    {
                        Id_Cargo_Organico_Ente = c.Int(nullable: false, identity: true),
                        Id_Cargo_Organico = c.Int(nullable: false),
                        Id_Ente = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id_Cargo_Organico_Ente);
            
            CreateTable(
                "Laboral.Cargo_Organico_Tercero",
                c => new
                    {
                        Id_Cargo_Organico_Tercero = c.Int(nullable: false, identity: true),
                        Id_Cargo_Organico = c.Int(nullable: false),
                        Id_Tercero = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id_Cargo_Organico_Tercero);
            
            CreateTable(
                "Laboral.Tipo_Cargo",
                c => new
                    {
                        Id_Tipo_Cargo = c.Int(nullable: false, identity: true),
                        Tx_Nombre_Tipo_Cargo = c.String(),
                        Id_Entidad = c.Int(nullable: false),
                        Id_Empleado_Creacion = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id_Tipo_Cargo);
            
            CreateTable(
                "Laboral.Cargo_Organico_Nivel_Seccion",
                c => new
                    {
                        Id_Cargo_Organico_Nivel_Seccion = c.Int(nullable: false, identity: true),
                        Id_Cargo_Organico = c.Int(nullable: false),
                        Id_Nivel_Seccion = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id_Cargo_Organico_Nivel_Seccion);
            
            CreateTable(
                "Laboral.Cargo_Organico_Entidad",
                c => new
                    {
                        Id_Cargo_Organico_Entidad = c.Int(nullable: false, identity: true),
                        Id_Cargo_Organico = c.Int(nullable: false),
                        Id_Entidad = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id_Cargo_Organico_Entidad);
            
        }
        
        public override void Down()
        {
            DropTable("Laboral.Cargo_Organico_Entidad");
            DropTable("Laboral.Cargo_Organico_Nivel_Seccion");
            DropTable("Laboral.Tipo_Cargo");
            DropTable("Laboral.Cargo_Organico_Tercero");
            DropTable("Laboral.Cargo_Organico_Ente");
            DropTable("Laboral.Cargo_Organico_Tipo_Ascenso");
            DropTable("Laboral.Cargo_Organico_Tipo_Funcion");
            DropTable("Laboral.Cargo_Organico");
            DropTable("Laboral.Cargo_Organico_Grupo_Ocupacional");
            DropTable("Laboral.Empleado_Recibio_Dotacion");
            DropTable("Laboral.Cargo_Organico_Aprueba");
            DropTable("Laboral.Dotacion");
        }
    }
}
