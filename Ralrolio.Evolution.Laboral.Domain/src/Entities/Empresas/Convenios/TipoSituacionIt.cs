using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Enumerado que representa los diferentes valores posibles para incluir en los calculos de los conceptos de Garantias de la IT. Estos valores
    /// son iguales que en la Entidad Baja.
    /// </summary>
    [DataContract]
    public enum TipoSituacionIt
    {
        /// <summary>
        /// Cuando se aplique el concepto, indica que la IT ha sido originada por Enfermedad sin hospitalizaciòn o cirugía menor
        /// </summary>
        [EnumMember]
        EnfermedadSinHospitalizacion = 0,

        /// <summary>
        /// Cuando se aplique el concepto, indica que la IT ha sido originada por Accidente de Trabajo sin hospitalización
        /// </summary>
        [EnumMember]
        AccidenteSinHospitalizacion = 1,

        /// <summary>
        /// Cuando se aplique el concepto, indica que la IT ha sido originada por Maternidad
        /// </summary>
        [EnumMember]
        Maternidad = 2,

        /// <summary>
        /// Cuando se aplique el concepto, indica que la IT ha sido originada por Enfermedad con hospitalización
        /// </summary>
        [EnumMember]
        EnfermedadConHospitalizacion = 3,

        /// <summary>
        /// Cuando se aplique el concepto, indica que la IT ha sido originada por Accidente de Trabajo con hospitalización
        /// </summary>
        [EnumMember]
        AccidenteConHospitalizacion = 4,

        /// <summary>
        /// Cuando se aplique el concepto, indica que la IT ha sido originada por Riesgo Embarazo
        /// </summary>
        [EnumMember]
        RiesgoEmbarazo =5
        
    }
}
