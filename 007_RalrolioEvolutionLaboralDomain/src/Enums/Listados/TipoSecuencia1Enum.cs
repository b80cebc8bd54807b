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
        TipoSecuencia1Enum_NIF
    }
}
