namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using Ralrolio.Evolution.BoundedContext.Utilities;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class SetNumericFieldsToCeroInSueldos2 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SetNumericFieldsToCeroInSueldos2));
        
        string IMigrationMetadata.Id
        {
            get { return "201603171532080_SetNumericFieldsToCeroInSueldos2"; }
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
            Sql(SqlUtilities.GetSqlToInitializeAllNumericFieldsInTable("Sueldoes"));
        }
        
        public override void Down()
        {
        }
    }
}
