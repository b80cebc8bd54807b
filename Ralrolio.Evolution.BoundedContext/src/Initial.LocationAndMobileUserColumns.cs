/*
 * Defines column sets for the Initial migration's tables. Each is a static method that takes an
 * Entity Framework ColumnBuilder and returns an anonymous object; each property name gives a
 * column's name, and its builder call sets the type, nullability and identity. The methods share
 * no state and can run in any order, and each call builds new column models. Every set starts with
 * an Int Id column marked identity, so the database generates the key.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    
    public partial class Initial : DbMigration
    {
        /// <summary>
        /// Location columns. Names with the Archive_, Pricing_, Settings_ and GMBH_ prefixes match
        /// how Entity Framework flattens complex-type properties into the owning table. The
        /// non-nullable Booleans and Doubles need a value on every row, while the two DateTime
        /// timestamps and both TypeOfPriceId columns may be null.
        /// </summary>
        private static object LocationColumns(ColumnBuilder c)
            => new { 
                Id = c.Int(nullable: false, identity: true), 
                Code = c.String(), 
                Name = c.String(), 
                IsDisabled = c.Boolean(nullable: false), 
                GasLocalCost = c.Double(nullable: false), 
                LiquidLocalCost = c.Double(nullable: false), 
                IsTaxExempt = c.Boolean(nullable: false), 
                Email = c.String(), 
                LastSyncTime = c.DateTime(), 
                LastItemUpdateTime = c.DateTime(), 
                Archive_IsArchived = c.Boolean(nullable: false), 
                Archive_CanDelete = c.Boolean(nullable: false), 
                Archive_CanEdit = c.Boolean(nullable: false), 
                Pricing_StandardPricing = c.Boolean(nullable: false),
                Pricing_AllowsDiscount = c.Boolean(nullable: false),
                Settings_IsMain = c.Boolean(nullable: false),
                Settings_UsesInventory = c.Boolean(nullable: false),
                FireBaseDbPath = c.String(), 
                ServerTomaConsumos = c.String(), 
                TerminalId = c.String(), 
                OrleansHostClusterId = c.String(), 
                ApiVersion = c.Int(nullable: false), 
                Pricing_TypeOfPriceId = c.Int(), 
                GMBH_TypeOfPriceId = c.Int(), 
            };
        
        /// <summary>
        /// Price is a non-nullable Int, so each row must have a whole-number price, unlike the
        /// Double cost columns on locations.
        /// </summary>
        private static object PricedItemColumns(ColumnBuilder c)
            => new { 
                Id = c.Int(nullable: false, identity: true), 
                Code = c.String(), 
                Name = c.String(), 
                Price = c.Int(nullable: false),
            };
        
        /// <summary>
        /// Yields the same four columns as PricedItemColumns, but as a separate method, so editing
        /// one set does not change the other.
        /// </summary>
        private static object SecondPricedItemColumns(ColumnBuilder c)
            => new { 
                Id = c.Int(nullable: false, identity: true), 
                Code = c.String(), 
                Name = c.String(), 
                Price = c.Int(nullable: false),
            };
        
        /// <summary>
        /// IDX and IDC are required DateTime columns and IDU is a required Int. IDT, Vehicle_Id and
        /// Route_Id are nullable, so a row can be stored without them.
        /// </summary>
        private static object RegisterColumns(ColumnBuilder c)
            => new { 
                Id = c.Int(nullable: false, identity: true), 
                IDX = c.DateTime(nullable: false), 
                IDC = c.DateTime(nullable: false), 
                CI = c.String(), 
                IDU = c.Int(nullable: false), 
                IDT = c.Int(), 
                Vehicle_Id = c.Int(), 
                Route_Id = c.Int(),
            };
        
        /// <summary>
        /// IdCurrent and Journey are required, while IdNext, the route and vehicle columns, and the
        /// version numbers are optional. Latitude and longitude are nullable Doubles, so a user may
        /// have no stored position. FireBaseToken_DateTimeFireBaseToken is declared with
        /// c.String(), so the database keeps it as text.
        /// </summary>
        private static object MobileUserColumns(ColumnBuilder c)
            => new { 
                Id = c.Int(nullable: false, identity: true), 
                IdCurrent = c.Int(nullable: false), 
                Name = c.String(), 
                Phone = c.String(), 
                LocationMobile_Latitude = c.Double(), 
                LocationMobile_Longitude = c.Double(), 
                FireBaseToken_FireBaseToken = c.String(), 
                FireBaseToken_DateTimeFireBaseToken = c.String(), 
                Journey = c.Int(nullable: false), 
                Route_Id = c.Int(), 
                VehicleId_Param = c.Int(), 
                VersionNumber_VersionCode = c.Int(), 
                VersionNumber_DBVersion = c.Int(), 
                VersionNumber_LocationDB_Version = c.Int(),
                IdNext = c.Int(), 
            };
        
        /// <summary>
        /// Adds a nullable Reference_Id to the priced-item columns, so a row may exist without a
        /// reference.
        /// </summary>
        private static object PricedItemReferenceColumns(ColumnBuilder c)
            => new { 
                Id = c.Int(nullable: false, identity: true), 
                Code = c.String(), 
                Name = c.String(), 
                Price = c.Int(nullable: false), 
                Reference_Id = c.Int(),
            };
        
        /// <summary>
        /// Yields the same columns as PricedItemReferenceColumns, as its own independent set.
        /// </summary>
        private static object SecondPricedItemReferenceColumns(ColumnBuilder c)
            => new { 
                Id = c.Int(nullable: false, identity: true), 
                Code = c.String(), 
                Name = c.String(), 
                Price = c.Int(nullable: false), 
                Reference_Id = c.Int(),
            };
        
        /// <summary>
        /// LocationLocal is a required Double and Capacity a required Int; only Pressure may be
        /// null.
        /// </summary>
        private static object CapacityColumns(ColumnBuilder c)
            => new { 
                Id = c.Int(nullable: false, identity: true), 
                LocationLocal = c.Double(nullable: false), 
                Capacity = c.Int(nullable: false), 
                Pressure = c.Int(),
            };
    }
}
