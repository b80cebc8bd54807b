namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;

    /// <summary>
    /// Clase de Migración generada por Entity Framework 6.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class AddAcumuladoIRPFToNomina : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddAcumuladoIRPFToNomina));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201610061517489_AddAcumuladoIRPFToNomina"; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        /// <summary>
        /// Subir la migración.
        /// </summary>
        public override void Up()
        {
            CreateTable(
                "dbo.AcumuladoIRPFs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Ejercicio = c.Int(nullable: false),
                        Categoria = c.Int(nullable: false),
                        Clave = c.Int(nullable: false),
                        enero_Normalizado = c.Decimal(precision: 18, scale: 4),
                        febrero_Normalizado = c.Decimal(precision: 18, scale: 4),
                        marzo_Normalizado = c.Decimal(precision: 18, scale: 4),
                        abril_Normalizado = c.Decimal(precision: 18, scale: 4),
                        mayo_Normalizado = c.Decimal(precision: 18, scale: 4),
                        junio_Normalizado = c.Decimal(precision: 18, scale: 4),
                        julio_Normalizado = c.Decimal(precision: 18, scale: 4),
                        agosto_Normalizado = c.Decimal(precision: 18, scale: 4),
                        septiembre_Normalizado = c.Decimal(precision: 18, scale: 4),
                        octubre_Normalizado = c.Decimal(precision: 18, scale: 4),
                        noviembre_Normalizado = c.Decimal(precision: 18, scale: 4),
                        diciembre_Normalizado = c.Decimal(precision: 18, scale: 4),
                        enero_Importe = c.Decimal(precision: 18, scale: 4),
                        febrero_Importe = c.Decimal(precision: 18, scale: 4),
                        marzo_Importe = c.Decimal(precision: 18, scale: 4),
                        abril_Importe = c.Decimal(precision: 18, scale: 4),
                        mayo_Importe = c.Decimal(precision: 18, scale: 4),
                        junio_Importe = c.Decimal(precision: 18, scale: 4),
                        julio_Importe = c.Decimal(precision: 18, scale: 4),
                        agosto_Importe = c.Decimal(precision: 18, scale: 4),
                        septiembre_Importe = c.Decimal(precision: 18, scale: 4),
                        octubre_Importe = c.Decimal(precision: 18, scale: 4),
                        noviembre_Importe = c.Decimal(precision: 18, scale: 4),
                        diciembre_Importe = c.Decimal(precision: 18, scale: 4),
                        TotalNormalizado = c.Decimal(precision: 18, scale: 4),
                        TotalImporte = c.Decimal(precision: 18, scale: 4),
                        Retenciones = c.Decimal(precision: 18, scale: 4),
                        GastosDeducibles = c.Decimal(precision: 18, scale: 4),
                        Reducciones = c.Decimal(precision: 18, scale: 4),
                        SueldoId = c.Int(nullable: false),
                        Original_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.AcumuladoIRPFs", t => t.Original_Id)
                .Index(t => t.Original_Id);
            
            AddColumn("dbo.Sueldoes", "AcumuladoIRPF_Id", c => c.Int());
            CreateIndex("dbo.Sueldoes", "AcumuladoIRPF_Id");
            AddForeignKey("dbo.Sueldoes", "AcumuladoIRPF_Id", "dbo.AcumuladoIRPFs", "Id");
            Sql("select * from Layouts where Name='Default';");
        }
        
        /// <summary>
        /// Bajar la migración.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.Sueldoes", "AcumuladoIRPF_Id", "dbo.AcumuladoIRPFs");
            DropForeignKey("dbo.AcumuladoIRPFs", "Original_Id", "dbo.AcumuladoIRPFs");
            DropIndex("dbo.AcumuladoIRPFs", new[] { "Original_Id" });
            DropIndex("dbo.Sueldoes", new[] { "AcumuladoIRPF_Id" });
            DropColumn("dbo.Sueldoes", "AcumuladoIRPF_Id");
            DropTable("dbo.AcumuladoIRPFs");
        }
    }
}
