namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudCalculos {
    using System;
    using System.Runtime.Serialization;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [DataContract]
    public enum IndicadorCalculosDesglosados {
        
        /// <remarks/>
        [EnumMember]
        S,
    }
}
