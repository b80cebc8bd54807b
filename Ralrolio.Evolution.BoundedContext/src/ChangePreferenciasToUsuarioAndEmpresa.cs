namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class ChangePreferenciasToUsuarioAndEmpresa : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ChangePreferenciasToUsuarioAndEmpresa));
        
        string IMigrationMetadata.Id
        {
            get { return "201702230820306_ChangePreferenciasToUsuarioAndEmpresa"; }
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
            AddColumn("dbo.RalrolioUsers", "Preferencia_Id", c => c.Int());
            AddColumn("dbo.Preferencias", "IdUsuario", c => c.Int(nullable: false));
            AddColumn("dbo.BaseCotizacions", "CoeficienteCotizacionLunesViernes", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.BaseCotizacions", "CoeficienteCotizacionLunesSabado", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosContratoes", "ContingenciasComunesImporteLimiteMinimo", c => c.Double(nullable: false));
            AddColumn("dbo.DatosContratoes", "ContingenciasComunesImporteLimiteMaximo", c => c.Double(nullable: false));
            AddColumn("dbo.DatosContratoes", "DesempleoImporteLimiteMinimo", c => c.Double(nullable: false));
            AddColumn("dbo.DatosContratoes", "DesempleoImporteLimiteMaximo", c => c.Double(nullable: false));
            AddColumn("dbo.DatosContratoes", "FormacionProfesionalImporteLimiteMinimo", c => c.Double(nullable: false));
            AddColumn("dbo.DatosContratoes", "FormacionProfesionalLimiteMaximo", c => c.Double(nullable: false));
            AddColumn("dbo.DatosContratoes", "FOGASAImporteLimiteMinimo", c => c.Double(nullable: false));
            AddColumn("dbo.DatosContratoes", "FOGASALimiteMaximo", c => c.Double(nullable: false));
            CreateIndex("dbo.RalrolioUsers", "Preferencia_Id");
            AddForeignKey("dbo.RalrolioUsers", "Preferencia_Id", "dbo.Preferencias", "Id");
            DropColumn("dbo.Preferencias", "CarpetaFicherosSolicitudSiltra");
            DropColumn("dbo.Preferencias", "CarpetaFicherosRecibidosSiltra");
            DropColumn("dbo.Preferencias", "CarpetaFicheros_RNT_RLC_DCL_Siltra");
            DropColumn("dbo.Preferencias", "CendarSeguros");
            DropColumn("dbo.Preferencias", "CendarAfiliacion");
            DropColumn("dbo.Preferencias", "CendarIT");
            DropColumn("dbo.Preferencias", "CendarConceptosRetributivos");
            DropColumn("dbo.ConfiguracionSeguridadSocials", "CoeficienteCotizacionLunesViernes");
            DropColumn("dbo.ConfiguracionSeguridadSocials", "CoeficienteCotizacionLunesSabado");
            DropColumn("dbo.DatosContratoes", "ImporteLimiteMinimo");
            DropColumn("dbo.DatosContratoes", "ImporteLimiteMaximo");

            this.Sql("update DatosAntiguedads set Discriminator='DatosAntiguedad' where Discriminator is null or Discriminator = '';");
        }

        public override void Down()
        {
            AddColumn("dbo.DatosContratoes", "ImporteLimiteMaximo", c => c.Double(nullable: false));
            AddColumn("dbo.DatosContratoes", "ImporteLimiteMinimo", c => c.Double(nullable: false));
            AddColumn("dbo.ConfiguracionSeguridadSocials", "CoeficienteCotizacionLunesSabado", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.ConfiguracionSeguridadSocials", "CoeficienteCotizacionLunesViernes", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.Preferencias", "CendarConceptosRetributivos", c => c.String());
            AddColumn("dbo.Preferencias", "CendarIT", c => c.String());
            AddColumn("dbo.Preferencias", "CendarAfiliacion", c => c.String());
            AddColumn("dbo.Preferencias", "CendarSeguros", c => c.String());
            AddColumn("dbo.Preferencias", "CarpetaFicheros_RNT_RLC_DCL_Siltra", c => c.String());
            AddColumn("dbo.Preferencias", "CarpetaFicherosRecibidosSiltra", c => c.String());
            AddColumn("dbo.Preferencias", "CarpetaFicherosSolicitudSiltra", c => c.String());
            DropForeignKey("dbo.RalrolioUsers", "Preferencia_Id", "dbo.Preferencias");
            DropIndex("dbo.RalrolioUsers", new[] { "Preferencia_Id" });
            DropColumn("dbo.DatosContratoes", "FOGASALimiteMaximo");
            DropColumn("dbo.DatosContratoes", "FOGASAImporteLimiteMinimo");
            DropColumn("dbo.DatosContratoes", "FormacionProfesionalLimiteMaximo");
            DropColumn("dbo.DatosContratoes", "FormacionProfesionalImporteLimiteMinimo");
            DropColumn("dbo.DatosContratoes", "DesempleoImporteLimiteMaximo");
            DropColumn("dbo.DatosContratoes", "DesempleoImporteLimiteMinimo");
            DropColumn("dbo.DatosContratoes", "ContingenciasComunesImporteLimiteMaximo");
            DropColumn("dbo.DatosContratoes", "ContingenciasComunesImporteLimiteMinimo");
            DropColumn("dbo.BaseCotizacions", "CoeficienteCotizacionLunesSabado");
            DropColumn("dbo.BaseCotizacions", "CoeficienteCotizacionLunesViernes");
            DropColumn("dbo.Preferencias", "IdUsuario");
            DropColumn("dbo.RalrolioUsers", "Preferencia_Id");
        }
    }
}
