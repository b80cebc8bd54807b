/*
 * Lists the actions for INSS documents as contiguous codes from 0 to 39, with short coded actions
 * at 0–13 and spelled-out actions at 14–39. DataContract writes members by name, so ERE_ is
 * written with its trailing underscore. An unset field of this type holds 0, which is PB.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum AccionINSSEnum
    {
        [EnumMember]
        PB = 0,
        [EnumMember]
        PA = 1,
        [EnumMember]
        PC = 2,
        [EnumMember]
        ACM = 3,
        [EnumMember]
        ECM = 4,
        [EnumMember]
        ACP = 5,
        [EnumMember]
        ECP = 6,
        [EnumMember]
        ARE = 7,
        [EnumMember]
        ERE_ = 8,
        [EnumMember]
        ARL = 9,
        [EnumMember]
        ERL = 10,
        [EnumMember]
        ACC = 11,
        [EnumMember]
        ECC = 12,
        [EnumMember]
        DE = 13,
        /// <summary>
        /// Alta, Baja and AltaYBaja are 14, 15 and 16, and the values are sequential, not powers of
        /// two. A combined action is therefore its own member and cannot be built by OR-ing Alta
        /// and Baja.
        /// </summary>
        [EnumMember]
        Alta = 14,
        [EnumMember]
        Baja = 15,
        [EnumMember]
        AltaYBaja = 16,
        [EnumMember]
        AltaDefinitiva = 17,
        [EnumMember]
        AltaTrasladoEmpresa = 18,
        [EnumMember]
        ConfirmacionDeAltaYConfirmacionDeBaja = 19,
        [EnumMember]
        InicioPrestaciones = 20,
        [EnumMember]
        AltaMaternidadPaternidad = 21,
        [EnumMember]
        AltaMaternidadPaternidadTerminadaBaja = 22,
        [EnumMember]
        AltaMaternidadPaternidadAdopcionGuardaMenor = 23,
        [EnumMember]
        AltaMaternidadPaternidadAdopcionGuardaMenorTerminadaBaja = 24,
        /// <summary>
        /// The maternity and paternity actions follow a start, extension and end pattern at 25–27.
        /// The minor-care actions at 28–30 and the breastfeeding-risk actions at 31–33 repeat that
        /// pattern.
        /// </summary>
        [EnumMember]
        InicioMaternidadPaternidad = 25,
        [EnumMember]
        AmpliacionMaternidadPaternidad = 26,
        [EnumMember]
        FinalizacionMaternidadPaternidad = 27,
        [EnumMember]
        AltaCuidadoMenorEnfermedadGrave = 28,
        [EnumMember]
        AmpliacionCuidadoMenorEnfermedadGrave = 29,
        [EnumMember]
        FinalizacionCuidadoMenorEnfermedadGrave = 30,
        [EnumMember]
        AltaRiegosLactancia = 31,
        [EnumMember]
        InicioRiegosLactancia = 32,
        [EnumMember]
        FinalizacionRiegosLactancia = 33,
        /// <summary>
        /// The working-day actions pair Alta at 34–36 with Modificacion at 37–39 in the same order,
        /// so each Modificacion is its Alta plus 3.
        /// </summary>
        [EnumMember]
        AltaSuspensionJornada = 34,
        [EnumMember]
        AltaReduccionJornada = 35,
        [EnumMember]
        AltaSuspensionYReduccionJornada = 36,
        [EnumMember]
        ModificacionSuspensionJornada = 37,
        [EnumMember]
        ModificacionReduccionJornada = 38,
        [EnumMember]
        ModificacionSuspensionYReduccionJornada = 39,


    }
}
