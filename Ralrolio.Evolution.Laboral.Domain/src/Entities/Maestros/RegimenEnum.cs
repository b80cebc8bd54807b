/*
 * Regime codes with explicit numbers from 0 to 17 and no gaps, every member an EnumMember; General
 * is 0 and so the default for an unset field.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del régimen 
    /// </summary>
    [DataContract]
    public enum RegimenEnum
    {
        /// <summary>
        /// General
        /// </summary>
        [EnumMember]
        General = 0,

        [EnumMember]
        Agrario =1,

        [EnumMember]
        Mar =2,

        [EnumMember]
        Artistas =3,

        [EnumMember]
        Taurinos =4,

        [EnumMember]
        EmpleadosHogar=5,
        /// <summary>
        /// Numbering continues at 6 here; inserting a member with an existing number would give two
        /// names the same value.
        /// </summary>
        [EnumMember]
        MarInscripcionTemporal = 6,
        [EnumMember]
        EspecialManipulacionAltasEnergeticas = 7,
        [EnumMember]
        EspecialAgrario = 8,
        [EnumMember]
        GeneralAgrario = 9,
        [EnumMember]
        GeneralOAgrarioNoTemporal = 10,
        [EnumMember]
        TrabajadorFijoDiscontinuo = 11,
        [EnumMember]
        AgrariosSuspensionVacacion = 12,
        [EnumMember]
        Asimilados = 13,
        [EnumMember]
        ConvenioEspecial = 14,
        [EnumMember]
        REGIMEN_EDIFICACION_OBRAS_ESPECTACULOS = 15,
        [EnumMember]
        Empresarial = 16,
        /// <summary>
        /// ReaCuentaAjena, at 17, is the highest value; its EnumMember attribute shares its line.
        /// </summary>
        [EnumMember] ReaCuentaAjena = 17,
    }
}
