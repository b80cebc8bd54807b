namespace Ralrolio.Evolution.BoundedContext.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Deudas_Added_Cancelado : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Deudas_Added_Cancelado));
        
        string IMigrationMetadata.Id
        {
            get { return "201608251019524_Deudas_Added_Cancelado"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
