/*
 * Defines the company-certificate models as explicitly numbered members, each marked EnumMember so
 * the DataContract carries it. The numbers run from 0 to 58 with no gaps. The long
 * TipoModeloCertificadoEmpresa_ prefix covers 0 to 12, and later members drop it.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    /// <summary>
    /// Numbers run without gaps from 0 to 12 and are positional; insert new models only at the end
    /// so stored values keep their meaning.
    /// </summary>
    [DataContract]
    public enum TipoModeloCertificadoEmpresaEnum
    {
        /// <summary>
        /// Because this model is 0, it is also the value of any unset field of this type.
        /// </summary>
        [EnumMember]
        TipoModeloCertificadoEmpresa_SolicitudPrestacionDesempleoRegulacionEmpleo = 0,
        [EnumMember]
        TipoModeloCertificadoEmpresa_SolicitudPrestacionIncapacidadTemporal = 1,
        [EnumMember]
        TipoModeloCertificadoEmpresa_SolicitudRiesgoEmbarazo = 2,
        [EnumMember]
        TipoModeloCertificadoEmpresa_SolicitudMaternidadPaternidad = 3,
        [EnumMember]
        TipoModeloCertificadoEmpresa_AcuerdoEmpresaTrabajadorMaternidadPaternidad = 4,
        [EnumMember]
        TipoModeloCertificadoEmpresa_Jubilacion = 5,
        [EnumMember]
        TipoModeloCertificadoEmpresa_JubilacionAnticipada = 6,
        [EnumMember]
        TipoModeloCertificadoEmpresa_JubilacionParcial = 7,
        [EnumMember]
        TipoModeloCertificadoEmpresa_SolicitudPrestacionDesemepleoCOVID19 = 8,
        [EnumMember]
        TipoModeloCertificadoEmpresa_SolicitudPrestacionDesemepleoCOVID19FijosDiscontinuos = 9,
        /// <summary>
        /// The COVID-19 models at 10 and 11 have different numbers from the unprefixed BajaERTE
        /// (36) and ERTECovid (57). Code that matches one of them never matches the other.
        /// </summary>
        [EnumMember]
        TipoModeloCertificadoEmpresa_FinERTECOVID19 = 10,
        [EnumMember]
        TipoModeloCertificadoEmpresa_BajaERTECOVID19 = 11,
        [EnumMember]
        TipoModeloCertificadoEmpresa_ListadoTrabajadoresERTEPrevioMedidasExtraordinarias = 12,
        /// <summary>
        /// From 13 on, the names drop the prefix but keep explicit numbers that continue by one.
        /// Moving a line therefore does not change its value.
        /// </summary>
        [EnumMember]
        IngresoAntiguosEmpresario = 13,
        [EnumMember]
        FrancoArnistiaIngresoAntiguosEmpresario = 14,
        [EnumMember]
        SalidaEmpresaVolunatiaEmpleado = 15,
        [EnumMember]
        SalidaFinalizacionContratoObra = 16,
        [EnumMember]
        SalidaDespidoImprocedenteNulo = 17,
        [EnumMember]
        SalidaPrejubiladosProcesosJuridico = 18,
        [EnumMember]
        ContratosNoTemporales = 19,
        [EnumMember]
        ContratosTemporales = 20,
        /// <summary>
        /// Month names such as Enero (21), Febrero (23) and MarzoAgosto (33) are separate models
        /// mixed in among others, not a consecutive month sequence.
        /// </summary>
        [EnumMember]
        Enero = 21,
        [EnumMember]
        Excedencia = 22,
        [EnumMember]
        Febrero = 23,
        [EnumMember]
        Huelga = 24,
        [EnumMember]
        ITMenoresEmbarazadasRiesgoEmbarazo = 25,
        [EnumMember]
        ITMuto = 26,
        [EnumMember]
        IncidenciaDesdeContingenciaComun = 27,
        [EnumMember]
        IncidenciaMaternidad = 28,
        [EnumMember]
        IncidenciaPaternidad = 29,
        [EnumMember]
        ItpSemi = 30,
        [EnumMember]
        IttSemi = 31,
        [EnumMember]
        Laborable = 32,
        [EnumMember]
        MarzoAgosto = 33,
        [EnumMember]
        Parcial = 34,
        [EnumMember]
        PermisoRetribuido = 35,
        [EnumMember]
        BajaERTE = 36,
        [EnumMember]
        Completo = 37,
        [EnumMember]
        FIJOSDISCONTINUOSERESADECRE = 38,
        /// <summary>
        /// The ILT_ members take the consecutive block 39 to 44, and the Modelo members follow at
        /// 45 to 50.
        /// </summary>
        [EnumMember]
        ILT_ACCIDENTES_TRABAJO = 39,
        [EnumMember]
        ILT_AT_CON_PERIODO_OBSERVACION_RESERVA_DERECHOS = 40,
        [EnumMember]
        ILT_AT_COVID = 41,
        [EnumMember]
        ILT_COVID = 42,
        [EnumMember]
        ILT_ENFERMEDAD_COMUN_INFORMATIVO = 43,
        [EnumMember]
        ILT_GENERAL = 44,
        [EnumMember]
        ModeloierteReduJornadaERTE = 45,
        [EnumMember]
        ModeloiespecialERE = 46,
        [EnumMember]
        ModeloinormalERE = 47,
        [EnumMember]
        ModeloipcausaexternaACCIDENTE = 48,
        [EnumMember]
        ModeloiporigenENFERMEDAD = 49,
        [EnumMember]
        Modeloito = 50,
        [EnumMember]
        NSA_ANT65 = 51,
        [EnumMember]
        NSA_ENTRE65_67 = 52,
        [EnumMember]
        NSA_OTROS_CASOS = 53,
        [EnumMember]
        SAE = 54,
        [EnumMember]
        SolicituddeERTECovid = 55,
        [EnumMember]
        BajaOrdinariaEmpresa = 56,
        [EnumMember]
        ERTECovid = 57,
        /// <summary>
        /// 58 is the highest value, so the next model added without a gap takes 59.
        /// </summary>
        [EnumMember]
        FijosDiscontinuosDesempleo = 58,
    }
}
