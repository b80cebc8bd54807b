namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class DecimalDataOfTramosToNullable : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Tramoes", "Dias", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "DiasCotizados", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "Horas", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "HorasTutoria", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "HorasFormacion", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "HorasFormacionDistancia", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "Bonificacion", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "BCC", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "BCP", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "DiasDeAjuste", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "HorasTiempoParcial", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "CoeficienteEREParcial", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "BaseHorasExtra", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "BaseHorasExtraEstructurales", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "PrestacionINSSEnfermedad", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "PrestacionINSSAccidente", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "HorasComplementarias", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "BaseHorasComplementarias", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "ImporteBonificaTutoria", c => c.Decimal(precision: 18, scale: 4));
            Sql("update dbo.Tramoes set HorasTiempoParcial = null where HorasTiempoParcial = 0;");
            Sql("update dbo.Tramoes set CoeficienteEREParcial = null where CoeficienteEREParcial = 0;");
            Sql("update dbo.Tramoes set BaseHorasExtra = null where BaseHorasExtra = 0;");
            Sql("update dbo.Tramoes set BaseHorasExtraEstructurales = null where BaseHorasExtraEstructurales = 0;");
            Sql("update dbo.Tramoes set PrestacionINSSEnfermedad = null where PrestacionINSSEnfermedad = 0;");
            Sql("update dbo.Tramoes set PrestacionINSSAccidente = null where PrestacionINSSAccidente = 0;");
            Sql("update dbo.Tramoes set HorasComplementarias = null where HorasComplementarias = 0;");
            Sql("update dbo.Tramoes set BaseHorasComplementarias = null where BaseHorasComplementarias = 0;");
            Sql("update dbo.Tramoes set ImporteBonificaTutoria = null where ImporteBonificaTutoria = 0;");
            Sql("update dbo.Tramoes set HorasFormacion = null where HorasFormacion = 0;");
            Sql("update dbo.Tramoes set HorasFormacionDistancia = null where HorasFormacionDistancia = 0;");
            Sql("update dbo.Tramoes set HorasTutoria = null where HorasTutoria = 0;");
            Sql("update dbo.Tramoes set BCC = null where BCC = 0;");
            Sql("update dbo.Tramoes set BCP = null where BCP = 0;");
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Tramoes", "ImporteBonificaTutoria", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "BaseHorasComplementarias", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "HorasComplementarias", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "PrestacionINSSAccidente", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "PrestacionINSSEnfermedad", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "BaseHorasExtraEstructurales", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "BaseHorasExtra", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "CoeficienteEREParcial", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "HorasTiempoParcial", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "DiasDeAjuste", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "BCP", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "BCC", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "Bonificacion", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "HorasFormacionDistancia", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "HorasFormacion", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "HorasTutoria", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "Horas", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "DiasCotizados", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Tramoes", "Dias", c => c.Decimal(nullable: false, precision: 18, scale: 4));
        }
    }
}
