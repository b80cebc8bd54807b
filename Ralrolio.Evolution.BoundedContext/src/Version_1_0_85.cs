namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_0_85 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_0_85));
        
        string IMigrationMetadata.Id
        {
            get { return "201911141010395_Version_1_0_85"; }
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
                "dbo.Formulae",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CuentaContable_Id = c.Int(nullable: false),
                        HojaOrigen = c.String(),
                        CeldaOrigen = c.String(),
                        Discriminator = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.PuestoTrabajoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.Int(nullable: false),
                        Descripcion = c.String(),
                        PuestoTrabajoParaAfiliado = c.Int(nullable: false),
                        Estado = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.ConceptoSalarials", "ComplementoSalarial", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarials", "PercepcionSalarial", c => c.Boolean(nullable: false));
            AddColumn("dbo.Categorias", "PuestoTrabajo_Id", c => c.Int());
            AddColumn("dbo.ConceptoSalarialCategorias", "Formula_Id", c => c.Int());
            AddColumn("dbo.LineaGarantiaIts", "Formula_Id", c => c.Int());
            AddColumn("dbo.IncidenciaImportacionITs", "Hospitalizacion", c => c.Boolean(nullable: false));
            AddColumn("dbo.ConceptoSalarialTrabajadors", "Formula_Id", c => c.Int());
            AddColumn("dbo.DatosIdentificacions", "PuestoDeTrabajo_Id", c => c.Int());
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "Formula_Id", c => c.Int());
            AddColumn("dbo.DatosAtrasoes", "Recargo", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosLiquidacions", "Recargo", c => c.Decimal(precision: 18, scale: 4));
            CreateIndex("dbo.Categorias", "PuestoTrabajo_Id");
            CreateIndex("dbo.ConceptoSalarialCategorias", "Formula_Id");
            CreateIndex("dbo.LineaGarantiaIts", "Formula_Id");
            CreateIndex("dbo.ConceptoSalarialTrabajadors", "Formula_Id");
            CreateIndex("dbo.DatosIdentificacions", "PuestoDeTrabajo_Id");
            CreateIndex("dbo.VariacionesConceptoSalarialTrabajador", "Formula_Id");
            AddForeignKey("dbo.ConceptoSalarialCategorias", "Formula_Id", "dbo.Formulae", "Id");
            AddForeignKey("dbo.Categorias", "PuestoTrabajo_Id", "dbo.PuestoTrabajoes", "Id");
            AddForeignKey("dbo.LineaGarantiaIts", "Formula_Id", "dbo.Formulae", "Id");
            AddForeignKey("dbo.ConceptoSalarialTrabajadors", "Formula_Id", "dbo.Formulae", "Id");
            AddForeignKey("dbo.DatosIdentificacions", "PuestoDeTrabajo_Id", "dbo.PuestoTrabajoes", "Id");
            AddForeignKey("dbo.VariacionesConceptoSalarialTrabajador", "Formula_Id", "dbo.Formulae", "Id");
            DropColumn("dbo.ConceptoSalarials", "CalculoFormula");
            DropColumn("dbo.ConceptoSalarialTrabajadors", "CalculoFormulaTrabajador");
            
            //Sueldo de la Nomina debe cogerse de la fecha de la nomina.
            Sql("update Sueldoes set FechaInicio = d.FechaInicio , FechaFin = d.FechaFin from Sueldoes s, DatosCalculoNominas d where s.DatosCalculoNomina_Id = d.Id and s.Discriminator='Nomina'");

            //Cambio en la unificacion de altas masivas y no masivas
            Sql("update Layouts set Screen='Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.ListTrabajadorViewModel' where Screen ='Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.ListTrabajadorMasivoViewModel'");
            Sql("update MenuOptions set Action='ListTrabajadorViewModel' where Action ='ListTrabajadorMasivoViewModel'");
        }
        
        public override void Down()
        {
            AddColumn("dbo.ConceptoSalarialTrabajadors", "CalculoFormulaTrabajador", c => c.Boolean());
            AddColumn("dbo.ConceptoSalarials", "CalculoFormula", c => c.Boolean());
            DropForeignKey("dbo.VariacionesConceptoSalarialTrabajador", "Formula_Id", "dbo.Formulae");
            DropForeignKey("dbo.DatosIdentificacions", "PuestoDeTrabajo_Id", "dbo.PuestoTrabajoes");
            DropForeignKey("dbo.ConceptoSalarialTrabajadors", "Formula_Id", "dbo.Formulae");
            DropForeignKey("dbo.LineaGarantiaIts", "Formula_Id", "dbo.Formulae");
            DropForeignKey("dbo.Categorias", "PuestoTrabajo_Id", "dbo.PuestoTrabajoes");
            DropForeignKey("dbo.ConceptoSalarialCategorias", "Formula_Id", "dbo.Formulae");
            DropIndex("dbo.VariacionesConceptoSalarialTrabajador", new[] { "Formula_Id" });
            DropIndex("dbo.DatosIdentificacions", new[] { "PuestoDeTrabajo_Id" });
            DropIndex("dbo.ConceptoSalarialTrabajadors", new[] { "Formula_Id" });
            DropIndex("dbo.LineaGarantiaIts", new[] { "Formula_Id" });
            DropIndex("dbo.ConceptoSalarialCategorias", new[] { "Formula_Id" });
            DropIndex("dbo.Categorias", new[] { "PuestoTrabajo_Id" });
            DropColumn("dbo.DatosLiquidacions", "Recargo");
            DropColumn("dbo.DatosAtrasoes", "Recargo");
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "Formula_Id");
            DropColumn("dbo.DatosIdentificacions", "PuestoDeTrabajo_Id");
            DropColumn("dbo.ConceptoSalarialTrabajadors", "Formula_Id");
            DropColumn("dbo.IncidenciaImportacionITs", "Hospitalizacion");
            DropColumn("dbo.LineaGarantiaIts", "Formula_Id");
            DropColumn("dbo.ConceptoSalarialCategorias", "Formula_Id");
            DropColumn("dbo.Categorias", "PuestoTrabajo_Id");
            DropColumn("dbo.ConceptoSalarials", "PercepcionSalarial");
            DropColumn("dbo.ConceptoSalarials", "ComplementoSalarial");
            DropTable("dbo.PuestoTrabajoes");
            DropTable("dbo.Formulae");

            Sql("update Layouts set Screen='Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.ListTrabajadorMasivoViewModel' where Screen ='Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.ListTrabajadorViewModel'");
            Sql("update MenuOptions set Action='ListTrabajadorMasivoViewModel' where Action ='ListTrabajadorViewModel'");
        }
    }
}
