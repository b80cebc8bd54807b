namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk.MarcalAsesor {
    using Ralrolio.Core.Infraestructure.Utils;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Empresa {
        
        private string cifEmpresaField;
        
        private EmpresaNominasEmpleadosEmpleado[] nominasEmpleadosField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CifEmpresa {
            get {
                return this.cifEmpresaField;
            }
            set {
                this.cifEmpresaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Empleado", typeof(EmpresaNominasEmpleadosEmpleado), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public EmpresaNominasEmpleadosEmpleado[] NominasEmpleados {
            get {
                return this.nominasEmpleadosField;
            }
            set {
                this.nominasEmpleadosField = value;
            }
        }

        public int GetTipoDocumento(string tipoDocumento)
        {
            switch(tipoDocumento)
            {
                case "Nomina": return TipoDocumentoMarcalEnum.Nomina.GetIntValue();
                case "PagasExtra": return TipoDocumentoMarcalEnum.PagasExtra.GetIntValue();
                case "Finiquiito":
                case "Finiquito": return TipoDocumentoMarcalEnum.Finiquito.GetIntValue();
                default: return TipoDocumentoMarcalEnum.Nomina.GetIntValue();
            }
        }
        public string GetTipoDocumentoDescription(string tipoDocumento)
        {
            switch (tipoDocumento)
            {
                case "Nomina": return TipoDocumentoMarcalEnum.Nomina.GetDescription();
                case "PagasExtra": return TipoDocumentoMarcalEnum.PagasExtra.GetDescription();
                case "Finiquiito":
                case "Finiquito": return TipoDocumentoMarcalEnum.Finiquito.GetDescription();
                default: return TipoDocumentoMarcalEnum.Nomina.GetDescription();
            }
        }
    }
}
