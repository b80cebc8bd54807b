using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Indica las reducciones del IRPF si la empresa es un ayuntamiento. Indica si el IT 
    /// se excluye de la reduccion, si el importe de IRPF de la nómina del trabajador se integrará en el regimen general
    /// y si el ayuntamiento pertenece al apartado 2.
    /// </summary>
    [DataContract]
    public enum AyuntamientosReducciones
    {
        /// <summary>
        /// Values start at 1, so the default value 0 is not a named member.
        /// </summary>
        [EnumMember]
        ExclusionIt = 1,

        [EnumMember]
        FuncionariosAdministracionLocalIntegradosRegimenGeneral = 2,

        [EnumMember]
        AyuntamientosIncluidosApartadoDos = 3
    }
}
