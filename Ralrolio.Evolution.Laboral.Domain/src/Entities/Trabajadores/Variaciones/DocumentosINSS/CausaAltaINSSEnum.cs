/*
 * Lists the causes of alta used by the DocumentosINSS variations, each with a fixed code. The data
 * contract serializes every member by its name, so renaming one changes stored or sent data.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum CausaAltaINSSEnum
    {
        [EnumMember]
        Curacion = 1,
        [EnumMember]
        FallecimientoProcesosDuracionInferior365Dias = 2,
        [EnumMember]
        InspeccionMedica = 3,
        [EnumMember]
        PropuestaIncapacidad = 4,
        [EnumMember]
        AgotamientoPlazo = 5,
        [EnumMember]
        MejoriaPermiteRealizarTrabajoHabitual = 6,
        [EnumMember]
        Incomparecencia = 7,
        /// <summary>
        /// Codes are not contiguous: 8 and 9 are skipped here, and 21 to 52 before
        /// AltaInspeccionINSS.
        /// </summary>
        [EnumMember]
        ControlINSSDuracion12Meses = 10,
        [EnumMember]
        RecuperacionCapacidadProfesional = 17,
        [EnumMember]
        IncomparecenciaContratosFormacion = 18,
        [EnumMember]
        InicioMaternidadComunicadaSPS = 20,
        [EnumMember]
        AltaInspeccionINSS = 53,
        [EnumMember]
        PropuestaIPAntes12Meses = 55,
        [EnumMember]
        Fallecimiento = 56,
        [EnumMember]
        AltaMATEPSS = 57
    }
}
