/*
 * Creates and removes the initial database schema as an Entity Framework code-first migration:
 * five tables for users, attachments, attachment descriptions, rules and predefined rules. Up
 * builds the tables and Down removes them in reverse dependency order, so applying one and then
 * the other leaves the database without these tables. The explicit IMigrationMetadata members give
 * Entity Framework the migration's identity and its stored model snapshot. The only relationship
 * declared is from attachment descriptions to attachments, and the drop order in Down is built
 * around it.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Entity Framework records this string in its migrations history table and orders
        /// migrations by it. Changing it makes an already applied database see this as a new,
        /// pending migration.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "201107041333216_Initial"; }
        }
        
        /// <summary>
        /// Returning null means no source model snapshot is supplied for this migration.
        /// </summary>
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        /// <summary>
        /// Reads the model snapshot stored under the resource key "Target". Entity Framework
        /// compares it with the current model to decide whether later model changes still need a
        /// migration.
        /// </summary>
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        /// <summary>
        /// Tables are created one after another. ASTAttachments must exist before
        /// ASTAttachmentDescriptions because the latter declares a foreign key to it. The other
        /// tables declare no relationships, so their place in the sequence is free.
        /// </summary>
        public override void Up()
        {
            // UserId is an identity primary key. State_Id, LanguageId, City_Id and CreatedBy are
            // plain non-null integers with no foreign keys, so the database does not check them
            // against any table. String columns without nullable: false accept null, and
            // LastAccess and LastActivity are nullable datetime2 values.
            CreateTable(
                "dbo.ASTUsers",
                c => new
                    {
                        UserId = c.Int(nullable: false, identity: true),
                        UserName = c.String(maxLength: 100),
                        Password = c.String(maxLength: 100),
                        FirstName = c.String(maxLength: 100),
                        Surname = c.String(maxLength: 100),
                        Email = c.String(maxLength: 100),
                        Tel = c.String(maxLength: 20),
                        Phone = c.String(maxLength: 20),
                        Extension = c.String(maxLength: 20),
                        Address = c.String(maxLength: 150),
                        TaxId = c.String(maxLength: 20),
                        State_Id = c.Int(nullable: false),
                        LanguageId = c.Int(nullable: false),
                        City_Id = c.Int(nullable: false),
                        LastAccessClientAddress = c.String(maxLength: 100),
                        CreatedOn = c.DateTime(nullable: false, storeType: "datetime2"),
                        CreatedBy = c.Int(nullable: false),
                        LastAccess = c.DateTime(storeType: "datetime2"),
                        LastActivity = c.DateTime(storeType: "datetime2"),
                        Locked = c.Int(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        IsRetained = c.Boolean(nullable: false),
                        IsConfirmed = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.UserId);
            
            // Extension allows at most 4 characters, and Size is a 64-bit integer so file sizes
            // beyond the int range fit. The IsDeleted and IsRetained columns are non-null flags,
            // so inserts must always supply them.
            CreateTable(
                "dbo.ASTAttachments",
                c => new
                    {
                        AttachmentId = c.Int(nullable: false, identity: true),
                        FileName = c.String(maxLength: 128),
                        AttachmentType = c.Int(nullable: false),
                        Extension = c.String(maxLength: 4),
                        Size = c.Long(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, storeType: "datetime2"),
                        CreatedBy = c.Int(nullable: false),
                        LastModified = c.DateTime(nullable: false, storeType: "datetime2"),
                        ModifiedBy = c.Int(nullable: false),
                        IsRetained = c.Boolean(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.AttachmentId);
            
            // Each description row points at one attachment through AttachmentId. An attachment
            // can therefore have several descriptions, for example one per LanguageCode, since no
            // unique constraint is declared on that pair.
            CreateTable(
                "dbo.ASTAttachmentDescriptions",
                c => new
                    {
                        AttachmentDescriptionId = c.Int(nullable: false, identity: true),
                        AttachmentId = c.Int(nullable: false),
                        Description = c.String(maxLength: 1024),
                        LanguageCode = c.Int(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        IsRetained = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, storeType: "datetime2"),
                        CreatedBy = c.Int(nullable: false),
                        LastModified = c.DateTime(nullable: false, storeType: "datetime2"),
                        ModifiedBy = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AttachmentDescriptionId)
                .ForeignKey("dbo.ASTAttachments", t => t.AttachmentId, cascadeDelete: true)
                .Index(t => t.AttachmentId);
            
            // The primary key column is the lowercase id. Version and odGuid are declared with
            // unicode: false, which gives non-Unicode columns limited to 1 and 36 characters
            // respectively.
            CreateTable(
                "dbo.RSLRule",
                c => new
                    {
                        id = c.Int(nullable: false, identity: true),
                        StatusCode = c.Int(nullable: false),
                        Code = c.Int(nullable: false),
                        Version = c.String(maxLength: 1, unicode: false),
                        Name = c.String(maxLength: 250),
                        Note = c.String(maxLength: 1000),
                        odGuid = c.String(maxLength: 36, unicode: false),
                        Position = c.Int(nullable: false),
                        DepartamentId = c.Int(),
                        DistrictId = c.Int(),
                        Remunerative = c.Boolean(nullable: false),
                        TaxableEarning = c.Boolean(nullable: false),
                        Percent = c.Boolean(nullable: false),
                        Result = c.Boolean(nullable: false),
                        Type = c.Boolean(nullable: false),
                        DailyNumber = c.Int(nullable: false),
                        Hours = c.Int(nullable: false),
                        CalculationBasis = c.Boolean(nullable: false),
                        LastAmount = c.Boolean(nullable: false),
                        NoAmountProportionPerMinutes = c.Boolean(nullable: false),
                        NoAmountProportionPerDays = c.Boolean(nullable: false),
                        NoAmount = c.Boolean(nullable: false),
                        NoMonth = c.Boolean(nullable: false),
                        NoDays = c.Boolean(nullable: false),
                        NoHoursRelative = c.Boolean(nullable: false),
                        NoHours = c.Boolean(nullable: false),
                        NoFinancialCredit = c.Boolean(nullable: false),
                        NoUnitValue = c.Int(nullable: false),
                        NoEqualProportionPerMinutes = c.Boolean(nullable: false),
                        NoEqualProportionPerDays = c.Boolean(nullable: false),
                        NoEqualAmount = c.Boolean(nullable: false),
                        NoProportionSeptember = c.Boolean(nullable: false),
                        NoProportionGratification = c.Boolean(nullable: false),
                        NoProportionAccrued = c.Boolean(nullable: false),
                        NoSeptember = c.Boolean(nullable: false),
                        MultipleCi = c.Boolean(nullable: false),
                        NoFraction = c.Boolean(nullable: false),
                        NoIncreaseCompany = c.Boolean(nullable: false),
                        NoAmountApproximation = c.Boolean(nullable: false),
                        ReductionOfVacation = c.Boolean(nullable: false),
                        Founded = c.Boolean(nullable: false),
                        SalesCommission = c.Boolean(nullable: false),
                        Rmv = c.Boolean(nullable: false),
                        NoProportionDays = c.Int(nullable: false),
                        NoIncreaseCompanyNotAfp = c.Boolean(nullable: false),
                        NoIncreaseCompanyAfp = c.Boolean(nullable: false),
                        Lowest = c.Boolean(nullable: false),
                        MonthQuantity = c.Int(nullable: false),
                        AifReduces = c.Boolean(nullable: false),
                        NoConsiderVacation = c.Boolean(nullable: false),
                        VisualFilter = c.Boolean(nullable: false),
                        NoConsiderSummation = c.Boolean(nullable: false),
                        EarningsAccreditationTemporally = c.Boolean(nullable: false),
                        EarningsAccreditationPermanent = c.Boolean(nullable: false),
                        IsObsolete = c.Boolean(nullable: false),
                        IsRetained = c.Boolean(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        ETS = c.Boolean(nullable: false),
                        CUSP = c.Boolean(nullable: false),
                        MT = c.Boolean(nullable: false),
                        ETC = c.Boolean(nullable: false),
                        COV = c.Boolean(nullable: false),
                        Tramo = c.Boolean(nullable: false),
                        BancoNacionalNumeroFormula = c.Int(nullable: false),
                        Dt = c.Boolean(nullable: false),
                        Parcialidad = c.Int(nullable: false),
                        ConceptoMastercompra = c.String(maxLength: 50),
                        Reg = c.Boolean(nullable: false),
                        IVA = c.Boolean(nullable: false),
                        NoProportionalSep = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.id);
            
            // RuleId, RegionId, UnitId, PayrollTypeId and GroupConceptsId are stored as plain
            // integers. Because no foreign keys are declared, a RuleId that matches no RSLRule row
            // is still accepted.
            CreateTable(
                "dbo.RSLRulePredefinidas",
                c => new
                    {
                        id = c.Int(nullable: false, identity: true),
                        codigo = c.Int(nullable: false),
                        RuleId = c.Int(nullable: false),
                        RegionId = c.Int(nullable: false),
                        UnitId = c.Int(nullable: false),
                        PayrollTypeId = c.Int(nullable: false),
                        GroupConceptsId = c.Int(nullable: false),
                        Obligatory = c.Boolean(nullable: false),
                        Display = c.Boolean(nullable: false),
                        StatusCode = c.Int(nullable: false),
                        Order = c.Int(nullable: false),
                        IsDelete = c.Boolean(nullable: false),
                        createdUser = c.Int(nullable: false),
                        createdDate = c.DateTime(nullable: false),
                        LastModified = c.DateTime(nullable: false),
                        ModifiedBy = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.id);
            
        }
        
        /// <summary>
        /// Reverses Up. The foreign key and its index are removed first, and the tables are dropped
        /// afterwards.
        /// </summary>
        public override void Down()
        {
            // The constraint is identified by dependent table, column and principal table,
            // matching the ForeignKey call in Up. It must go before ASTAttachments is dropped, or
            // the drop fails because the table is still referenced.
            DropForeignKey("dbo.ASTAttachmentDescriptions", "AttachmentId", "dbo.ASTAttachments");
            // The index is named by its column list, mirroring the Index call in Up.
            DropIndex("dbo.ASTAttachmentDescriptions", new[] { "AttachmentId" });
            DropTable("dbo.RSLRulePredefinidas");
            DropTable("dbo.RSLRule");
            // ASTAttachmentDescriptions is dropped before ASTAttachments, following the dependency
            // order set up in Up.
            DropTable("dbo.ASTAttachmentDescriptions");
            DropTable("dbo.ASTAttachments");
            DropTable("dbo.ASTUsers");
        }
    }
}
