namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Variaciones_PeriodosIT_Added_Activiad_Agente_Lesion_ParteCuerpo_ComoSeHaLesionado : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Variaciones_PeriodosIT_Added_Activiad_Agente_Lesion_ParteCuerpo_ComoSeHaLesionado));
        
        string IMigrationMetadata.Id
        {
            get { return "201605270955491_Variaciones_PeriodosIT_Added_Activiad_Agente_Lesion_ParteCuerpo_ComoSeHaLesionado"; }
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
