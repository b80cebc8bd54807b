namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.TrabajadoresTramos {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos", IsNullable=false)]
    public class LiquidacionMes {
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo mesLiquidativoField;

        private DatoSolicitado[] datosMesField;

        private Trabajador[] trabajadoresField;

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo MesLiquidativo {
            get {
                return this.mesLiquidativoField;
            }
            set {
                this.mesLiquidativoField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("DatoSolicitado", IsNullable=false)]
        public DatoSolicitado[] DatosMes {
            get {
                return this.datosMesField;
            }
            set {
                this.datosMesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Trabajador", IsNullable=false)]
        public Trabajador[] Trabajadores {
            get {
                return this.trabajadoresField;
            }
            set {
                this.trabajadoresField = value;
            }
        }
    }
}
