/*
 * Entity Framework migration that adds worker address fields, a category, and contributed and
 * accrued day counts to the Nominas table, and changes Tarifa to a nullable int column. Down
 * undoes each step in reverse order and turns Tarifa back into text.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Nominas_Info_TrabajadorYEmpresa : DbMigration
    {
        public override void Up()
        {
            // Four decimal places allow fractional day counts, such as 15.5 days.
            AddColumn("dbo.Nominas", "DiasCotizados", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.Nominas", "DiasDevengados", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.Nominas", "DomicilioTrabajador", c => c.String());
            AddColumn("dbo.Nominas", "CodigoPostalTrabajador", c => c.String());
            AddColumn("dbo.Nominas", "LocalidadTrabajador", c => c.String());
            AddColumn("dbo.Nominas", "ProvinciaTrabajador", c => c.String());
            AddColumn("dbo.Nominas", "Categoria", c => c.String());
            // SQL Server converts the existing Tarifa values, so any stored text that is not a
            // whole number makes this change fail.
            AlterColumn("dbo.Nominas", "Tarifa", c => c.Int());
        }
        
        public override void Down()
        {
            // String() gives a nullable nvarchar(max) column, so every int value converts back
            // without loss.
            AlterColumn("dbo.Nominas", "Tarifa", c => c.String());
            DropColumn("dbo.Nominas", "Categoria");
            DropColumn("dbo.Nominas", "ProvinciaTrabajador");
            DropColumn("dbo.Nominas", "LocalidadTrabajador");
            DropColumn("dbo.Nominas", "CodigoPostalTrabajador");
            DropColumn("dbo.Nominas", "DomicilioTrabajador");
            DropColumn("dbo.Nominas", "DiasDevengados");
            DropColumn("dbo.Nominas", "DiasCotizados");
        }
    }
}
