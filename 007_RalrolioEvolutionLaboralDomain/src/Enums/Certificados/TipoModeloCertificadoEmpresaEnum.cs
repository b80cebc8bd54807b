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
        [EnumMember]
        TipoModeloCertificadoEmpresa_FinERTECOVID19 = 10,
        [EnumMember]
        TipoModeloCertificadoEmpresa_BajaERTECOVID19 = 11,
        [EnumMember]
        TipoModeloCertificadoEmpresa_ListadoTrabajadoresERTEPrevioMedidasExtraordinarias = 12,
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
    }
}
