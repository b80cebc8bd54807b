/*
 * Static, stateless tests that classify rows of a listing and payroll concepts. Each
 * ListadoCSCuadroDto test compares NombreCS against one fixed label. EsConceptoComputable* accepts
 * a ConceptoSalarialNomina only if it has a positive Importe and its Codigo is one of ten codes.
 * ObtenerImporte* returns the concept's Importe. Every member is static and reads only its
 * argument, so the tests can run in any order, repeat, or run in parallel. Their signatures fit
 * Func<T,bool> and Func<T,decimal>, so they can be passed as method groups to LINQ operators.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Metodos de validación y firma

        /// <summary>
        /// Uses C# string ==, which is ordinal and case-sensitive, so only the exact label
        /// "Reduccion SEA" matches. A row whose NombreCS is null gives false rather than throwing,
        /// but a null row throws NullReferenceException on the property access. The label has no
        /// accent on "Reduccion", so a row spelled "Reducción" gives false.
        /// </summary>
        private static bool EsReduccionSea1(ListadoCSCuadroDto x) => x.NombreCS == "Reduccion SEA";
        /// <summary>
        /// The label contains "ó", and the comparison is ordinal, so the character must match
        /// exactly. The same letter stored in decomposed form (o plus a combining accent) gives
        /// false even though it looks identical.
        /// </summary>
        private static bool EsFormacionPresencial1(ListadoCSCuadroDto x) => x.NombreCS == "Formación Presencial";
        private static bool EsFormacionDistancia1(ListadoCSCuadroDto x) => x.NombreCS == "Formación a Distancia";
        private static bool EsFormacionTutoria1(ListadoCSCuadroDto x) => x.NombreCS == "Formación Tutoría";
        /// <summary>
        /// The test must match the whole label. "Formación Continua 2024" or a value with a
        /// trailing space gives false, because == applies neither Contains nor Trim.
        /// </summary>
        private static bool EsFormacionContinua1(ListadoCSCuadroDto x) => x.NombreCS == "Formación Continua";
        private static bool EsRecargo1(ListadoCSCuadroDto x) => x.NombreCS == "Recargo";
        /// <summary>
        /// EsCosteDiario1A through 1F all compare against the same label "Coste Diario". For any
        /// row they return the same result. Each has its own body, so editing one leaves the other
        /// five unchanged.
        /// </summary>
        private static bool EsCosteDiario1A(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario1B(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario1C(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario1D(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario1E(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario1F(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        /// <summary>
        /// Matches only "Coste Hora Devengada" in this capitalization. "coste hora devengada" gives
        /// false because the comparison is case-sensitive.
        /// </summary>
        private static bool EsCosteHoraDevengada1(ListadoCSCuadroDto x) => x.NombreCS == "Coste Hora Devengada";
        /// <summary>
        /// The upper-case labels in this group, such as this one and the base and percentage
        /// labels, include dots and spaces. "BASE S.S. NORMALIZADA" matches, but "BASE SS
        /// NORMALIZADA" and "Base S.S. Normalizada" do not.
        /// </summary>
        private static bool EsBaseSSNormalizada1(ListadoCSCuadroDto x) => x.NombreCS == "BASE S.S. NORMALIZADA";
        private static bool EsBaseATNormalizada1(ListadoCSCuadroDto x) => x.NombreCS == "BASE A.T. NORMALIZADA";
        /// <summary>
        /// The label is "BASE I.R.P.F NOMINA", with no dot after the F. A row reading "BASE
        /// I.R.P.F. NOMINA" gives false.
        /// </summary>
        private static bool EsBaseIRPFNomina1(ListadoCSCuadroDto x) => x.NombreCS == "BASE I.R.P.F NOMINA";
        /// <summary>
        /// Accepts a concept only when both conditions hold: Importe &gt; 0, and Codigo equals the
        /// text of one of 420 to 429. A zero or negative amount is rejected before Codigo is
        /// checked. Examples: Codigo "425" with Importe 12.50 gives true. Codigo "425" with Importe
        /// 0 gives false. Codigo "430" with Importe 12.50 gives false. Codigo is compared as a
        /// string, so "0425" or " 425" gives false. A null Codigo simply gives false.
        /// </summary>
        private static bool EsConceptoComputable1(ConceptoSalarialNomina x) => 
            x.Importe > 0 
            && (x.Codigo == 420.ToString()
            || x.Codigo == 428.ToString() 
            || x.Codigo == 421.ToString() 
            || x.Codigo == 422.ToString()
            || x.Codigo == 423.ToString() 
            || x.Codigo == 424.ToString()
            || x.Codigo == 425.ToString()
            || x.Codigo == 426.ToString()
            || x.Codigo == 427.ToString()
            || x.Codigo == 429.ToString());


        /// <summary>
        /// Selector that returns Importe unchanged, with no filtering or rounding. Applied after
        /// EsConceptoComputable1, every value it yields is strictly positive. For example, concepts
        /// 420 with 100.00 and 428 with 25.50 sum to 125.50.
        /// </summary>
        private static decimal ObtenerImporte1(ConceptoSalarialNomina x) => x.Importe;
        /// <summary>
        /// EsBaseHorasExtra1 and EsBaseHorasExtraExtr1 test whole-label equality, not a prefix.
        /// "BASE HORAS EXTRA EXTR" is therefore rejected here and accepted only by the next test,
        /// so one row never satisfies both.
        /// </summary>
        private static bool EsBaseHorasExtra1(ListadoCSCuadroDto x) => x.NombreCS == "BASE HORAS EXTRA";
        private static bool EsBaseHorasExtraExtr1(ListadoCSCuadroDto x) => x.NombreCS == "BASE HORAS EXTRA EXTR";
        /// <summary>
        /// The label ends in "I.R.P.F" with no final dot. This tests only the row's name and says
        /// nothing about the value the row carries.
        /// </summary>
        private static bool EsPorcentajeIRPF1(ListadoCSCuadroDto x) => x.NombreCS == "PORCENTAJE I.R.P.F";
        private static bool EsSegSocialEmpresaAtrasos1(ListadoCSCuadroDto x) => x.NombreCS == "Seg. Social Empresa Atrasos";
        /// <summary>
        /// The label contains an accented "ó" ("Construcción"). As with the other accented labels,
        /// it matches only the exact same character sequence.
        /// </summary>
        private static bool EsCosteFLCConstruccion1(ListadoCSCuadroDto x) => x.NombreCS == "Coste FLC Construcción";
        /// <summary>
        /// The label includes abbreviation dots and the word "de la". It must be reproduced
        /// exactly, including the single spaces, for the row to match.
        /// </summary>
        private static bool EsBonificacionSegSocial1(ListadoCSCuadroDto x) => x.NombreCS == "Bonif. y Reducc. de la Seg. Social";
        private static bool EsBonifGarantiaJuvenil1(ListadoCSCuadroDto x) => x.NombreCS == "Bonif. Garantía Juvenil";
        /// <summary>
        /// The second set of predicates repeats the labels and logic of the first set. For any row,
        /// EsReduccionSea2 returns the same result as EsReduccionSea1, and the same holds for each
        /// correspondingly named pair.
        /// </summary>
        private static bool EsReduccionSea2(ListadoCSCuadroDto x) => x.NombreCS == "Reduccion SEA";
        private static bool EsFormacionPresencial2(ListadoCSCuadroDto x) => x.NombreCS == "Formación Presencial";
        private static bool EsFormacionDistancia2(ListadoCSCuadroDto x) => x.NombreCS == "Formación a Distancia";
        private static bool EsFormacionTutoria2(ListadoCSCuadroDto x) => x.NombreCS == "Formación Tutoría";
        private static bool EsFormacionContinua2(ListadoCSCuadroDto x) => x.NombreCS == "Formación Continua";
        private static bool EsRecargo2(ListadoCSCuadroDto x) => x.NombreCS == "Recargo";
        /// <summary>
        /// Like the 1A to 1F group, EsCosteDiario2A through 2F share the label "Coste Diario" and
        /// agree on every row.
        /// </summary>
        private static bool EsCosteDiario2A(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario2B(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario2C(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario2D(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario2E(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario2F(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteHoraDevengada2(ListadoCSCuadroDto x) => x.NombreCS == "Coste Hora Devengada";
        private static bool EsBaseSSNormalizada2(ListadoCSCuadroDto x) => x.NombreCS == "BASE S.S. NORMALIZADA";
        private static bool EsBaseATNormalizada2(ListadoCSCuadroDto x) => x.NombreCS == "BASE A.T. NORMALIZADA";
        private static bool EsBaseIRPFNomina2(ListadoCSCuadroDto x) => x.NombreCS == "BASE I.R.P.F NOMINA";
        /// <summary>
        /// Same rule as EsConceptoComputable1: a positive Importe and a Codigo among "420" to
        /// "429". The two tests agree on every concept, but each keeps its own list of codes.
        /// </summary>
        private static bool EsConceptoComputable2(ConceptoSalarialNomina x) =>
            x.Importe > 0
            && (x.Codigo == 420.ToString()
            || x.Codigo == 428.ToString()
            || x.Codigo == 421.ToString()
            || x.Codigo == 422.ToString()
            || x.Codigo == 423.ToString()
            || x.Codigo == 424.ToString()
            || x.Codigo == 425.ToString()
            || x.Codigo == 426.ToString()
            || x.Codigo == 427.ToString()
            || x.Codigo == 429.ToString());
        /// <summary>
        /// Returns Importe unchanged, like ObtenerImporte1.
        /// </summary>
        private static decimal ObtenerImporte2(ConceptoSalarialNomina x) => x.Importe;
        private static bool EsBaseHorasExtra2(ListadoCSCuadroDto x) => x.NombreCS == "BASE HORAS EXTRA";
        private static bool EsBaseHorasExtraExtr2(ListadoCSCuadroDto x) => x.NombreCS == "BASE HORAS EXTRA EXTR";
        private static bool EsPorcentajeIRPF2(ListadoCSCuadroDto x) => x.NombreCS == "PORCENTAJE I.R.P.F";
        private static bool EsSegSocialEmpresaAtrasos2(ListadoCSCuadroDto x) => x.NombreCS == "Seg. Social Empresa Atrasos";
        private static bool EsCosteFLCConstruccion2(ListadoCSCuadroDto x) => x.NombreCS == "Coste FLC Construcción";
        private static bool EsBonificacionSegSocial2(ListadoCSCuadroDto x) => x.NombreCS == "Bonif. y Reducc. de la Seg. Social";
        private static bool EsBonifGarantiaJuvenil2(ListadoCSCuadroDto x) => x.NombreCS == "Bonif. Garantía Juvenil";
        /// <summary>
        /// Third set, with the same labels and case-sensitive ordinal comparison as the first.
        /// </summary>
        private static bool EsReduccionSea3(ListadoCSCuadroDto x) => x.NombreCS == "Reduccion SEA";
        private static bool EsFormacionPresencial3(ListadoCSCuadroDto x) => x.NombreCS == "Formación Presencial";
        private static bool EsFormacionDistancia3(ListadoCSCuadroDto x) => x.NombreCS == "Formación a Distancia";
        private static bool EsFormacionTutoria3(ListadoCSCuadroDto x) => x.NombreCS == "Formación Tutoría";
        private static bool EsFormacionContinua3(ListadoCSCuadroDto x) => x.NombreCS == "Formación Continua";
        private static bool EsRecargo3(ListadoCSCuadroDto x) => x.NombreCS == "Recargo";
        private static bool EsCosteDiario3A(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario3B(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario3C(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario3D(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario3E(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario3F(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteHoraDevengada3(ListadoCSCuadroDto x) => x.NombreCS == "Coste Hora Devengada";
        private static bool EsBaseSSNormalizada3(ListadoCSCuadroDto x) => x.NombreCS == "BASE S.S. NORMALIZADA";
        private static bool EsBaseATNormalizada3(ListadoCSCuadroDto x) => x.NombreCS == "BASE A.T. NORMALIZADA";
        private static bool EsBaseIRPFNomina3(ListadoCSCuadroDto x) => x.NombreCS == "BASE I.R.P.F NOMINA";
        /// <summary>
        /// Accepts Importe &gt; 0 together with a Codigo from "420" to "429". Example: Codigo "429"
        /// with Importe -3 gives false, because the amount check fails first.
        /// </summary>
        private static bool EsConceptoComputable3(ConceptoSalarialNomina x) =>
            x.Importe > 0
            && (x.Codigo == 420.ToString()
            || x.Codigo == 428.ToString()
            || x.Codigo == 421.ToString()
            || x.Codigo == 422.ToString()
            || x.Codigo == 423.ToString()
            || x.Codigo == 424.ToString()
            || x.Codigo == 425.ToString()
            || x.Codigo == 426.ToString()
            || x.Codigo == 427.ToString()
            || x.Codigo == 429.ToString());
        /// <summary>
        /// Plain Importe selector for the third set.
        /// </summary>
        private static decimal ObtenerImporte3(ConceptoSalarialNomina x) => x.Importe;
        private static bool EsBaseHorasExtra3(ListadoCSCuadroDto x) => x.NombreCS == "BASE HORAS EXTRA";
        private static bool EsBaseHorasExtraExtr3(ListadoCSCuadroDto x) => x.NombreCS == "BASE HORAS EXTRA EXTR";
        private static bool EsPorcentajeIRPF3(ListadoCSCuadroDto x) => x.NombreCS == "PORCENTAJE I.R.P.F";
        private static bool EsSegSocialEmpresaAtrasos3(ListadoCSCuadroDto x) => x.NombreCS == "Seg. Social Empresa Atrasos";
        private static bool EsCosteFLCConstruccion3(ListadoCSCuadroDto x) => x.NombreCS == "Coste FLC Construcción";
        private static bool EsBonificacionSegSocial3(ListadoCSCuadroDto x) => x.NombreCS == "Bonif. y Reducc. de la Seg. Social";
        private static bool EsBonifGarantiaJuvenil3(ListadoCSCuadroDto x) => x.NombreCS == "Bonif. Garantía Juvenil";
        /// <summary>
        /// Fourth set, again with the same fixed labels and whole-string comparison.
        /// </summary>
        private static bool EsReduccionSea4(ListadoCSCuadroDto x) => x.NombreCS == "Reduccion SEA";
        private static bool EsFormacionPresencial4(ListadoCSCuadroDto x) => x.NombreCS == "Formación Presencial";
        private static bool EsFormacionDistancia4(ListadoCSCuadroDto x) => x.NombreCS == "Formación a Distancia";
        private static bool EsFormacionTutoria4(ListadoCSCuadroDto x) => x.NombreCS == "Formación Tutoría";
        private static bool EsFormacionContinua4(ListadoCSCuadroDto x) => x.NombreCS == "Formación Continua";
        private static bool EsRecargo4(ListadoCSCuadroDto x) => x.NombreCS == "Recargo";
        private static bool EsCosteDiario4A(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario4B(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario4C(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario4D(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario4E(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario4F(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteHoraDevengada4(ListadoCSCuadroDto x) => x.NombreCS == "Coste Hora Devengada";
        private static bool EsBaseSSNormalizada4(ListadoCSCuadroDto x) => x.NombreCS == "BASE S.S. NORMALIZADA";
        private static bool EsBaseATNormalizada4(ListadoCSCuadroDto x) => x.NombreCS == "BASE A.T. NORMALIZADA";
        private static bool EsBaseIRPFNomina4(ListadoCSCuadroDto x) => x.NombreCS == "BASE I.R.P.F NOMINA";
        /// <summary>
        /// Same ten codes and positive-amount rule as the other EsConceptoComputable tests. A
        /// concept with Codigo "421" and Importe 0.01 passes.
        /// </summary>
        private static bool EsConceptoComputable4(ConceptoSalarialNomina x) =>
            x.Importe > 0
            && (x.Codigo == 420.ToString()
            || x.Codigo == 428.ToString()
            || x.Codigo == 421.ToString()
            || x.Codigo == 422.ToString()
            || x.Codigo == 423.ToString()
            || x.Codigo == 424.ToString()
            || x.Codigo == 425.ToString()
            || x.Codigo == 426.ToString()
            || x.Codigo == 427.ToString()
            || x.Codigo == 429.ToString());
        /// <summary>
        /// Plain Importe selector for the fourth set.
        /// </summary>
        private static decimal ObtenerImporte4(ConceptoSalarialNomina x) => x.Importe;
        private static bool EsBaseHorasExtra4(ListadoCSCuadroDto x) => x.NombreCS == "BASE HORAS EXTRA";
        private static bool EsBaseHorasExtraExtr4(ListadoCSCuadroDto x) => x.NombreCS == "BASE HORAS EXTRA EXTR";
        private static bool EsPorcentajeIRPF4(ListadoCSCuadroDto x) => x.NombreCS == "PORCENTAJE I.R.P.F";
        private static bool EsSegSocialEmpresaAtrasos4(ListadoCSCuadroDto x) => x.NombreCS == "Seg. Social Empresa Atrasos";
        private static bool EsCosteFLCConstruccion4(ListadoCSCuadroDto x) => x.NombreCS == "Coste FLC Construcción";
        private static bool EsBonificacionSegSocial4(ListadoCSCuadroDto x) => x.NombreCS == "Bonif. y Reducc. de la Seg. Social";
        private static bool EsBonifGarantiaJuvenil4(ListadoCSCuadroDto x) => x.NombreCS == "Bonif. Garantía Juvenil";
        /// <summary>
        /// Fifth set. It repeats the leading tests of the earlier sets, with the same labels and
        /// comparison rules.
        /// </summary>
        private static bool EsReduccionSea5(ListadoCSCuadroDto x) => x.NombreCS == "Reduccion SEA";
        private static bool EsFormacionPresencial5(ListadoCSCuadroDto x) => x.NombreCS == "Formación Presencial";
        private static bool EsFormacionDistancia5(ListadoCSCuadroDto x) => x.NombreCS == "Formación a Distancia";
        private static bool EsFormacionTutoria5(ListadoCSCuadroDto x) => x.NombreCS == "Formación Tutoría";
        private static bool EsFormacionContinua5(ListadoCSCuadroDto x) => x.NombreCS == "Formación Continua";
        private static bool EsRecargo5(ListadoCSCuadroDto x) => x.NombreCS == "Recargo";
        /// <summary>
        /// EsCosteDiario5A through 5F all test "Coste Diario" and agree on every row.
        /// </summary>
        private static bool EsCosteDiario5A(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario5B(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario5C(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario5D(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario5E(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteDiario5F(ListadoCSCuadroDto x) => x.NombreCS == "Coste Diario";
        private static bool EsCosteHoraDevengada5(ListadoCSCuadroDto x) => x.NombreCS == "Coste Hora Devengada";
        private static bool EsBaseSSNormalizada5(ListadoCSCuadroDto x) => x.NombreCS == "BASE S.S. NORMALIZADA";
        /// <summary>
        /// Last predicate in the region. It matches only "BASE A.T. NORMALIZADA", upper case with
        /// dots, like its counterparts in the other sets.
        /// </summary>
        private static bool EsBaseATNormalizada5(ListadoCSCuadroDto x) => x.NombreCS == "BASE A.T. NORMALIZADA";


        #endregion Metodos de validación y firma
    }
}
