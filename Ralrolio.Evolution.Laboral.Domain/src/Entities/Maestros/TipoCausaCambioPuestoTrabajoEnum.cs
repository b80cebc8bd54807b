using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del tipo de causa de cambio de puesto 
    /// </summary>
    [DataContract]
    public enum TipoCausaCambioPuestoTrabajoEnum
    {
        /// <summary>
        /// Cause of a change of job position; the member name keeps the casing it has in storage.
        /// </summary>
        [EnumMember]
        Porriesgoduranteelembarazoolactancianatural =0,

        [EnumMember]
        PorEnfermedadProfesional =1,

        /// <summary>
        /// Values 0 to 2 are persisted, so renumbering would change stored causes.
        /// </summary>
        [EnumMember]
        TrabajadorprocedentedeETT=2,
        TraslacionEntreDivisiones = 3,
        PorVoluntad = 4,
        PorNecesidadesOrganizativas = 5,
    }
}
