namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        private static eb<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> Build28Transaccioncompensacion(ColumnBuilder c)
        {
            return new eb<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.Decimal(nullable: false, precision: 18, scale: 4),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.Int(nullable: false),
                c.Int());
        }
        
        private static ec<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> Build29Transaccionamiento(ColumnBuilder c)
        {
            return new ec<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.String(),
                c.DateTime(),
                c.String(),
                c.String(),
                c.Boolean(nullable: false),
                c.String(),
                c.Boolean(nullable: false),
                c.String(),
                c.DateTime(),
                c.DateTime(),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.Int(nullable: false),
                c.Int(),
                c.Int());
        }
        
        private static ed<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> Build30TransaccionCompensacionDetalle(ColumnBuilder c)
        {
            return new ed<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.String(),
                c.String(),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.DateTime(),
                c.String(),
                c.Decimal(nullable: false, precision: 18, scale: 4),
                c.Decimal(nullable: false, precision: 18, scale: 4),
                c.Int(nullable: false),
                c.Int());
        }
        
        private static ee<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> Build31TransaccionCompensacionDetalleDiario(ColumnBuilder c)
        {
            return new ee<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.Int(nullable: false),
                c.DateTime(),
                c.String(),
                c.Int(nullable: false),
                c.Int(),
                c.Int(),
                c.Int(),
                c.Int());
        }
        
        private static ef<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> Build32TransaccionDetalle(ColumnBuilder c)
        {
            return new ef<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.String(),
                c.Boolean(nullable: false),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.Int(nullable: false),
                c.Int(),
                c.Int(),
                c.Int(),
                c.Int(),
                c.Int());
        }
    }
}
