/*
 * Lists named options for data contract serialization, where members are numbered 0 to 20 with no
 * gaps, the first eight implicitly and the rest explicitly.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Members take values from 0 in declaration order, so reordering changes their numbers;
    /// serialized data carries member names, so renaming one breaks exchanged messages.
    /// </summary>
    [DataContract]
    public enum TipoSecuencia1Enum
    {
        [EnumMember]
        TipoSecuencia1Enum_CodigoTrabajador,

        [EnumMember]
        TipoSecuencia1Enum_NifNombreTrabajador,

        [EnumMember]
        TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador,

        [EnumMember]
        TipoSecuencia1Enum_NombreTrabajador,

        [EnumMember]
        TipoSecuencia1Enum_Apellidos,

        [EnumMember]
        TipoSecuencia1Enum_Departamento,
        
        [EnumMember]
        TipoSecuencia1Enum_NAF,

        [EnumMember]
        TipoSecuencia1Enum_NIF,
        /// <summary>
        /// TipoSecuencia1Enum_NIF takes the implicit value 7, so this explicit 8 continues without
        /// a gap; inserting an unnumbered member above would push NIF to 8, duplicating this value.
        /// </summary>
        [EnumMember]
        AltaSeguridadSocialNIF = 8,
        [EnumMember]
        ApellidoNombre = 9,
        [EnumMember]
        ApellidosNombre = 10,
        [EnumMember]
        EmpresaCentroCodigo = 11,
        [EnumMember]
        EmpresaCentroNAF = 12,
        [EnumMember]
        EmpresaCentroNIF = 13,
        [EnumMember]
        NifPasaporte = 14,
        [EnumMember]
        NumeroSNNumeroCentroTrabajador = 15,
        [EnumMember]
        NumeroTrabajadorActual = 16,
        [EnumMember]
        NumeroTrabajadorSN = 17,
        [EnumMember]
        Oneroso = 18,
        [EnumMember]
        PfsGestion = 19,
        /// <summary>
        /// A member added after this one without a number would take 21.
        /// </summary>
        [EnumMember]
        PorEmpresa = 20,
    }
}
