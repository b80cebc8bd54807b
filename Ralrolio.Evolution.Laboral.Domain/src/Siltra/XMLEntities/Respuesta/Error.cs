using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Error
    {

        private string codigoErrField;

        private string descripcionField;

        /// <remarks/>
        public string CodigoErr
        {
            get
            {
                return this.codigoErrField;
            }
            set
            {
                this.codigoErrField = value;
            }
        }

        /// <remarks/>
        public string Descripcion
        {
            get
            {
                return this.descripcionField;
            }
            set
            {
                this.descripcionField = value;
            }
        }
    }
}
