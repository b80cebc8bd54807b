using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// The trailing notes limit each employer type to contract 421 or 510; members without such a
    /// note apply to both. Otros (12) covers anything not listed, so new types belong before it
    /// with a new number rather than by renumbering.
    /// </summary>
    [DataContract]
    public enum TipoEmpleadorContratoInvestigacionEnum
    {
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_OrganismoPublico = 1, //Organismo público 
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_InstitucionSinAnimoLucro = 2, //Institución Sin ánimo de lucro
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_UniversidadPublica = 3, //Universidad Pública (solo Cto.421)
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_OrganismoPublicoAdministracion = 4, //Organismo público adscrito a una Administración Pública (solo Cto.510)
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_OrganismoInvestigacionAdministracion = 5, //Organismo público de investigación o otro organismo de la Administración General del Estado (solo Cto.510)
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_UniversidadPrivadaUniversidadCatolica = 6, //Universidad Privada o Universidad Católica  (solo Cto.421)
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_EntidadesPrivadas = 7, //Entidades Privadas o consorcios entre entidades privadas y públicas estatales (solo Cto.421)
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_ConsorciosPublico = 8, //Consorcios en que participe un organismo/entidad de la Admón. General del Estado (solo Cto.510)
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_OtrosOrganismos = 9, //Otros organismos, entidades o administraciones públicas  (solo Cto.421)
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_OtrosAgenetes = 10, //Otros agentes de investigación científica y técnica contemplados al art. 3.2.c) de la Ley 14/2011 (solo Cto.510)
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_CentrosSistemaNacionalSalud = 11, //Centros de Investigación del Sistema Nacional de Salud o sus fundaciones  (solo Cto.510)
        [EnumMember]
        TipoEmpleadorContratoInvestigacionEnum_Otros = 12, //(resto de opciones)
    }
}
