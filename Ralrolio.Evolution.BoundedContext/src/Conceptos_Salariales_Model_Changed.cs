namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Conceptos_Salariales_Model_Changed : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Conceptos_Salariales_Model_Changed));
        
        string IMigrationMetadata.Id
        {
            get { return "201603231143091_Conceptos_Salariales_Model_Changed"; }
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
                "dbo.ConceptoSalarialTrabajadors",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ClaveCalculo = c.Int(nullable: false),
                        Importe = c.Decimal(precision: 18, scale: 4),
                        ImporteReducido = c.Decimal(precision: 18, scale: 4),
                        BrutoNetoTrabajador = c.Int(nullable: false),
                        CondicionesEspeciales = c.Boolean(nullable: false),
                        ConceptoPeriodico = c.Boolean(nullable: false),
                        Dietas = c.Boolean(nullable: false),
                        ConceptoSalarialMaestro_Id = c.Int(nullable: false),
                        HorasExtraEstructuralesTrabajador = c.Boolean(nullable: false),
                        ContingenciasComunesTrabajador = c.Boolean(nullable: false),
                        HorasExtraNormalesTrabajador = c.Boolean(nullable: false),
                        TributaIRPFTrabajador = c.Boolean(nullable: false),
                        ContingenciasProfesionalesTrabajador = c.Boolean(nullable: false),
                        AfectaAsuntosPropiosTrabajador = c.Boolean(nullable: false),
                        AfectaDiasVacacionesTrabajador = c.Boolean(nullable: false),
                        DatosCalculoNomina_Id = c.Int(nullable: false),
                        Version = c.Int(nullable: false),
                        DatosConceptosSalarialesTrabajador_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DatosConceptosSalarialesTrabajadors", t => t.DatosConceptosSalarialesTrabajador_Id, cascadeDelete: true)
                .Index(t => t.DatosConceptosSalarialesTrabajador_Id)
                .Index(t => t.DatosCalculoNomina_Id);
            
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CodigoEmpresa", c => c.String(maxLength: 128));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CodigoCentro", c => c.String(maxLength: 10));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CodigoConvenio", c => c.String(maxLength: 3));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "TributaIRPFEnEspecieTrabajador", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalculoFormulaTrabajador", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalculoSegundoReciboTrabajador", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "EspeciesLiquidasTrabajador", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "ConceptoInformativoTrabajador", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "VariableIRPFTrabajador", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "ExcluidoReduccionSalarialTrabajador", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "OtrasRetribucionesSinRetencionTrabajador", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes01", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes02", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes03", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes04", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes05", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes06", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes07", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes08", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes09", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes10", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes11", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalcularMes12", c => c.Boolean(nullable: false));
            AddForeignKey("dbo.ConceptoSalarialTrabajadors", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas", "Id");
            
	        //convertir los b sicos perdiendo los CRA
	        Sql(@"INSERT INTO [dbo].[ConceptoSalarialTrabajadors]
	                ([ClaveCalculo], [Importe], [ImporteReducido], [BrutoNetoTrabajador], [CondicionesEspeciales], [ConceptoPeriodico], [Dietas], [ConceptoSalarialMaestro_Id], [HorasExtraEstructuralesTrabajador], [ContingenciasComunesTrabajador], [HorasExtraNormalesTrabajador], [TributaIRPFTrabajador], [ContingenciasProfesionalesTrabajador], [AfectaAsuntosPropiosTrabajador], [AfectaDiasVacacionesTrabajador], [DatosCalculoNomina_Id], [Version], [CodigoEmpresa], [CodigoCentro], [CodigoConvenio], [TributaIRPFEnEspecieTrabajador], [CalculoFormulaTrabajador], [CalculoSegundoReciboTrabajador], [EspeciesLiquidasTrabajador], [ConceptoInformativoTrabajador], [VariableIRPFTrabajador], [ExcluidoReduccionSalarialTrabajador], [OtrasRetribucionesSinRetencionTrabajador], [CalcularMes01], [CalcularMes02], [CalcularMes03], [CalcularMes04], [CalcularMes05], [CalcularMes06], [CalcularMes07], [CalcularMes08], [CalcularMes09], [CalcularMes10], [CalcularMes11], [CalcularMes12], [DatosConceptosSalarialesTrabajador_Id])
                SELECT
	                [ClaveCalculo], [Importe], [ImporteReducido], [BrutoNetoTrabajador], [CondicionesEspeciales], [ConceptoPeriodico], [Dietas], [Id], [HorasExtraEstructurales], [ContigenciasComunes], [HorasExtraNormales], [TributaIRPF], [ContingenciasProfesionales], [AfectaAsuntosPropios], [AfectaDiasVacaciones], [DatosCalculoNomina_Id], [Version], [CodigoEmpresa], [CodigoCentro], [CodigoConvenio], [TributaIRPFEnEspecie], [CalculoFormula], [CalculoSegundoRecibo], [EspeciesLiquidas], [ConceptoInformativo], [VariableIRPF], [ExcluidoReduccionSalarial], [OtrasRetribucionesSinRetencion], [CalcularMes01], [CalcularMes02], [CalcularMes03], [CalcularMes04], [CalcularMes05], [CalcularMes06], [CalcularMes07], [CalcularMes08], [CalcularMes09], [CalcularMes10], [CalcularMes11], [CalcularMes12], [DatosConceptosSalarialesTrabajador_Id]
                FROM ConceptoSalarials
                WHERE Discriminator='ConceptoSalarialTrabajador'");
            
            DropColumn("dbo.ConceptoSalarials", "ClaveCalculo");
            DropColumn("dbo.ConceptoSalarials", "Importe");
            DropColumn("dbo.ConceptoSalarials", "ImporteReducido");
            DropColumn("dbo.ConceptoSalarials", "BrutoNetoTrabajador");
            DropColumn("dbo.ConceptoSalarials", "CondicionesEspeciales");
            DropColumn("dbo.ConceptoSalarials", "Dietas");
            DropColumn("dbo.ConceptoSalarials", "Discriminator");
            
        }
        
        public override void Down()
        {
            AddColumn("dbo.ConceptoSalarials", "Discriminator", c => c.String(nullable: false, maxLength: 128));
            AddColumn("dbo.ConceptoSalarials", "Fijo", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "Importe", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.ConceptoSalarials", "DescripcionReducida", c => c.String(maxLength: 10));
            AddColumn("dbo.ConceptoSalarials", "Descripcion", c => c.String(maxLength: 50));
            AddColumn("dbo.ConceptoSalarials", "ClaveCalculo", c => c.Int(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "Codigo", c => c.Int(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "Especial", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CodigoEmpresa", c => c.String(maxLength: 128));
            AddColumn("dbo.ConceptoSalarials", "CodigoCentro", c => c.String(maxLength: 10));
            AddColumn("dbo.ConceptoSalarials", "CodigoConvenio", c => c.String(maxLength: 3));
            AddColumn("dbo.ConceptoSalarials", "DiasVacaciones", c => c.Int());
            AddColumn("dbo.ConceptoSalarials", "HorasExtraEstructurales", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "ContigenciasComunes", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "EpsilonFiniquito", c => c.Int());
            AddColumn("dbo.ConceptoSalarials", "DeltaFiniquito", c => c.Int());
            AddColumn("dbo.ConceptoSalarials", "HorasExtraNormales", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "TributaIRPF", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "ContingenciasProfesionales", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "BrutoNetoTrabajador", c => c.Int(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CondicionesEspeciales", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "ConceptoPeriodico", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "AfectaAsuntosPropios", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "AfectaDiasVacaciones", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "ConceptoSalarialMaestro_Id", c => c.Int(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "TributaIRPFEnEspecie", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalculoFormula", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalculoSegundoRecibo", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "EspeciesLiquidas", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "ConceptoInformativo", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "VariableIRPF", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "ExcluidoReduccionSalarial", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "OtrasRetribucionesSinRetencion", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "AportacionesEmpresaFondosPensiones", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "ReduccionesIrregularidad", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "DietaPernoctacionEspaña", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "DietaSinPernoctacionEspaña", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "DietaPernoctacionExtranjero", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "DietaSinPernoctacionExtranjero", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes01", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes02", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes03", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes04", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes05", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes06", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes07", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes08", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes09", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes10", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes11", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "CalcularMes12", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "ConceptoCRA_Id", c => c.Int(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "LineaAntiguedadCategoria_Id", c => c.Int(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "Convenio_Id", c => c.Int(nullable: false));
            DropForeignKey("dbo.ConceptoSalarialTrabajadors", "DatosCalculoNomina_Id", "dbo.DatosCalculoNominas");
            DropIndex("dbo.ConceptoSalarialTrabajadors", new[] { "DatosCalculoNomina_Id" });
            DropIndex("dbo.ConceptoSalarials", new[] { "Convenio_Id" });
            DropIndex("dbo.ConceptoSalarials", new[] { "LineaAntiguedadCategoria_Id" });
            DropIndex("dbo.ConceptoSalarials", new[] { "ConceptoCRA_Id" });
            AlterColumn("dbo.ConceptoSalarialTrabajadors", "Importe", c => c.Decimal(precision: 18, scale: 4));
            DropColumn("dbo.ConceptoSalarialTrabajadors", "ConceptoSalarialMaestro_Id");
            DropColumn("dbo.ConceptoSalarialTrabajadors", "AfectaDiasVacacionesTrabajador");
            DropColumn("dbo.ConceptoSalarialTrabajadors", "AfectaAsuntosPropiosTrabajador");
            DropColumn("dbo.ConceptoSalarialTrabajadors", "ContingenciasProfesionalesTrabajador");
            DropColumn("dbo.ConceptoSalarialTrabajadors", "TributaIRPFTrabajador");
            DropColumn("dbo.ConceptoSalarialTrabajadors", "HorasExtraNormalesTrabajador");
            DropColumn("dbo.ConceptoSalarialTrabajadors", "ContingenciasComunesTrabajador");
            DropColumn("dbo.ConceptoSalarialTrabajadors", "HorasExtraEstructuralesTrabajador");
            DropTable("dbo.ConceptoSalarials");
            CreateIndex("dbo.ConceptoSalarialTrabajadors", "Convenio_Id");
            CreateIndex("dbo.ConceptoSalarialTrabajadors", "LineaAntiguedadCategoria_Id");
            CreateIndex("dbo.ConceptoSalarialTrabajadors", "ConceptoCRA_Id");
            RenameTable(name: "dbo.ConceptoSalarialTrabajadors", newName: "ConceptoSalarials");
        }
    }
}
