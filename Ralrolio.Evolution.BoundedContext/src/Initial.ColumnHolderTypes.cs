/*
 * Describes, as Entity Framework migration column models, the columns of several tables used by
 * the Initial migration. Each Build…Columns method receives a ColumnBuilder, calls one builder
 * method per column in a fixed order, and packs the resulting ColumnModel objects into the holder
 * class whose arity matches. The position of an argument in the constructor call therefore decides
 * which ResultN property it lands in. Each factory has the shape of the columns function that
 * DbMigration.CreateTable accepts: a function from ColumnBuilder to an object whose properties are
 * the columns. The holders keep no reference to the builder and share no state, and every factory
 * call creates a new holder.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Not exactly a tuple. 
        /// </summary>
        public class AuditedColumns<TResult1, TResult2, TResult3, TResult4, TResult5, TResult6, TResult7, TResult8>
        {
            /// <summary>
            /// Assigns each argument, unchanged, to the property with the same index, so result1
            /// goes to Result1 and result8 to Result8. Nothing is validated: a null argument leaves
            /// that property null, and no argument is ever rejected.
            /// </summary>
            public AuditedColumns(TResult1 result1, TResult2 result2, TResult3 result3, TResult4 result4, TResult5 result5, TResult6 result6, TResult7 result7, TResult8 result8)
            {
                Result1 = result1;
                Result2 = result2;
                Result3 = result3;
                Result4 = result4;
                Result5 = result5;
                Result6 = result6;
                Result7 = result7;
                Result8 = result8;
            }
            
            /// <summary>
            /// Every property has a public setter, so unlike System.Tuple a holder can be changed
            /// after construction. Anyone reading a holder later sees such changes. The generic
            /// parameters leave the element types open, although every factory in this class fills
            /// all of them with ColumnModel.
            /// </summary>
            public TResult1 Result1 { get; set; }
            public TResult2 Result2 { get; set; }
            public TResult3 Result3 { get; set; }
            public TResult4 Result4 { get; set; }
            public TResult5 Result5 { get; set; }
            public TResult6 Result6 { get; set; }
            public TResult7 Result7 { get; set; }
            public TResult8 Result8 { get; set; }
        }
        
        /// <summary>
        /// Not exactly a tuple. 
        /// </summary>
        public class AccountColumns<TResult1, TResult2, TResult3, TResult4, TResult5, TResult6, TResult7, TResult8, TResult9, TResult10, TResult11, TResult12, TResult13, TResult14, TResult15, TResult16, 
            TResult17>
        {
            /// <summary>
            /// Takes all seventeen values in one flat call. System.Tuple stops at eight type
            /// parameters and needs a nested rest tuple for more, so a tuple of this size would
            /// reach its later items through that nesting. Here each value sits directly in its own
            /// property, Result1 through Result17.
            /// </summary>
            public AccountColumns(TResult1 result1, TResult2 result2, TResult3 result3, TResult4 result4, TResult5 result5, TResult6 result6, TResult7 result7, TResult8 result8, TResult9 result9, TResult10 result10, TResult11 result11, TResult12 result12, TResult13 result13, TResult14 result14, TResult15 result15, TResult16 result16, TResult17 result17)
            {
                // As in the other holders, this is a plain positional copy: swapping two arguments
                // at a call site silently swaps the columns, because every parameter here is the
                // same ColumnModel type and the compiler cannot catch it.
                Result1 = result1;
                Result2 = result2;
                Result3 = result3;
                Result4 = result4;
                Result5 = result5;
                Result6 = result6;
                Result7 = result7;
                Result8 = result8;
                Result9 = result9;
                Result10 = result10;
                Result11 = result11;
                Result12 = result12;
                Result13 = result13;
                Result14 = result14;
                Result15 = result15;
                Result16 = result16;
                Result17 = result17;
            }
            
            /// <summary>
            /// Properties are declared in index order, Result1 to Result17. Code that walks the
            /// properties in declaration order therefore meets them in the same order the factory
            /// built them.
            /// </summary>
            public TResult1 Result1 { get; set; }
            public TResult2 Result2 { get; set; }
            public TResult3 Result3 { get; set; }
            public TResult4 Result4 { get; set; }
            public TResult5 Result5 { get; set; }
            public TResult6 Result6 { get; set; }
            public TResult7 Result7 { get; set; }
            public TResult8 Result8 { get; set; }
            public TResult9 Result9 { get; set; }
            public TResult10 Result10 { get; set; }
            public TResult11 Result11 { get; set; }
            public TResult12 Result12 { get; set; }
            public TResult13 Result13 { get; set; }
            public TResult14 Result14 { get; set; }
            public TResult15 Result15 { get; set; }
            public TResult16 Result16 { get; set; }
            public TResult17 Result17 { get; set; }
        }
        
        /// <summary>
        /// Not exactly a tuple. 
        /// </summary>
        public class AccountMappingColumns<TResult1, TResult2, TResult3, TResult4, TResult5, TResult6, TResult7>
        {
            /// <summary>
            /// Seven-slot holder, filled only by BuildCuentaColumns. Each argument is stored in the
            /// property with the matching index, with no checks.
            /// </summary>
            public AccountMappingColumns(TResult1 result1, TResult2 result2, TResult3 result3, TResult4 result4, TResult5 result5, TResult6 result6, TResult7 result7)
            {
                Result1 = result1;
                Result2 = result2;
                Result3 = result3;
                Result4 = result4;
                Result5 = result5;
                Result6 = result6;
                Result7 = result7;
            }
            
            public TResult1 Result1 { get; set; }
            public TResult2 Result2 { get; set; }
            public TResult3 Result3 { get; set; }
            public TResult4 Result4 { get; set; }
            public TResult5 Result5 { get; set; }
            public TResult6 Result6 { get; set; }
            public TResult7 Result7 { get; set; }
        }
        
        /// <summary>
        /// Not exactly a tuple. 
        /// </summary>
        public class DeclarationColumns<TResult1, TResult2, TResult3, TResult4, TResult5, TResult6, TResult7, TResult8>
        {
            /// <summary>
            /// Eight-slot holder with the same arity as AuditedColumns but a separate type, so the
            /// two cannot be passed for one another. It is filled only by BuildPdtColumns.
            /// </summary>
            public DeclarationColumns(TResult1 result1, TResult2 result2, TResult3 result3, TResult4 result4, TResult5 result5, TResult6 result6, TResult7 result7, TResult8 result8)
            {
                Result1 = result1;
                Result2 = result2;
                Result3 = result3;
                Result4 = result4;
                Result5 = result5;
                Result6 = result6;
                Result7 = result7;
                Result8 = result8;
            }
            
            public TResult1 Result1 { get; set; }
            public TResult2 Result2 { get; set; }
            public TResult3 Result3 { get; set; }
            public TResult4 Result4 { get; set; }
            public TResult5 Result5 { get; set; }
            public TResult6 Result6 { get; set; }
            public TResult7 Result7 { get; set; }
            public TResult8 Result8 { get; set; }
        }
        
        /// <summary>
        /// Not exactly a tuple. 
        /// </summary>
        public class PeriodColumns<TResult1, TResult2, TResult3, TResult4>
        {
            /// <summary>
            /// Four-slot holder, filled only by BuildPeriodoColumns. The smallest holder here; each
            /// argument is stored unchanged.
            /// </summary>
            public PeriodColumns(TResult1 result1, TResult2 result2, TResult3 result3, TResult4 result4)
            {
                Result1 = result1;
                Result2 = result2;
                Result3 = result3;
                Result4 = result4;
            }
            
            public TResult1 Result1 { get; set; }
            public TResult2 Result2 { get; set; }
            public TResult3 Result3 { get; set; }
            public TResult4 Result4 { get; set; }
        }
        
        /// <summary>
        /// Not exactly a tuple. 
        /// </summary>
        public class PayItemColumns<TResult1, TResult2, TResult3, TResult4, TResult5, TResult6>
        {
            /// <summary>
            /// Six-slot holder, filled only by BuildRemuneracionColumns. Each argument is stored in
            /// the property with the matching index.
            /// </summary>
            public PayItemColumns(TResult1 result1, TResult2 result2, TResult3 result3, TResult4 result4, TResult5 result5, TResult6 result6)
            {
                Result1 = result1;
                Result2 = result2;
                Result3 = result3;
                Result4 = result4;
                Result5 = result5;
                Result6 = result6;
            }
            
            public TResult1 Result1 { get; set; }
            public TResult2 Result2 { get; set; }
            public TResult3 Result3 { get; set; }
            public TResult4 Result4 { get; set; }
            public TResult5 Result5 { get; set; }
            public TResult6 Result6 { get; set; }
        }
        /// <summary>
        /// C# evaluates arguments left to right, so the builder calls run in the same order as
        /// Result1 to Result8. Layout: Result1 is a non-nullable identity int; Result2–3 are
        /// strings; Result4–5 are DateTime; Result6–7 are strings; Result8 is a non-nullable int.
        /// Calls with no arguments leave nullability and facets to the builder defaults. A null c
        /// throws NullReferenceException at the first c.Int call, before any holder exists.
        /// </summary>
        private static AuditedColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> BuildCentroColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => new AuditedColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Int(nullable: false, identity: true),
            c.String(),
            c.String(),
            c.DateTime(),
            c.DateTime(),
            c.String(),
            c.String(),
            c.Int(nullable: false));
        /// <summary>
        /// Builds the same eight-column layout as BuildCentroColumns, column for column: an
        /// identity int, two strings, two DateTime, two strings and a non-nullable int. Each
        /// factory spells its columns out separately, so changing one leaves the others as they
        /// are.
        /// </summary>
        private static AuditedColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> BuildMonedaColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => new AuditedColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Int(nullable: false, identity: true),
            c.String(),
            c.String(),
            c.DateTime(),
            c.DateTime(),
            c.String(),
            c.String(),
            c.Int(nullable: false));
        /// <summary>
        /// Same AuditedColumns layout as BuildCentroColumns and BuildMonedaColumns; 1 identity + 2
        /// string + 2 DateTime + 2 string + 1 int gives the eight slots.
        /// </summary>
        private static AuditedColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> BuildCadenaProductivaColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => new AuditedColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Int(nullable: false, identity: true),
            c.String(),
            c.String(),
            c.DateTime(),
            c.DateTime(),
            c.String(),
            c.String(),
            c.Int(nullable: false));
        /// <summary>
        /// Seventeen columns, counted as 1 + 2 + 6 + 3 + 2 + 1 + 2. Result1 is the identity int.
        /// Result2–3 are strings. Result4–9 are six non-nullable booleans, and Result10–12 are
        /// non-nullable ints. Result13–14 are two more non-nullable booleans, and Result15 is a
        /// non-nullable int. Result16–17 are ints with no nullable argument, differing from
        /// Result15 only in that. Moving any call shifts every later column to a different ResultN.
        /// </summary>
        private static AccountColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> BuildCuentaContableColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => new AccountColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
                        c.Int(nullable: false, identity: true),
                        c.String(),
                        c.String(),
                        c.Boolean(nullable: false),
                        c.Boolean(nullable: false),
                        c.Boolean(nullable: false),
                        c.Boolean(nullable: false),
                        c.Boolean(nullable: false),
                        c.Boolean(nullable: false),
                        c.Int(nullable: false),
                        c.Int(nullable: false),
                        c.Int(nullable: false),
                        c.Boolean(nullable: false),
                        c.Boolean(nullable: false),
                        c.Int(nullable: false),
                        c.Int(),
                        c.Int());
        /// <summary>
        /// Seven columns, counted as 1 + 2 + 1 + 1 + 2. Result1 is the identity int and Result2–3
        /// are non-nullable ints. Result4 is a string and Result5 a non-nullable int. Result6–7 are
        /// ints left at the builder's default nullability. These last two match the closing two
        /// slots of BuildCuentaContableColumns.
        /// </summary>
        private static AccountMappingColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> BuildCuentaColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => new AccountMappingColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Int(nullable: false, identity: true),
            c.Int(nullable: false),
            c.Int(nullable: false),
            c.String(),
            c.Int(nullable: false),
            c.Int(),
            c.Int());
        /// <summary>
        /// Eight columns, counted as 1 + 2 + 4 + 1. Result1 is the identity int, Result2–3 strings,
        /// Result4–7 non-nullable booleans and Result8 a non-nullable int. It is built with
        /// DeclarationColumns, not AuditedColumns, although both have eight slots.
        /// </summary>
        private static DeclarationColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> BuildPdtColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => new DeclarationColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Int(nullable: false, identity: true),
            c.String(),
            c.String(),
            c.Boolean(nullable: false),
            c.Boolean(nullable: false),
            c.Boolean(nullable: false),
            c.Boolean(nullable: false),
            c.Int(nullable: false));
        /// <summary>
        /// Four columns, counted as 1 + 2 + 1. Result1 is the identity int, Result2–3 are strings
        /// and Result4 is a non-nullable int. The first three slots follow the same opening pattern
        /// as most factories here: identity int, then two strings.
        /// </summary>
        private static PeriodColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> BuildPeriodoColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => new PeriodColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Int(nullable: false, identity: true),
            c.String(),
            c.String(),
            c.Int(nullable: false));
        /// <summary>
        /// Same AuditedColumns layout as BuildCentroColumns: an identity int, two strings, two
        /// DateTime, two strings and a closing non-nullable int. That makes four factories in this
        /// class that produce this identical eight-column shape.
        /// </summary>
        private static AuditedColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> BuildPersonaColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => new AuditedColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Int(nullable: false, identity: true),
            c.String(),
            c.String(),
            c.DateTime(),
            c.DateTime(),
            c.String(),
            c.String(),
            c.Int(nullable: false));
        /// <summary>
        /// Six columns, counted as 1 + 3 + 2. Result1 is the identity int, Result2–4 are three
        /// strings and Result5–6 are non-nullable ints. Like every factory here, it starts with
        /// c.Int(nullable: false, identity: true), so Result1 is always the only identity column.
        /// </summary>
        private static PayItemColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> BuildRemuneracionColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => new PayItemColumns<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
            c.Int(nullable: false, identity: true),
            c.String(),
            c.String(),
            c.String(),
            c.Int(nullable: false),
            c.Int(nullable: false));
    }
}
