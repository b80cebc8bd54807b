/*
 * Builds the column definitions for an Entity Framework code-first migration class as one ordered
 * array of ColumnModel objects. A single static helper takes the ColumnBuilder that migration code
 * supplies and returns the columns in a fixed order: an identity key, integer columns, many
 * required and optional decimal columns, a required bounded string, and two optional integers. The
 * array carries no column names, so a caller can tell the entries apart only by their position.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Each ColumnBuilder call makes a new ColumnModel, and the method returns them in the
        /// order they appear in the array. The array carries no names, so inserting, removing or
        /// reordering an entry shifts the position of every entry after it. Any code that reads the
        /// columns by index then gets a different column than before, even though it compiles
        /// without error.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel[] BuildColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            // The first entry is a non-null integer with identity set, so the database generates
            // its value on insert. SQL Server allows only one identity column per table, and no
            // other entry in this array sets identity.
            var idColumn = c.Int(nullable: false, identity: true);
            // Both plain integer columns are required, so any insert must supply a value for each
            // of them.
            var intColumn1 = c.Int(nullable: false);
            var intColumn2 = c.Int(nullable: false);
            // Precision 18 with scale 4 leaves 14 digits before the decimal point and 4 after it.
            // The largest value that fits is 99,999,999,999,999.9999. A value such as 1.23456 has
            // five fractional digits, so it does not fit the declared scale exactly.
            var decimalColumn1 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn2 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn3 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn4 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn5 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn6 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn7 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn8 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn9 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn10 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn11 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn12 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn13 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn14 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn15 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn16 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn17 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn18 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn19 = c.Decimal(nullable: false, precision: 18, scale: 4);
            // The named decimal columns run from decimalColumn1 to decimalColumn34, and all 34 of
            // them share the same required 18,4 shape. Together with the identity column and the
            // two integer columns, they fill array positions 0 to 36.
            var decimalColumn20 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn21 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn22 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn23 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn24 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn25 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn26 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn27 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn28 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn29 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn30 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn31 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn32 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn33 = c.Decimal(nullable: false, precision: 18, scale: 4);
            var decimalColumn34 = c.Decimal(nullable: false, precision: 18, scale: 4);
            // The named variables take positions 0 to 36. Position 37 is an inline required
            // integer. After it comes an unnamed run of decimals with the same 18,4 shape but no
            // nullable argument. They therefore carry no NOT NULL constraint and may hold null,
            // unlike the named decimals. Near the end comes a required string limited to 128
            // characters. The array ends with two integers that also omit nullable, so both are
            // optional. Because these entries have no variables, their positions can be found only
            // by counting the array, so any edit to them should be counted against its neighbours.
            return new[] { idColumn, intColumn1, intColumn2, decimalColumn1, decimalColumn2, decimalColumn3, decimalColumn4, decimalColumn5, decimalColumn6, decimalColumn7, decimalColumn8, decimalColumn9, decimalColumn10, decimalColumn11, decimalColumn12, decimalColumn13, decimalColumn14, decimalColumn15, decimalColumn16, decimalColumn17, decimalColumn18, decimalColumn19, decimalColumn20, decimalColumn21, decimalColumn22, decimalColumn23, decimalColumn24, decimalColumn25, decimalColumn26, decimalColumn27, decimalColumn28, decimalColumn29, decimalColumn30, decimalColumn31, decimalColumn32, decimalColumn33, decimalColumn34, c.Int(nullable: false), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.Decimal(precision: 18, scale: 4), c.String(nullable: false, maxLength: 128), c.Int(), c.Int() };
        }
    }
}
