namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Version_1_0_18 : IMigrationMetadata
    {
        System.String IMigrationMetadata.Id
        {
            get { return "201801110943485_Version_1_0_18"; }
        }
        
        System.String IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        System.String IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_0_18));
    }
}
