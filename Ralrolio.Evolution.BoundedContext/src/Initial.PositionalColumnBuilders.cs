/*
 * Builds column definitions for the Initial migration as static factory methods. Each takes an
 * Entity Framework ColumnBuilder and returns its columns as one positional bc or bi value, with no
 * property names. Five of the factories, zo through zs, produce the same eight-column shape: an
 * identity key, four strings, two date-times and a required integer. The sixth, zt, produces a
 * thirty-two column shape that mixes required flags, doubles, strings and a run of integers with
 * no nullability setting. The methods share no state and need no call order. Because they are
 * private, only the other parts of the partial Initial class can reach them.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class Initial : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        
        /// <summary>
        /// Returns eight ColumnModel values in a fixed order. Position one is a non-nullable
        /// identity int, two and three are strings, four and five are date-times, six and seven are
        /// strings, and eight is a non-nullable int. Every generic argument is ColumnModel, so the
        /// compiler cannot catch two columns swapped in the constructor call; the argument order
        /// alone ties each model to its slot. Only the first and last columns pass nullable: false.
        /// The others leave nullability to the builder's defaults, and none of the strings sets a
        /// maximum length.
        /// </summary>
        private static bc<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>zo(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => 
            new bc<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.String(),
                c.String(),
                c.DateTime(),
                c.DateTime(),
                c.String(),
                c.String(),
                c.Int(nullable: false));
        
        /// <summary>
        /// Yields the same eight columns as zo, argument for argument, but as a separate method.
        /// Editing one therefore leaves the other unchanged, and a change meant for both has to be
        /// made in each. The signature takes a ColumnBuilder and returns a value, which matches the
        /// Func&lt;ColumnBuilder, TColumns&gt; column-factory form that DbMigration.CreateTable
        /// accepts.
        /// </summary>
        private static bc<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>zp(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => 
            new bc<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.String(),
                c.String(),
                c.DateTime(),
                c.DateTime(),
                c.String(),
                c.String(),
                c.Int(nullable: false));
        
        /// <summary>
        /// Invokes the builder again every time it runs, so each call yields its own set of eight
        /// models even though the shape matches zo and zp. Traced through: the identity int sits
        /// first and the required int last, which makes two non-nullable columns out of eight. The
        /// six columns in between carry no nullable argument.
        /// </summary>
        private static bc<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>zq(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => 
            new bc<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.String(),
                c.String(),
                c.DateTime(),
                c.DateTime(),
                c.String(),
                c.String(),
                c.Int(nullable: false));
        
        /// <summary>
        /// Repeats the eight-column layout. The DateTime calls at positions four and five take no
        /// arguments, so unlike the integer columns they are not marked non-nullable. The strings
        /// at positions two, three, six and seven likewise carry no length, precision or
        /// nullability settings, so whatever the builder defaults to applies to them.
        /// </summary>
        private static bc<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>zr(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => 
            new bc<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.String(),
                c.String(),
                c.DateTime(),
                c.DateTime(),
                c.String(),
                c.String(),
                c.Int(nullable: false));
        
        /// <summary>
        /// Fifth copy of the eight-column layout. If a column is added or removed here, the arity
        /// of bc has to change with it. The return type and the new expression each list eight
        /// ColumnModel type arguments, and the constructor call passes eight builder results, so
        /// all three must stay the same length.
        /// </summary>
        private static bc<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>zs(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => 
            new bc<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.String(),
                c.String(),
                c.DateTime(),
                c.DateTime(),
                c.String(),
                c.String(),
                c.Int(nullable: false));
        
        /// <summary>
        /// Returns thirty-two columns in one bi value, again matched to generic positions purely by
        /// order. Counting from one: 1 is the identity int; 2, 3, 5, 6, 7, 22 and 23 are required
        /// booleans; 4, 8 to 11, 18 and 19 are strings; 12 to 16 and 20 are required doubles; 17 is
        /// the only date-time; 21 and 24 are required ints; and 25 to 32 are eight ints with no
        /// nullable argument. Inserting a column in the middle moves every later position by one.
        /// </summary>
        private static bi<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>zt(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => 
            new bi<
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel, 
                System.Data.Entity.Migrations.Model.ColumnModel>(
                c.Int(nullable: false, identity: true),
                c.Boolean(nullable: false),
                c.Boolean(nullable: false),
                c.String(),
                c.Boolean(nullable: false),
                c.Boolean(nullable: false),
                c.Boolean(nullable: false),
                c.String(),
                c.String(),
                c.String(),
                c.String(),
                c.Double(nullable: false),
                c.Double(nullable: false),
                c.Double(nullable: false),
                c.Double(nullable: false),
                c.Double(nullable: false),
                c.DateTime(),
                c.String(),
                c.String(),
                c.Double(nullable: false),
                c.Int(nullable: false),
                c.Boolean(nullable: false),
                c.Boolean(nullable: false),
                c.Int(nullable: false),
                c.Int(),
                c.Int(),
                c.Int(),
                c.Int(),
                c.Int(),
                c.Int(),
                c.Int(),
                c.Int());
    }
}
