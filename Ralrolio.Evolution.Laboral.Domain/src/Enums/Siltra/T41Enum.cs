/*
 * Lists the values that one coded field can take, as a data-contract enum of 299 members. The
 * first 170 members each carry a Value attribute holding a code of one or two characters, and the
 * last 129 carry only EnumMember. No member has an explicit number, so each underlying int is the
 * member's position counting from zero. The Value code, the member name and the int are three
 * separate identities, and changing one leaves the others as they were.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    /// <summary>
    /// With DataContract on an enum, the data contract serializer handles only members marked
    /// EnumMember, so every member below carries it and a new member needs it too. None sets
    /// EnumMember's own Value property, so the serialized text is the member name, such as
    /// HuelgaTotal, and never the code 2 held in the separate Value attribute.
    /// </summary>
    [DataContract]
    public enum T41Enum
    {
        /// <summary>
        /// Ordinal 0, and therefore also default(T41Enum): a field of this type that was never
        /// assigned reads as this member with code 1, just like an explicit choice of it. Inserting
        /// a member above another shifts that member's int, so any stored int form depends on this
        /// order staying fixed.
        /// </summary>
        [EnumMember][Value("1")] PeriodoInactividad, /*@PeriodoInactividad*/
        [EnumMember][Value("2")] HuelgaTotal, /*@Huelgatotal*/
        [EnumMember][Value("3")] HuelgaParcial, /*@HuelgaParcial*/
        [EnumMember][Value("4")] TrieniosFuncionarios, /*@TrieniosFuncionarios*/
        [EnumMember][Value("5")] AusenciaTrabajo, /*@AusenciaTrabajo*/
        [EnumMember][Value("6")] AltaSinRetribucin, /*@AltaSinRetribucin*/
        [EnumMember][Value("7")] FuncionariosRGeneralPermisoSinSueldo, /*@FuncionariosRGeneralPermisoSinSueldo*/
        [EnumMember][Value("8")] FuncionariosRGeneralSuspensionProvisional, /*@FuncionariosRGeneralSuspensionProvisional*/
        [EnumMember][Value("9")] FuncionariosRGeneralSuspensionProvisionalNoFirme, /*@FuncionariosRGeneralSuspensionProvisionalNoFirme*/
        /// <summary>
        /// Codes pass from digits to letters here, with code A at ordinal 9, so neither a member's
        /// code nor its position can be computed from the other.
        /// </summary>
        [EnumMember][Value("A")] FuncionariosRGeneralSuspensionprovisionalFirme, /*@FuncionariosRGeneralSuspensionprovisionalFirme*/
        [EnumMember][Value("B")] SuspensionTotalERESinPrestacionDesempleo, /*@SuspensionTotalERESinPrestacionDesempleo*/
        [EnumMember][Value("C")] SuspensionParcialERESinPrestacionDesempleo, /*@SuspensionParcialERESinPrestacionDesempleo*/
        [EnumMember][Value("D")] SuspensionParcialERESinPrestacionDesempleoMasHuelgaParcial, /*@SuspensionParcialERESinPrestacionDesempleoMasHuelgaParcial*/
        [EnumMember][Value("E")] SuspensiontotalERE, /*@SuspensiontotalERE*/
        [EnumMember][Value("F")] SuspensionparcialERE, /*@SuspensionparcialERE*/
        [EnumMember][Value("G")] SuspensionparcialEREyHuelgaparcial, /*@SuspensionparcialEREyHuelgaparcial*/
        [EnumMember][Value("H")] Reservistasperiodosactivacin, /*@Reservistasperiodosactivacin*/
        [EnumMember][Value("I")] SuspensiontotalEREfuerzamayor, /*@SuspensiontotalEREfuerzamayor*/
        [EnumMember][Value("J")] SuspensionparcialEREfuerzamayor, /*@SuspensionparcialEREfuerzamayor*/
        [EnumMember][Value("K")] SuspensionparcialEREfuerzamayorMasHuelgaParcial, /*@SuspensionparcialEREfuerzamayorMasHuelgaParcial*/
        [EnumMember][Value("L")] MaternidadExcedenciaCuidadoHijoFamilia, /*@MaternidadExcedenciaCuidadoHijoFamilia*/
        [EnumMember][Value("M")] EREReduccionSinPrestacionDesempleo, /*@EREReduccionSinPrestacionDesempleo*/
        [EnumMember][Value("N")] EREReduccionSinPrestacionDesempleoMasHuelgaParcial, /*@EREReduccionSinPrestacionDesempleoMasHuelgaParcial*/
        /// <summary>
        /// The single-letter codes skip O and Q, going from N to P and then T, so no member has
        /// either of those letters alone as its code.
        /// </summary>
        [EnumMember][Value("P")] TrieniosLaborables, /*@TrieniosLaborables*/
        [EnumMember][Value("T")] SalariosTramitacin, /*@SalariosTramitacin*/
        /// <summary>
        /// R, S, Y and U are declared after X rather than in alphabetical order. Enum.GetValues
        /// sorts by underlying value, which here is declaration order, so it returns these members
        /// unsorted by code.
        /// </summary>
        [EnumMember][Value("V")] SuspensiontotalERECovid19, /*@SuspensiontotalERECovid19*/
        [EnumMember][Value("W")] SuspensionparcialERECovid19, /*@SuspensionparcialERECovid19*/
        [EnumMember][Value("X")] SuspensionparcialEREyHuelgaparcialCovid19, /*@SuspensionparcialEREyHuelgaparcialCovid19*/
        [EnumMember][Value("R")] ReincorporaciontotalAActividadERECovid19, /*@ReincorporaciontotalAActividadERECovid19*/
        [EnumMember][Value("S")] ReincorporacionparcialAActividadERECovid19, /*@ReincorporacionparcialAActividadERECovid19*/
        [EnumMember][Value("Y")] ReincorporacionTotalAERECovid19, /*@ReincorporacionTotalAERECovid19*/
        [EnumMember][Value("U")] ReincorporacionParcialAERECovid19, /*@ReincorporacionParcialAERECovid19*/
        /// <summary>
        /// Z ends the single-character codes, and every code from the next member on has two
        /// characters, so code handling that assumes one character covers only the first 33
        /// members.
        /// </summary>
        [EnumMember][Value("Z")] InactividadNoCotizacionPermanencias, /*@InactividadNoCotizacionPermanencias*/
        /// <summary>
        /// Two-character codes begin at ordinal 33. Several names in this run differ only by a word
        /// such as Suspension against Reincorporacion, total against parcial, or Posterior, so
        /// choose members by their code rather than by a name that looks close.
        /// </summary>
        [EnumMember][Value("A1")] SuspensiontotalEREDesde27062020, /*@SuspensiontotalEREDesde27062020*/
        [EnumMember][Value("A2")] SuspensionparcialEREDesde27062020, /*@SuspensionparcialEREDesde27062020*/
        [EnumMember][Value("A3")] ReincorporaciontotalAActividadEREDesde26062020, /*@ReincorporaciontotalAActividadEREDesde26062020*/
        [EnumMember][Value("A4")] ReincorporacionparcialAActividadEREDesde26062020, /*@ReincorporacionparcialAActividadEREDesde26062020*/
        [EnumMember][Value("A5")] ReincorporacionTotalAEREDesde26062020, /*@ReincorporacionTotalAEREDesde26062020*/
        [EnumMember][Value("A6")] ReincorporacionParcialAEREDesde26062020, /*@ReincorporacionParcialAEREDesde26062020*/
        [EnumMember][Value("A7")] SuspensiontotalPosteriorEREDesde27062020, /*@SuspensiontotalPosteriorEREDesde27062020*/
        [EnumMember][Value("A8")] SuspensionparcialPosteriorEREDesde27062020, /*@SuspensionparcialPosteriorEREDesde27062020*/
        [EnumMember][Value("A9")] ReincorporaciontotalAActividadPosteriorERECovid19Desde27062020, /*@ReincorporaciontotalAActividadPosteriorERECovid19Desde27062020*/
        /// <summary>
        /// After A9 the codes continue at B1, so the second character runs from 1 to 9 and no code
        /// in the list ends in 0.
        /// </summary>
        [EnumMember][Value("B1")] ReincorporacionparcialAActividadPosteriorERECovid19Desde27062020, /*@ReincorporacionparcialAActividadPosteriorERECovid19Desde27062020*/
        [EnumMember][Value("B2")] ReincorporacionTotalPosteriorAERECovid19Desde27062020, /*@ReincorporacionTotalPosteriorAERECovid19Desde27062020*/
        [EnumMember][Value("B3")] ReincorporacionParcialPosteriorAERECovid19Desde27062020, /*@ReincorporacionParcialPosteriorAERECovid19Desde27062020*/
        [EnumMember][Value("B4")] SuspensiontotalERECovid19Desde27062020, /*@SuspensiontotalERECovid19Desde27062020*/
        [EnumMember][Value("B5")] SuspensionparcialERECovid19Desde27062020, /*@SuspensionparcialERECovid19Desde27062020*/
        [EnumMember][Value("B6")] ReincorporaciontotalAActividadERECovid19Desde27062020, /*@ReincorporaciontotalAActividadERECovid19Desde27062020*/
        [EnumMember][Value("B7")] ReincorporacionparcialAActividadERECovid19Desde27062020, /*@ReincorporacionparcialAActividadERECovid19Desde27062020*/
        [EnumMember][Value("B8")] ReincorporacionTotalAERECovid19Desde27062020, /*@ReincorporacionTotalAERECovid19Desde27062020*/
        [EnumMember][Value("B9")] ReincorporacionParcialAERECovid19Desde27062020, /*@ReincorporacionParcialAERECovid19Desde27062020*/
        /// <summary>
        /// From here the member name is the code itself, C1 at ordinal 51, and the trailing
        /// comments end after this member. C4, C5 and C6 have no member, so the two-character
        /// ranges have gaps.
        /// </summary>
        [EnumMember][Value("C1")] C1, /*@C1*/
        [EnumMember][Value("C2")] C2,
        [EnumMember][Value("C3")] C3,
        [EnumMember][Value("C7")] C7,
        [EnumMember][Value("C8")] C8,
        [EnumMember][Value("C9")] C9,
        [EnumMember][Value("D1")] D1,
        [EnumMember][Value("D2")] D2,
        [EnumMember][Value("D3")] D3,
        [EnumMember][Value("D4")] D4,
        [EnumMember][Value("D5")] D5,
        [EnumMember][Value("D6")] D6,
        [EnumMember][Value("D7")] D7,
        [EnumMember][Value("D8")] D8,
        [EnumMember][Value("D9")] D9,
        [EnumMember][Value("E1")] E1,
        [EnumMember][Value("E2")] E2,
        [EnumMember][Value("E3")] E3,
        [EnumMember][Value("E4")] E4,
        [EnumMember][Value("E5")] E5,
        [EnumMember][Value("E6")] E6,
        [EnumMember][Value("E7")] E7,
        [EnumMember][Value("E8")] E8,
        [EnumMember][Value("E9")] E9,
        [EnumMember][Value("F1")] F1,
        [EnumMember][Value("F2")] F2,
        [EnumMember][Value("F3")] F3,
        [EnumMember][Value("F4")] F4,
        [EnumMember][Value("F5")] F5,
        [EnumMember][Value("F6")] F6,
        [EnumMember][Value("F7")] F7,
        [EnumMember][Value("F8")] F8,
        [EnumMember][Value("F9")] F9,
        [EnumMember][Value("G1")] G1,
        [EnumMember][Value("G2")] G2,
        [EnumMember][Value("G3")] G3,
        [EnumMember][Value("G4")] G4,
        [EnumMember][Value("G5")] G5,
        [EnumMember][Value("G6")] G6,
        [EnumMember][Value("G7")] G7,
        [EnumMember][Value("G8")] G8,
        [EnumMember][Value("G9")] G9,
        /// <summary>
        /// This run starts at H4, with no H1 to H3 members, and the single-letter code H declared
        /// earlier is a separate member.
        /// </summary>
        [EnumMember][Value("H4")] H4,
        [EnumMember][Value("H5")] H5,
        [EnumMember][Value("H6")] H6,
        [EnumMember][Value("H7")] H7,
        [EnumMember][Value("H8")] H8,
        [EnumMember][Value("H9")] H9,
        [EnumMember][Value("I1")] I1,
        [EnumMember][Value("I2")] I2,
        [EnumMember][Value("I3")] I3,
        [EnumMember][Value("I4")] I4,
        [EnumMember][Value("I5")] I5,
        [EnumMember][Value("I6")] I6,
        [EnumMember][Value("I7")] I7,
        [EnumMember][Value("I8")] I8,
        [EnumMember][Value("I9")] I9,
        [EnumMember][Value("J1")] J1,
        [EnumMember][Value("J2")] J2,
        [EnumMember][Value("J3")] J3,
        [EnumMember][Value("J4")] J4,
        [EnumMember][Value("J5")] J5,
        [EnumMember][Value("K1")] K1,
        [EnumMember][Value("K2")] K2,
        [EnumMember][Value("K7")] K7,
        [EnumMember][Value("K8")] K8,
        /// <summary>
        /// L4 and L5 come before J6, K3 to K6, K9 and the other L codes, so the declaration is not
        /// sorted by code. Their ordinals, 117 and 118, come from this placement and would change
        /// if the block were reordered.
        /// </summary>
        [EnumMember][Value("L4")] L4,
        [EnumMember][Value("L5")] L5,
        /// <summary>
        /// J6 sits at ordinal 119, apart from the J1 to J5 run, so walking neighbouring members to
        /// collect the J codes would miss it.
        /// </summary>
        [EnumMember][Value("J6")] J6,
        [EnumMember][Value("K3")] K3,
        [EnumMember][Value("K4")] K4,
        [EnumMember][Value("K5")] K5,
        [EnumMember][Value("K6")] K6,
        [EnumMember][Value("K9")] K9,
        [EnumMember][Value("L1")] L1,
        [EnumMember][Value("L2")] L2,
        [EnumMember][Value("L3")] L3,
        [EnumMember][Value("L6")] L6,
        [EnumMember][Value("L7")] L7,
        [EnumMember][Value("L8")] L8,
        [EnumMember][Value("L9")] L9,
        [EnumMember][Value("M1")] M1,
        [EnumMember][Value("M2")] M2,
        [EnumMember][Value("M3")] M3,
        [EnumMember][Value("M4")] M4,
        [EnumMember][Value("M5")] M5,
        [EnumMember][Value("M6")] M6,
        [EnumMember][Value("M7")] M7,
        [EnumMember][Value("M8")] M8,
        [EnumMember][Value("M9")] M9,
        [EnumMember][Value("N1")] N1,
        [EnumMember][Value("N2")] N2,
        [EnumMember][Value("N3")] N3,
        [EnumMember][Value("N4")] N4,
        [EnumMember][Value("N5")] N5,
        [EnumMember][Value("N6")] N6,
        [EnumMember][Value("N7")] N7,
        /// <summary>
        /// A C# identifier cannot start with a digit, so the purely numeric codes use a leading
        /// underscore, with _11 holding code 11 at ordinal 148. Among the code-named members these
        /// are the only ones whose name is not exactly the code, and 14 and 17 have no member.
        /// </summary>
        [EnumMember][Value("11")] _11,
        [EnumMember][Value("12")] _12,
        [EnumMember][Value("13")] _13,
        [EnumMember][Value("15")] _15,
        [EnumMember][Value("16")] _16,
        [EnumMember][Value("18")] _18,
        /// <summary>
        /// The N run resumes after the numeric codes, so the N codes are split across two places in
        /// the declaration.
        /// </summary>
        [EnumMember][Value("N8")] N8,
        [EnumMember][Value("N9")] N9,
        /// <summary>
        /// O appears only in two-character codes, O1 to O8, since no member has O alone as its
        /// code.
        /// </summary>
        [EnumMember][Value("O1")] O1,
        [EnumMember][Value("O2")] O2,
        [EnumMember][Value("O3")] O3,
        [EnumMember][Value("O4")] O4,
        [EnumMember][Value("O5")] O5,
        [EnumMember][Value("O6")] O6,
        [EnumMember][Value("O7")] O7,
        [EnumMember][Value("O8")] O8,
        /// <summary>
        /// P1 to P6 close the coded members, and P6 at ordinal 169 is the last of the 170. The
        /// single-letter P is a separate member declared much earlier.
        /// </summary>
        [EnumMember][Value("P1")] P1,
        [EnumMember][Value("P2")] P2,
        [EnumMember][Value("P3")] P3,
        [EnumMember][Value("P4")] P4,
        [EnumMember][Value("P5")] P5,
        [EnumMember][Value("P6")] P6,
        /// <summary>
        /// The 129 members from ordinal 170 on have no Value attribute, so reading that attribute
        /// by reflection finds none for them, while data contract serialization still writes them
        /// by name like the rest.
        /// </summary>
        [EnumMember] CaidaParcialDePromedioRemuneracionAislamientoPreventivoParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionCierreEstablecimientoParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionCrianzaProtegidaReduccionParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionCrianzaProtegidaSuspensionParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionCuarentenaParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionCuidadoMenorParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionInvalidezTrabajadorParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionJornadaFlexibleParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionLicenciaConSueldoParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionLicenciaParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionLicenciaPendienteParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionMuerteTrabajadorParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionOtraReduccionParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionOtraSuspensionParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionProteccionEmpleoReduccionParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionProteccionEmpleoSuspensionParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionRechazoLicenciaParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionReduccionAcuerdoPactadoParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionReduccionJornadaParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionSuspension185DiasParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionSuspension417DiasParcial,
        [EnumMember] CaidaParcialDePromedioRemuneracionSuspensionAcuerdoPactadoParcial,
        /// <summary>
        /// This group has the same 22 stems as the CaidaParcial group above, at ordinals 192 to 213
        /// against 170 to 191, with 100 in place of Parcial. Pairing the two by a fixed offset of
        /// 22 fails for two stems: LicenciaConSueldoParcial at 178 plus 22 gives Licencia100 at
        /// 200, because Licencia and LicenciaConSueldo swap places here.
        /// </summary>
        [EnumMember] CaidaTotalDePromedioRemuneracionAislamientoPreventivo100,
        [EnumMember] CaidaTotalDePromedioRemuneracionCierreEstablecimiento100,
        [EnumMember] CaidaTotalDePromedioRemuneracionCrianzaProtegidaReduccion100,
        [EnumMember] CaidaTotalDePromedioRemuneracionCrianzaProtegidaSuspension100,
        [EnumMember] CaidaTotalDePromedioRemuneracionCuarentena100,
        [EnumMember] CaidaTotalDePromedioRemuneracionCuidadoMenor100,
        [EnumMember] CaidaTotalDePromedioRemuneracionInvalidezTrabajador100,
        [EnumMember] CaidaTotalDePromedioRemuneracionJornadaFlexible100,
        [EnumMember] CaidaTotalDePromedioRemuneracionLicencia100,
        [EnumMember] CaidaTotalDePromedioRemuneracionLicenciaConSueldo100,
        [EnumMember] CaidaTotalDePromedioRemuneracionLicenciaPendiente100,
        [EnumMember] CaidaTotalDePromedioRemuneracionMuerteTrabajador100,
        [EnumMember] CaidaTotalDePromedioRemuneracionOtraReduccion100,
        [EnumMember] CaidaTotalDePromedioRemuneracionOtraSuspension100,
        [EnumMember] CaidaTotalDePromedioRemuneracionProteccionEmpleoReduccion100,
        [EnumMember] CaidaTotalDePromedioRemuneracionProteccionEmpleoSuspension100,
        [EnumMember] CaidaTotalDePromedioRemuneracionRechazoLicencia100,
        [EnumMember] CaidaTotalDePromedioRemuneracionReduccionAcuerdoPactado100,
        [EnumMember] CaidaTotalDePromedioRemuneracionReduccionJornada100,
        [EnumMember] CaidaTotalDePromedioRemuneracionSuspension185Dias100,
        [EnumMember] CaidaTotalDePromedioRemuneracionSuspension417Dias100,
        [EnumMember] CaidaTotalDePromedioRemuneracionSuspensionAcuerdoPactado100,
        /// <summary>
        /// This pair is separate from the ReduccionJornada members in the two Caida groups above.
        /// The names differ, so they are distinct values at ordinals 214 and 215, and neither
        /// compares equal to those.
        /// </summary>
        [EnumMember] CaidadedepromedioderetribucionReducciondejornada100,
        [EnumMember] CaidadedepromedioderetribucionReducciondejornadaparcial,
        [EnumMember] ITParcialOActividadReducida,
        [EnumMember] ITTotalYPermanente,
        [EnumMember] ImpedimentoDeejercerLaActividadClausurasAfectacionPermanente100,
        [EnumMember] ImpedimentoDeejercerLaActividadClausurasAfectacionPermanenteParcial,
        [EnumMember] InternacionCaidaParcialDePromedioDeRemuneracionParcial,
        [EnumMember] InternacionCaidaTotalDePromedioDeRemuneracion100,
        [EnumMember] MotivosDeSuspensionParcialDeLasTareasResolucionDelDGREPoDGRC,
        [EnumMember] MotivosDeSuspensionTotalDeLasTareasResolucionDelDGREPoDGRC100,
        /// <summary>
        /// This block runs from ordinal 224 to 290, 67 members, mostly in sets of four that share a
        /// stem and end in 100, Parcial, Pasa100 and PasaParcial. Sixteen stems have all four forms
        /// and three have only the 100 form.
        /// </summary>
        [EnumMember] PagoasumidoporempresaAislamientoPreventivo100,
        [EnumMember] PagoasumidoporempresaAislamientoPreventivoParcial,
        [EnumMember] PagoasumidoporempresaAislamientoPreventivoPasa100,
        [EnumMember] PagoasumidoporempresaAislamientoPreventivoPasaParcial,
        /// <summary>
        /// This stem writes its last two suffixes as parcialPasa100 and parcialPasaparcial, so
        /// building these names by appending the usual four suffixes to the stem does not match
        /// them.
        /// </summary>
        [EnumMember] PagoasumidoporempresaAltAfpromRem100,
        [EnumMember] PagoasumidoporempresaAltAfpromRemParcial,
        [EnumMember] PagoasumidoporempresaAltAfpromRemparcialPasa100,
        [EnumMember] PagoasumidoporempresaAltAfpromRemparcialPasaparcial,
        [EnumMember] PagoasumidoporempresaCierreEstablecimiento100,
        [EnumMember] PagoasumidoporempresaCierreEstablecimientoParcial,
        [EnumMember] PagoasumidoporempresaCierreEstablecimientoPasa100,
        [EnumMember] PagoasumidoporempresaCierreEstablecimientoPasaParcial,
        /// <summary>
        /// Cuarentena has only the 100 form in this block, though both Caida groups above hold it
        /// in both forms.
        /// </summary>
        [EnumMember] PagoasumidoporempresaCuarentena100,
        [EnumMember] PagoasumidoporempresaCuidadoMenor100,
        [EnumMember] PagoasumidoporempresaCuidadoMenorParcial,
        [EnumMember] PagoasumidoporempresaCuidadoMenorPasa100,
        [EnumMember] PagoasumidoporempresaCuidadoMenorPasaParcial,
        [EnumMember] PagoasumidoporempresaDVafectatodosito100,
        [EnumMember] PagoasumidoporempresaDVafectatodositoParcial,
        [EnumMember] PagoasumidoporempresaDVafectatodositoPasa100,
        [EnumMember] PagoasumidoporempresaDVafectatodositoPasaParcial,
        [EnumMember] PagoasumidoporempresaECafectatodosito100,
        [EnumMember] PagoasumidoporempresaECafectatodositoParcial,
        [EnumMember] PagoasumidoporempresaECafectatodositoPasa100,
        [EnumMember] PagoasumidoporempresaECafectatodositoPasaParcial,
        [EnumMember] PagoasumidoporempresaEREafectacionpromodeRem100,
        [EnumMember] PagoasumidoporempresaEREafectacionpromodeRemParcial,
        [EnumMember] PagoasumidoporempresaEREafectacionpromodeRemPasa100,
        [EnumMember] PagoasumidoporempresaEREafectacionpromodeRemPasaParcial,
        [EnumMember] PagoasumidoporempresaFPSafectatodosito100,
        [EnumMember] PagoasumidoporempresaFPSafectatodositoParcial,
        [EnumMember] PagoasumidoporempresaFPSafectatodositoPasa100,
        [EnumMember] PagoasumidoporempresaFPSafectatodositoPasaParcial,
        /// <summary>
        /// FSSafectatodosito has only the 100 form, unlike the four-form stems on either side.
        /// </summary>
        [EnumMember] PagoasumidoporempresaFSSafectatodosito100,
        [EnumMember] PagoasumidoporempresaIPLafectatodosito100,
        [EnumMember] PagoasumidoporempresaIPLafectatodositoParcial,
        [EnumMember] PagoasumidoporempresaIPLafectatodositoPasa100,
        [EnumMember] PagoasumidoporempresaIPLafectatodositoPasaParcial,
        [EnumMember] PagoasumidoporempresaITvafectatodosito100,
        [EnumMember] PagoasumidoporempresaITvafectatodositoParcial,
        [EnumMember] PagoasumidoporempresaITvafectatodositoPasa100,
        [EnumMember] PagoasumidoporempresaITvafectatodositoPasaParcial,
        [EnumMember] PagoasumidoporempresaLicenciaPendiente100,
        [EnumMember] PagoasumidoporempresaLicenciaPendienteParcial,
        [EnumMember] PagoasumidoporempresaLicenciaPendientePasa100,
        [EnumMember] PagoasumidoporempresaLicenciaPendientePasaParcial,
        [EnumMember] PagoasumidoporempresaMPafectatodosito100,
        [EnumMember] PagoasumidoporempresaMPafectatodositoParcial,
        [EnumMember] PagoasumidoporempresaMPafectatodositoPasa100,
        [EnumMember] PagoasumidoporempresaMPafectatodositoPasaParcial,
        [EnumMember] PagoasumidoporempresaPLafectatodosito100,
        [EnumMember] PagoasumidoporempresaPLafectatodositoParcial,
        [EnumMember] PagoasumidoporempresaPLafectatodositoPasa100,
        [EnumMember] PagoasumidoporempresaPLafectatodositoPasaParcial,
        [EnumMember] PagoasumidoporempresaSTafectatodosito100,
        [EnumMember] PagoasumidoporempresaSTafectatodositoParcial,
        [EnumMember] PagoasumidoporempresaSTafectatodositoPasa100,
        [EnumMember] PagoasumidoporempresaSTafectatodositoPasaParcial,
        /// <summary>
        /// This stem has only the 100 form, while the SUSP417diasTodosito stem that follows has all
        /// four.
        /// </summary>
        [EnumMember] PagoasumidoporempresaSUSP185diasafectatodosito100,
        [EnumMember] PagoasumidoporempresaSUSP417diasTodosito100,
        [EnumMember] PagoasumidoporempresaSUSP417diasTodositoParcial,
        [EnumMember] PagoasumidoporempresaSUSP417diasTodositoPasa100,
        [EnumMember] PagoasumidoporempresaSUSP417diasTodositoPasaParcial,
        [EnumMember] PagoasumidoporempresaSubREMIS100,
        [EnumMember] PagoasumidoporempresaSubREMISParcial,
        [EnumMember] PagoasumidoporempresaSubREMISPasa100,
        [EnumMember] PagoasumidoporempresaSubREMISPasaParcial,
        /// <summary>
        /// Of the last two named pairs, this one ends in lower-case parcial and the next in
        /// Parcial, so a case-sensitive match on the suffix must allow both spellings.
        /// </summary>
        [EnumMember] Suspendidotrabajadoresdeclaradosnonecesariosporelempleador100,
        [EnumMember] Suspendidotrabajadoresdeclaradosnonecesariosporelempleadorparcial,
        [EnumMember] TenenciaFuerzaLaboralFlexibilidadLaboral100,
        [EnumMember] TenenciaFuerzaLaboralFlexibilidadLaboralParcial,
        /// <summary>
        /// The last four members carry the enum's own name and a number, at ordinals 295 to 298,
        /// and have no Value attribute. The number in a name is neither its ordinal nor a code:
        /// T41_00 is ordinal 295, not 0.
        /// </summary>
        [EnumMember] T41_00,
        [EnumMember] T41_01,
        [EnumMember] T41_02,
        /// <summary>
        /// This is the last member, at ordinal 298, so the enum has 299 values. Adding members
        /// after it leaves every existing ordinal unchanged, while inserting them anywhere above
        /// shifts every member that follows.
        /// </summary>
        [EnumMember] T41_32,
    }
}
