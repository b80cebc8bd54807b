/*
 * Name-part choices numbered 0 to 11, each with a Description label and no Value attribute. The
 * integer follows declaration order, so reordering members changes stored integers even though the
 * serialized names stay the same.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    [DataContract]
    public enum EnumFormatoNombre
    {
        [Description("Código centro")]
        [EnumMember]
        CodCentro = 0,

        [Description("Código empresa")]
        [EnumMember]
        CodEmpresa = 1,

        [Description("Nombre empresa")]
        [EnumMember]
        NombreEmpresa = 2,

        [Description("Código cuenta cotización")]
        [EnumMember]
        CodigoCuentaCotizacion = 3,

        [Description("Nombre trabajador")]
        [EnumMember]
        NombreTrabajador = 4,

        [Description("NIF trabajador")]
        [EnumMember]
        NifTrabajador = 5,

        [Description("Código trabajador")]
        [EnumMember]
        CodTrabajador = 6,

        [Description("NAF")]
        [EnumMember]
        NAF = 7,

        /// <summary>
        /// Anyo, Mes and Dia are separate members numbered 8 to 10, while FechaAlta at 11 is a
        /// single entry of its own.
        /// </summary>
        [Description("Año")]
        [EnumMember]
        Anyo = 8,

        [Description("Mes")]
        [EnumMember]
        Mes = 9,

        [Description("Dia")]
        [EnumMember]
        Dia = 10,

        [Description("Fecha Alta")]
        [EnumMember]
        FechaAlta = 11,
    }
}
