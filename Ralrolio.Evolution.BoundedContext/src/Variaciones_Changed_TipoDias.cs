using System.CodeDom.Compiler;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Variaciones_Changed_TipoDias : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Variaciones_Changed_TipoDias));
        
        string IMigrationMetadata.Id
        {
            get { return "201607191202273_Variaciones_Changed_TipoDias"; }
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
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasDeCotizacion", c => c.Int(nullable: false));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasCotizacionPorJornadasReales", c => c.Int(nullable: false));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAlCeroPorciento", c => c.Int(nullable: false));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl60PorcientoEmpresa", c => c.Int(nullable: false));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl60PorcientoINSS", c => c.Int(nullable: false));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl75PorcientoINSS", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl75PorcientoINSS", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl60PorcientoINSS", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl60PorcientoEmpresa", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAlCeroPorciento", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasCotizacionPorJornadasReales", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasDeCotizacion", c => c.Decimal(precision: 18, scale: 4));
        }
    }
}
