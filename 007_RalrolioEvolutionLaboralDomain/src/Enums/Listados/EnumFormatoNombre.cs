using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    /// <summary>
    /// Only Description labels are given, with no Value codes, so the numeric value or the member
    /// name is what gets stored.
    /// </summary>
    [DataContract]
    public enum EnumFormatoNombre
    {
        [Description("Código centro")]
        [EnumMember]
        CodCentro = 0,
        [System.ComponentModel.Description("CodCentro")]
        CODIGO_CENTRO = CodCentro,

        [Description("Código empresa")]
        [EnumMember]
        CodEmpresa = 1,
        [System.ComponentModel.Description("CodEmpresa")]
        CODIGO_EMPRESA = CodEmpresa,

        [Description("Nombre empresa")]
        [EnumMember]
        NombreEmpresa = 2,
        [System.ComponentModel.Description("NombreEmpresa")]
        NOMBRE_EMPRESA = NombreEmpresa,

        [Description("Código cuenta cotización")]
        [EnumMember]
        CodigoCuentaCotizacion = 3,
        [System.ComponentModel.Description("CodigoCuentaCotizacion")]
        CODIGO_CUENTA_COTIZACION = CodigoCuentaCotizacion,

        [Description("Nombre trabajador")]
        [EnumMember]
        NombreTrabajador = 4,
        [System.ComponentModel.Description("NombreTrabajador")]
        NOMBRE_TRABAJADOR = NombreTrabajador,

        [Description("NIF trabajador")]
        [EnumMember]
        NifTrabajador = 5,
        [System.ComponentModel.Description("NifTrabajador")]
        NIF_NIE = NifTrabajador,

        [Description("Código trabajador")]
        [EnumMember]
        CodTrabajador = 6,
        [System.ComponentModel.Description("CodTrabajador")]
        CODIGO_TRABAJADOR = CodTrabajador,

        [Description("NAF")]
        [EnumMember]
        NAF = 7,

        [Description("Año")]
        [EnumMember]
        Anyo = 8,
        [System.ComponentModel.Description("Anyo")]
        ANYO = Anyo,

        [Description("Mes")]
        [EnumMember]
        Mes = 9,
        [System.ComponentModel.Description("Mes")]
        MES = Mes,

        [Description("Dia")]
        [EnumMember]
        Dia = 10,
        [System.ComponentModel.Description("Dia")]
        DIA = Dia,

        [Description("Fecha Alta")]
        [EnumMember]
        FechaAlta = 11,
        [System.ComponentModel.Description("FechaAlta")]
        FECHA_ALTA = FechaAlta,
    }
}
