namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class IDCONTRATO_0001 : RESPUESTA_CONTRATA_ERRORES_RESULTADO {
    }
}
