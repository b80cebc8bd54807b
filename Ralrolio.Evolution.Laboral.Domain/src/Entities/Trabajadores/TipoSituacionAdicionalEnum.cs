/*
 * Lists additional situations that can apply to a worker, with explicit values in sparse blocks:
 * 1–2, 301–305, and scattered values from 406 to 439. Every member carries EnumMember, so each is
 * serialized by its name. No member is 0, so an unset field holds an unnamed value.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Tipos de situaciones adicionales.
    /// </summary>
    [DataContractAttribute]
    public enum TipoSituacionAdicionalEnum
    {
        [EnumMember]
        VacacionesRetribuidasNoDisfrutadas = 1,

        [EnumMember]
        SituacionCotizacionEfectosLey01_04 = 2,

        [EnumMember]
        ExcedenciaCuidadoHijosLaborales = 301,

        [EnumMember]
        ExcedenciaCuidadoFamiliaresLaborales = 302,

        [EnumMember]
        ExcedenciaCuidadoHijosFuncionarios = 303,

        [EnumMember]
        ExcedenciaCuidadoFamiliaresFuncionarios = 304,

        [EnumMember]
        ExcedenciaViolenciaGeneroFuncionarios = 305,

        /// <summary>
        /// The values are not consecutive, so stepping through them by incrementing an integer hits
        /// undefined values. Enum.GetValues returns just the twelve defined members.
        /// </summary>
        [EnumMember]
        BonificacionRegulacionTemporalEmpleo = 406,

        [EnumMember]
        EmpresarioDeudorSeguridadSocialFijoDiscontinuoHosteleria = 414,

        [EnumMember]
        IncumplimientoObligacionesTributariasFijoDiscontinuoHosteleria = 415,

        [EnumMember]
        FijoDiscontinuoTurismoComercioHosteleriaBonificacion = 420,

        [EnumMember]
        ReduccionCuotasContribuccionesEmpresarialesPPE = 439,
    }
}
