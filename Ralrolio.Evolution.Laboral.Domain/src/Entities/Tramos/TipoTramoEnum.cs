/*
 * Defines the fixed set of segment kinds as explicitly numbered members. Because the DataContract
 * exposes these numbers, a number must never be reused for another kind.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Tramos
{
    /// <summary>
    /// The numbers are not contiguous; 4, 8, 9, 16 and 17 are unused, so existing stored values
    /// must keep their numbers.
    /// </summary>
    [DataContract]
    public enum TipoTramoEnum
    {
        /// <summary>
        /// Alta is 0, so an unset field of this type reads as Alta.
        /// </summary>
        [EnumMember]
        Alta = 0,

        [EnumMember]
        Sancion = 1,
        [EnumMember]
        ERETotal = 2,
        [EnumMember]
        EREParcial_Trabajado = 3,
        [EnumMember]
        EnfermedadEmpresa = 5,
        [EnumMember]
        EnfermedadINSS = 6,
        [EnumMember]
        Vacaciones = 7,
        [EnumMember]
        RiesgoEmbarazo = 10,
        [EnumMember]
        RiesgoEmbarazoParcial_Trabajado = 11,
        [EnumMember]
        Maternidad = 12,
        [EnumMember]
        MaternidadParcial_Trabajado = 13,
        [EnumMember]
        SalariosTramitacion = 14,
        [EnumMember]
        AccidenteLaboral = 15,
        [EnumMember]
        Absentismo = 18,
        [EnumMember]
        PermisoNoRetribuido = 19,
        [EnumMember]
        HuelgaTotal = 20,
        [EnumMember]
        EnfermedadPagoDirecto = 21,
        [EnumMember]
        AccidentePagoDirecto = 22,
        [EnumMember]
        EnfermedadINSS75 = 23,
        [EnumMember]
        TIEMPO_PARCIAL = 24,
        [EnumMember]
        TIEMPO_PARCIAL_CON_AGEM = 25,
        [EnumMember]
        TRABAJADOR_INACTIVO_DE_FIJOS_DISCONTINUOS = 26,
        /// <summary>
        /// From NoCotizado on, no member carries EnumMember. Under the DataContract,
        /// DataContractSerializer treats only the attributed members above as part of the contract.
        /// </summary>
        NoCotizado = 27,
        PrestacionSS = 28,
        FinIT = 29,
        Comunes_IT = 30,
        InicioIT = 31,
        IT = 32,
        /// <summary>
        /// ITParcial (33) and IT_Parcial (34) differ only by an underscore but are separate values,
        /// so comparisons must name the exact one.
        /// </summary>
        ITParcial = 33,
        IT_Parcial = 34,
        InicioLaboralAccidenteNoLaboralINSS = 35,
        AccidenteInssCertificado = 36,
        Baja = 37,
        Parados = 38,
        Jubilacion = 39,
        Paralizacion = 40,
        Atrasos = 41,
        Horas = 42,
        Secundario = 43,
        /// <summary>
        /// ANT jumps from 43 to 60, which leaves 44 to 59 unused as well. The highest value is
        /// FormProtEmpTotalReduccion at 72.
        /// </summary>
        ANT = 60,
        Cotizado = 61,
        REGIMEN_GENERAL_DENTRO_CONSORCIO = 62,
        ERE_Covid = 63,
        ERTE_COVID_19 = 64,
        Parcial_Finalizada_Mes = 65,
        FormProtEmpParcial = 66,
        FormProtEmpParicalIT = 67,
        FormProtEmpTotalIT = 68,
        FormProtEmpParcialSuspension = 69,
        FormProtEmpParcialReduccion = 70,
        FormProtEmpTotalSuspension = 71,
        FormProtEmpTotalReduccion = 72,
    }
}
