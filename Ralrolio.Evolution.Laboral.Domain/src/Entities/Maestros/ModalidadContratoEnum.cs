/*
 * Contract modality codes with explicit integers running unbroken from 0 to 25, so reordering the
 * lines keeps every stored number.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado par el valor de la modalidad del contrato
    /// </summary>
    [DataContract]
    public enum ModalidadContratoEnum
    {
        /// <summary>
        /// Ordinario holds 0, which is the value any unset field of this type takes.
        /// </summary>
        [EnumMember]
        Ordinario =0,

        [EnumMember]
        FomentoContratacion =1,

        [EnumMember]
        PersonasConDiscapacidad =2,

        [EnumMember]
        ObraServicio=3,

        [EnumMember]
        Eventual =4,

        [EnumMember]
        Insercion =5,

        [EnumMember]
        Interinidad=6,

        [EnumMember]
        Practicas =7,

        [EnumMember]
        FormacionAprendizaje =8,

        [EnumMember]
        Relevo =9,

        [EnumMember]
        EmpresasInsercion =10,

        [EnumMember]
        JubiladoParcial =11,

        [EnumMember]
        PersonalInvestigador =12,

        [EnumMember]
        EventualCircunstanciasProduccion =13,

        [EnumMember]
        DeportistasProfesionales =14,
        /// <summary>
        /// Indefinido_construccion_obra, at 15, is the last member marked EnumMember; the members
        /// after it, 16 to 25, carry no data contract attribute.
        /// </summary>
        [EnumMember] Indefinido_construccion_obra = 15,
        CarenciaCondiciones = 16,
        PeriodoPrueba = 17,
        ModalidadesReguladasEnUltimasReformasLaborales = 18,
        OtrosSeñalados = 19,
        ContratoDePromocion = 20,
        TrabajoFijoDiscontinuo = 21,
        GeneradoPorEmpresaMenorCincuenta = 22,
        Obsoletos_13 = 23,
        Indefinido_Labora_13 = 24,
        Temporal_Labora_14 = 25,
    }
}
