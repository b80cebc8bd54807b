namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class AddEnlaceContableYEmpleadosHogar : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddEnlaceContableYEmpleadosHogar));
        
        string IMigrationMetadata.Id
        {
            get { return "201709271602069_AddEnlaceContableYEmpleadosHogar"; }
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
            DropForeignKey("dbo.ConfiguracionConceptoSalarialCuentaContables", "Disenyo_Id", "dbo.Disenyoes");
            DropForeignKey("dbo.CuentaContableLaborals", "Disenyo_Id", "dbo.Disenyoes");
            DropIndex("dbo.ConfiguracionConceptoSalarialCuentaContables", new[] { "Disenyo_Id" });
            DropIndex("dbo.CuentaContableLaborals", new[] { "Disenyo_Id" });
            CreateTable(
                "dbo.RegistroRetencions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        Debe = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Haber = c.Decimal(nullable: false, precision: 18, scale: 4),
                        BaseImponible = c.Decimal(nullable: false, precision: 18, scale: 4),
                        BaseImponibleLocal = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Porcentaje = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Coeficiente = c.Decimal(nullable: false, precision: 18, scale: 4),
                        CoeficienteAUtilizar = c.Decimal(nullable: false, precision: 18, scale: 4),
                        CoeficienteGeneral = c.Decimal(nullable: false, precision: 18, scale: 4),
                        IvaAgencia = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NumeroOrdenAsiento = c.Int(nullable: false),
                        ClaveRetencion_Id = c.Int(),
                        SubclaveRetencion_Id = c.Int(),
                        AsientoContable_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ClaveRetencions", t => t.ClaveRetencion_Id)
                .ForeignKey("dbo.SubclaveRetencions", t => t.SubclaveRetencion_Id)
                .ForeignKey("dbo.AsientoContables", t => t.AsientoContable_Id)
                .Index(t => t.ClaveRetencion_Id)
                .Index(t => t.SubclaveRetencion_Id)
                .Index(t => t.AsientoContable_Id);
            
            CreateTable(
                "dbo.LimiteRegimenEmpleadosHogars",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FactorValoracionAlojamiento = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LimiteCotizacionDesempleoGarantia = c.Decimal(nullable: false, precision: 18, scale: 4),
                        LimiteCotizacionDesempleoReducido = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Mes = c.Int(nullable: false),
                        Anyo = c.Int(nullable: false),
                        Regimen_Id = c.Int(),
                        GrupoTarifa_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Regimen", t => t.Regimen_Id)
                .ForeignKey("dbo.GrupoTarifas", t => t.GrupoTarifa_Id)
                .Index(t => t.Regimen_Id)
                .Index(t => t.GrupoTarifa_Id);
            
            CreateTable(
                "dbo.PlantillaEnlaceContables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        IntegracionAnaliticaNoLaboral = c.Boolean(nullable: false),
                        IntegracionAnaliticaLaboral = c.Boolean(nullable: false),
                        EstadoEnlaceContable = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.EmpresaEnlaceContables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Anyo = c.Int(nullable: false),
                        Mes = c.Int(nullable: false),
                        PlaBrutoBase = c.Boolean(nullable: false),
                        AtrasosRetrProrra = c.Boolean(nullable: false),
                        ConceptosRetribuyen = c.Boolean(nullable: false),
                        CooperativaEmpGrupo = c.Boolean(nullable: false),
                        IrpfPorPr = c.Boolean(nullable: false),
                        IdEmpresa = c.Int(nullable: false),
                        PlantillaElegida_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.PlantillaEnlaceContables", t => t.PlantillaElegida_Id)
                .Index(t => t.PlantillaElegida_Id);
            
            CreateTable(
                "dbo.HistoricoAsientoContables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Tipo = c.Int(nullable: false),
                        Fecha = c.DateTime(nullable: false),
                        Anyo = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.AsientoContables", "NumeroTrabajadoresPorAsiento", c => c.Int(nullable: false));
            AddColumn("dbo.AsientoContables", "HistoricoAsientoContable_Id", c => c.Int());
            AddColumn("dbo.ApunteContables", "SubcuentaLaboral", c => c.String());
            AddColumn("dbo.Conceptoes", "Atraso_Id", c => c.Int());
            AddColumn("dbo.Conceptoes", "Atraso_Id1", c => c.Int());
            AddColumn("dbo.ConfiguracionConceptoSalarialCuentaContables", "IdConceptoSalarial", c => c.Int(nullable: false));
            AddColumn("dbo.ConfiguracionConceptoSalarialCuentaContables", "TerminacionCuentaContableLaboral", c => c.String());
            AddColumn("dbo.ConfiguracionConceptoSalarialCuentaContables", "PlantillaEnlaceContable_Id", c => c.Int());
            AddColumn("dbo.CuentaContableLaborals", "DebeHaber", c => c.Int(nullable: false));
            AddColumn("dbo.CuentaContableLaborals", "CuentaContableContraria", c => c.String());
            AddColumn("dbo.CuentaContableLaborals", "PlantillaEnlaceContable_Id", c => c.Int());
            AlterColumn("dbo.ApunteContables", "Debe", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.ApunteContables", "Haber", c => c.Decimal(precision: 18, scale: 4));
            CreateIndex("dbo.AsientoContables", "HistoricoAsientoContable_Id");
            CreateIndex("dbo.Conceptoes", "Atraso_Id");
            CreateIndex("dbo.Conceptoes", "Atraso_Id1");
            CreateIndex("dbo.ConfiguracionConceptoSalarialCuentaContables", "PlantillaEnlaceContable_Id");
            CreateIndex("dbo.CuentaContableLaborals", "PlantillaEnlaceContable_Id");
            AddForeignKey("dbo.Conceptoes", "Atraso_Id", "dbo.Sueldoes", "Id");
            AddForeignKey("dbo.Conceptoes", "Atraso_Id1", "dbo.Sueldoes", "Id");
            AddForeignKey("dbo.ConfiguracionConceptoSalarialCuentaContables", "PlantillaEnlaceContable_Id", "dbo.PlantillaEnlaceContables", "Id");
            AddForeignKey("dbo.CuentaContableLaborals", "PlantillaEnlaceContable_Id", "dbo.PlantillaEnlaceContables", "Id");
            AddForeignKey("dbo.AsientoContables", "HistoricoAsientoContable_Id", "dbo.HistoricoAsientoContables", "Id");
            DropColumn("dbo.Fichas", "Sexo");
            DropColumn("dbo.ConfiguracionConceptoSalarialCuentaContables", "ConceptoSalarial");
            DropColumn("dbo.ConfiguracionConceptoSalarialCuentaContables", "Disenyo_Id");
            DropColumn("dbo.CuentaContableLaborals", "Disenyo_Id");
            DropTable("dbo.Disenyoes");
        }
        
        public override void Down()
        {
            CreateTable(
                "dbo.Disenyoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Nombre = c.String(),
                        DemarcacionPrincipal = c.Boolean(nullable: false),
                        DemarcacionCorregida = c.Boolean(nullable: false),
                        DemarcacionSegun188 = c.Boolean(nullable: false),
                        DemarcacionDesdePrimeroDelGuardado = c.Boolean(nullable: false),
                        DemarcacionTodosLosTrabajadores = c.Boolean(nullable: false),
                        Activo = c.Boolean(nullable: false),
                        CreadoPorUsuario = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.CuentaContableLaborals", "Disenyo_Id", c => c.Int());
            AddColumn("dbo.ConfiguracionConceptoSalarialCuentaContables", "Disenyo_Id", c => c.Int());
            AddColumn("dbo.ConfiguracionConceptoSalarialCuentaContables", "ConceptoSalarial", c => c.Int(nullable: false));
            AddColumn("dbo.Fichas", "Sexo", c => c.Int());
            DropForeignKey("dbo.AsientoContables", "HistoricoAsientoContable_Id", "dbo.HistoricoAsientoContables");
            DropForeignKey("dbo.EmpresaEnlaceContables", "PlantillaElegida_Id", "dbo.PlantillaEnlaceContables");
            DropForeignKey("dbo.CuentaContableLaborals", "PlantillaEnlaceContable_Id", "dbo.PlantillaEnlaceContables");
            DropForeignKey("dbo.ConfiguracionConceptoSalarialCuentaContables", "PlantillaEnlaceContable_Id", "dbo.PlantillaEnlaceContables");
            DropForeignKey("dbo.Conceptoes", "Atraso_Id1", "dbo.Sueldoes");
            DropForeignKey("dbo.Conceptoes", "Atraso_Id", "dbo.Sueldoes");
            DropForeignKey("dbo.LimiteRegimenEmpleadosHogars", "GrupoTarifa_Id", "dbo.GrupoTarifas");
            DropForeignKey("dbo.LimiteRegimenEmpleadosHogars", "Regimen_Id", "dbo.Regimen");
            DropForeignKey("dbo.RegistroRetencions", "AsientoContable_Id", "dbo.AsientoContables");
            DropForeignKey("dbo.RegistroRetencions", "SubclaveRetencion_Id", "dbo.SubclaveRetencions");
            DropForeignKey("dbo.RegistroRetencions", "ClaveRetencion_Id", "dbo.ClaveRetencions");
            DropIndex("dbo.EmpresaEnlaceContables", new[] { "PlantillaElegida_Id" });
            DropIndex("dbo.CuentaContableLaborals", new[] { "PlantillaEnlaceContable_Id" });
            DropIndex("dbo.ConfiguracionConceptoSalarialCuentaContables", new[] { "PlantillaEnlaceContable_Id" });
            DropIndex("dbo.Conceptoes", new[] { "Atraso_Id1" });
            DropIndex("dbo.Conceptoes", new[] { "Atraso_Id" });
            DropIndex("dbo.LimiteRegimenEmpleadosHogars", new[] { "GrupoTarifa_Id" });
            DropIndex("dbo.LimiteRegimenEmpleadosHogars", new[] { "Regimen_Id" });
            DropIndex("dbo.RegistroRetencions", new[] { "AsientoContable_Id" });
            DropIndex("dbo.RegistroRetencions", new[] { "SubclaveRetencion_Id" });
            DropIndex("dbo.RegistroRetencions", new[] { "ClaveRetencion_Id" });
            DropIndex("dbo.AsientoContables", new[] { "HistoricoAsientoContable_Id" });
            AlterColumn("dbo.ApunteContables", "Haber", c => c.Double());
            AlterColumn("dbo.ApunteContables", "Debe", c => c.Double());
            DropColumn("dbo.CuentaContableLaborals", "PlantillaEnlaceContable_Id");
            DropColumn("dbo.CuentaContableLaborals", "CuentaContableContraria");
            DropColumn("dbo.CuentaContableLaborals", "DebeHaber");
            DropColumn("dbo.ConfiguracionConceptoSalarialCuentaContables", "PlantillaEnlaceContable_Id");
            DropColumn("dbo.ConfiguracionConceptoSalarialCuentaContables", "TerminacionCuentaContableLaboral");
            DropColumn("dbo.ConfiguracionConceptoSalarialCuentaContables", "IdConceptoSalarial");
            DropColumn("dbo.Conceptoes", "Atraso_Id1");
            DropColumn("dbo.Conceptoes", "Atraso_Id");
            DropColumn("dbo.ApunteContables", "SubcuentaLaboral");
            DropColumn("dbo.AsientoContables", "HistoricoAsientoContable_Id");
            DropColumn("dbo.AsientoContables", "NumeroTrabajadoresPorAsiento");
            DropTable("dbo.HistoricoAsientoContables");
            DropTable("dbo.EmpresaEnlaceContables");
            DropTable("dbo.PlantillaEnlaceContables");
            DropTable("dbo.LimiteRegimenEmpleadosHogars");
            DropTable("dbo.RegistroRetencions");
            CreateIndex("dbo.CuentaContableLaborals", "Disenyo_Id");
            CreateIndex("dbo.ConfiguracionConceptoSalarialCuentaContables", "Disenyo_Id");
            AddForeignKey("dbo.CuentaContableLaborals", "Disenyo_Id", "dbo.Disenyoes", "Id");
            AddForeignKey("dbo.ConfiguracionConceptoSalarialCuentaContables", "Disenyo_Id", "dbo.Disenyoes", "Id");
        }
    }
}
