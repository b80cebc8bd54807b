/*
 * Lists the T52 codes as a serializable enum in which every member except the last pairs a Spanish
 * Description with a Value holding a three-character code string, and all 89 codes are distinct.
 * No member sets an integer explicitly, so each underlying value is its position in declaration
 * order, starting at 0. Declaration order is not code order: codes rise from "064" to "992", then
 * the twelve members after "992" fill gaps left in that run and end with "993", so integer order
 * and code order differ for them.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    /// <summary>
    /// DataContract together with EnumMember on each member means DataContractSerializer writes a
    /// member by its name, so renaming one changes the serialized text. Inserting or reordering
    /// members shifts the implicit integers of every later member, which matters wherever the
    /// integer rather than the name or code is stored.
    /// </summary>
    [DataContract]
    public enum T52Enum
    {
        /// <summary>
        /// Integer 0. Codes "064" and "087" have leading zeros, which is why every code is kept as
        /// a string; read as a number, "064" would become 64 and lose its three-digit width.
        /// </summary>
        [EnumMember]
        [Description("Contrato a tiempo parcial reducido")]
        [Value("064")]
        ContratoTiempoParcialReducido,

        [EnumMember]
        [Description("Contrato de aprendizaje")]
        [Value("087")]
        ContratoAprendizaje,

        /// <summary>
        /// Integer 2, opening a gapless run: codes 300 to 309 sit at integers 2 to 11, so inside
        /// this run the code equals 298 plus the integer. For example,
        /// AsistenciaSanitariaConcertadaMUNPAL at 11 gives 309.
        /// </summary>
        [EnumMember]
        [Description("Asistencia Sanitaria Concertada")]
        [Value("300")]
        AsistenciaSanitariaConcertada,

        [EnumMember]
        [Description("Asistencia Sanitaria Concertada menos farmacia")]
        [Value("301")]
        AsistenciaSanitariaConcertadaMenosFarmacia,

        [EnumMember]
        [Description("Asistencia Sanitaria Medicina General, Pediatría, Puericultura, Servicio de Urgencia Ambulatoria")]
        [Value("302")]
        AsistenciaSanitariaMedicinaGeneralPediatriaPuericulturaServicioUrgenciaAmbulatoria,

        [EnumMember]
        [Description("Asistencia Sanitaria Servicio de Urgencia")]
        [Value("303")]
        AsistenciaSanitariaServicioUrgencia,

        [EnumMember]
        [Description("Asistencia Sanitaria Ambulatoria")]
        [Value("304")]
        AsistenciaSanitariaAmbulatoria,

        [EnumMember]
        [Description("Asistencia Sanitaria Concertada con AT y EP, menos farmacia ")]
        [Value("305")]
        AsistenciaSanitariaConcertadaATyEPMenosFarmacia,

        [EnumMember]
        [Description("Asistencia Sanitaria Emigrantes")]
        [Value("306")]
        AsistenciaSanitariaEmigrantes,

        [EnumMember]
        [Description("Asistencia Sanitaria Concertada más AT y EP")]
        [Value("307")]
        AsistenciaSanitariaConcertadaMasATyEP,

        [EnumMember]
        [Description("Asistencia Sanitaria Pensionistas clases pasivas")]
        [Value("308")]
        AsistenciaSanitariaPensionistasClasesPasivas,

        [EnumMember]
        [Description("Asistencia Sanitaria Concertada MUNPAL")]
        [Value("309")]
        AsistenciaSanitariaConcertadaMUNPAL,

        /// <summary>
        /// Integers 12 to 17 hold codes 751 to 756 in pairs: the odd code marks Extinción and the
        /// next even code marks Suspensión for the same benefit.
        /// </summary>
        [EnumMember]
        [Description("Prestación Desempleo. Extinción")]
        [Value("751")]
        PrestacionDesempleoExtincion,

        [EnumMember]
        [Description("Prestación Desempleo. Suspensión")]
        [Value("752")]
        PrestacionDesempleoSuspension,

        /// <summary>
        /// The identifier contains ñ, which C# accepts. Since EnumMember sets no Value,
        /// DataContractSerializer writes this exact name, ñ included, so any consumer matching on
        /// names has to handle it.
        /// </summary>
        [EnumMember]
        [Description("Subsidio desempleo >52/55 años o fijos discontinuos Extinción")]
        [Value("753")]
        SubsidiDesempleoMayores5255AñosoFijosDiscontinuosExtincion,

        [EnumMember]
        [Description("Subsidio desempleo >52/55 años o fijos discontinuos. Suspensión")]
        [Value("754")]
        SubsidioDesempleoMayores5255AñosoFijosDiscontinuosSuspension,

        [EnumMember]
        [Description("Subsidio Desempleo. Extinción")]
        [Value("755")]
        SubsidioDesempleoExtincion,

        [EnumMember]
        [Description("Subsidio Desempleo. Suspensión")]
        [Value("756")]
        SubsidioDesempleoSuspension,

        /// <summary>
        /// Integer 18. Codes 900 to 906 follow at 18 to 24, while 907 and 908 are declared near the
        /// end, so the member with code 909 gets integer 25 rather than 27.
        /// </summary>
        [EnumMember]
        [Description("Funcionarios Interinos Administración Central de Estado")]
        [Value("900")]
        FuncionariosInterinosAdministracionCentralEstado,

        [EnumMember]
        [Description("Funcionarios y Personal Estatutario")]
        [Value("901")]
        FuncionariosyPersonalEstatutario,

        [EnumMember]
        [Description("Funcionarios Interinos")]
        [Value("902")]
        FuncionariosInterinos,

        [EnumMember]
        [Description("Altos cargos, no funcionarios. Excluidos de FOGASA")]
        [Value("903")]
        AltosCargosAlcaldesExcluidosFOGASA,

        [EnumMember]
        [Description("Altos cargos. Excluidos de FOGASA y desempleo")]
        [Value("904")]
        AltosCargosAlcaldesExcluidosFOGASADesempleo,

        [EnumMember]
        [Description("Trabajadores en Colaboración Social / Prestación social obligatoria")]
        [Value("905")]
        TrabajadoresColaboracionSocial,

        [EnumMember]
        [Description("Alumnos Escuelas Formación Profesional")]
        [Value("906")]
        AlumnosEscuelasFormacionProfesional,

        [EnumMember]
        [Description("Reclusos que realizan trabajos de aprendizaje o formación profesional")]
        [Value("909")]
        ReclusosRealizanTrabajosAprendizajeoFormacionProfesional,

        [EnumMember]
        [Description("Funcionario procedente de MUNPAL - no SNS -")]
        [Value("910")]
        FuncionarioProcedenteMUNPALnoSNS,

        [EnumMember]
        [Description("Interino procedente de MUNPAL - no SNS -")]
        [Value("911")]
        InterinoProcedenteMUNPALnoSNS,

        /// <summary>
        /// Code 912 at integer 28 is followed directly by 914; the member holding 913 is declared
        /// later, at integer 79.
        /// </summary>
        [EnumMember]
        [Description("Funcionario Interino Régimen General  situaciones especiales, cumplimiento del servicio militar o prestación del servicio social")]
        [Value("912")]
        FuncionarioInterinoRegimenGeneralSituacionesEspecialesCumplimientoServicioMilitaroPrestacionServicioSocial,

        /// <summary>
        /// Codes 914 to 920 run without a gap at integers 29 to 35, so here the code is 885 plus
        /// the integer.
        /// </summary>
        [EnumMember]
        [Description("Agentes Auxiliares Unión Europea, Funcionarios españoles excluidos de desempleo")]
        [Value("914")]
        AgentesAuxiliaresUnionEuropeaFuncionariosEspañolesExcluidosDesempleo,

        [EnumMember]
        [Description("Parlamentarios de Comunidades Autónomas procedentes de Régimen Especial de Trabajadores Autónomos")]
        [Value("915")]
        ParlamentariosComunidadesAutonomasProcedentesRegimenEspecialTrabajadoresAutonomos,

        [EnumMember]
        [Description("Parlamentarios Cortes españolas, europeas y comunidades autónomas")]
        [Value("916")]
        ParlamentariosCortesEspañolasEuropeasComunidadesAutonomas,

        [EnumMember]
        [Description("Ministerio de Defensa. Patronato Militar")]
        [Value("917")]
        MinisterioDefensaPatronatoMilitar,

        [EnumMember]
        [Description("Ministerio de Interior. Patronato Militar-Mexc")]
        [Value("918")]
        MinisterioInteriorPatronatoMilitarMexc,

        [EnumMember]
        [Description("Mutualidad Previsión Sanitaria Nacional")]
        [Value("919")]
        MutualidadPrevisionSanitariaNacional,

        /// <summary>
        /// Code 920 at integer 35 is followed by 922; 921 sits later, at integer 80.
        /// </summary>
        [EnumMember]
        [Description("Funcionarios procedentes de la extinguida Administración del Movimiento")]
        [Value("920")]
        FuncionariosProcedentesExtinguidaAdministracionMovimiento,

        /// <summary>
        /// Codes 922 to 939 follow without a gap at integers 36 to 53, so across that run the code
        /// is 886 plus the integer. For instance, 930 is integer 44.
        /// </summary>
        [EnumMember]
        [Description("Ministerio de Interior. Patronato Militar excluido de IT")]
        [Value("922")]
        MinisterioInteriorPatronatoMilitarExcluidoIT,

        [EnumMember]
        [Description("Convenio de amistad hispano-USA")]
        [Value("923")]
        ConvenioAmistadHispanoUSA,

        [EnumMember]
        [Description("Trabajador trasladado al extranjero sin beneficiarios en España")]
        [Value("924")]
        TrabajadorTrasladadoAlExtranjeroSinBeneficiariosEnEspaña,

        [EnumMember]
        [Description("Trabajador en extranjero con beneficiarios en España")]
        [Value("925")]
        TrabajadorEnExtranjeroConBeneficiariosEnEspaña,

        [EnumMember]
        [Description("Trabajadores Administración General Compañía Filipinas")]
        [Value("926")]
        TrabajadoresAdministracionGeneralCompañiaFilipinas,

        [EnumMember]
        [Description("Maestranza aérea de Sevilla")]
        [Value("927")]
        MaestranzaAereaSevilla,

        [EnumMember]
        [Description("Hospital Universitario Valladolid. Estatutarios")]
        [Value("928")]
        HospitalUniversitarioValladolidEstatutarios,

        [EnumMember]
        [Description("Hospital Universitario Valladolid. Interinos")]
        [Value("929")]
        HospitalUniversitarioValladolidInterinos,

        [EnumMember]
        [Description("Socios Trabajadores Cooperativas (trabajo asociado y explotación de la tierra)")]
        [Value("930")]
        SociosTrabajadoresCooperativasTrabajoAsociadoExplotacionTierra,

        [EnumMember]
        [Description("Reclusos con actividad laboral")]
        [Value("931")]
        ReclusosConActividadLaboral,

        [EnumMember]
        [Description("Personal estatutario temporal org. salud")]
        [Value("932")]
        PersonalEstatutarioTemporalOrgSalud,

        [EnumMember]
        [Description("Becarios de investigación")]
        [Value("933")]
        BecariosInvestigacion,

        [EnumMember]
        [Description("Funcionarios procedentes de MUNPAL -SNS-")]
        [Value("934")]
        FuncionariosProcedentesMUNPALSNS,

        [EnumMember]
        [Description("Interinos procedentes de MUNPAL -SNS-")]
        [Value("935")]
        InterinosProcedentesMUNPALSNS,

        [EnumMember]
        [Description("Prestaciones en beneficio de la Comunidad")]
        [Value("936")]
        PrestacionesBeneficioComunidad,

        [EnumMember]
        [Description("Funcionarios nuevo ingreso – RDL 13/2010")]
        [Value("937")]
        FuncionariosNuevoIngresoRDL132010,

        [EnumMember]
        [Description("Alumno nuevo ingreso Ministerio de Defensa – RDL 13/2010")]
        [Value("938")]
        AlumnoNuevoIngresoMinisterioDefensaRDL132010,

        /// <summary>
        /// Code 939 at integer 53 jumps to 941. Code 940 is declared later at integer 81, and 943
        /// and 944 at 82 and 83.
        /// </summary>
        [EnumMember]
        [Description("Ministro culto con exclusión de ITCC y sin PF")]
        [Value("939")]
        MinistroCultoExclusionITCCsinPF,

        [EnumMember]
        [Description("Ministro culto con inclusión de ITCC y con PF")]
        [Value("941")]
        MinistroCultoInclusionITCCconPF,

        [EnumMember]
        [Description("Ministro culto con exclusión de ITCC y con PF")]
        [Value("942")]
        MinistroCultoExclusionITCCconPF,

        [EnumMember]
        [Description("Armadores asimilados a trabajadores cuenta ajena Régimen Especial del Mar")]
        [Value("950")]
        ArmadoresAsimiladosaTrabajadoresCuentaAjenaRegimenEspecialMar,

        /// <summary>
        /// Code 951 at integer 57 is followed by 953; 952 is declared later, at integer 84.
        /// </summary>
        [EnumMember]
        [Description("Consejero-administrador SMC / Situación laboral asimilada a cuenta ajena")]
        [Value("951")]
        ConsejeroAdministradorSMCSituacionLaboralAsimiladACuentaAjena,

        [EnumMember]
        [Description("Interinos de la Administración de Justicia")]
        [Value("953")]
        InterinosAdministracionJusticia,

        [EnumMember]
        [Description("Prácticos de puerto asimilados a cuenta ajena Régimen Especial de Trabajadores del Mar")]
        [Value("954")]
        PracticosPuertoAsimiladosACuentaAjenaRegimenEspecialTrabajadoresMar,

        /// <summary>
        /// Codes 960 to 963 occupy integers 60 to 63, so within this run the code is 900 plus the
        /// integer.
        /// </summary>
        [EnumMember]
        [Description("Trabajadores Extranjeros. Exclusión Cotización por Desempleo")]
        [Value("960")]
        TrabajadoresExtranjerosExclusionCotizacionDesempleo,

        [EnumMember]
        [Description("Convenio Japón AT/EP")]
        [Value("961")]
        ConvenioJaponATEP,

        [EnumMember]
        [Description("Convenio Corea AT/EP")]
        [Value("962")]
        ConvenioCoreaATEP,

        [EnumMember]
        [Description("Convenio S.S. China")]
        [Value("963")]
        ConvenioSSChina,

        /// <summary>
        /// Codes 970 to 972 sit at integers 64 to 66 and are followed by 983; 980 to 982 appear
        /// later, at 85 to 87.
        /// </summary>
        [EnumMember]
        [Description("Reconversión industrial cotización adicional al desempleo")]
        [Value("970")]
        ReconversionIndustrialCotizacionAdicionalDesempleo,

        [EnumMember]
        [Description("Reconversión industrial ayu equi jubilación anticipada")]
        [Value("971")]
        ReconversionIndustrialAyuEquiJubilacionAnticipada,

        [EnumMember]
        [Description("Promoción ind cotiz adicional al desempleo")]
        [Value("972")]
        PromocionIndCotizAdicionalDesempleo,

        /// <summary>
        /// Codes 983 to 992 run without a gap at integers 67 to 76, the code being 916 plus the
        /// integer.
        /// </summary>
        [EnumMember]
        [Description("Cotización Desempleo Régimen Especial Agrario Cuenta Ajena Fijos IT/Maternidad")]
        [Value("983")]
        CotizacionDesempleoRegimenEspecialAgrarioCuentaAjenaFijosITMaternidad,

        [EnumMember]
        [Description("Mesas electorales")]
        [Value("984")]
        MesasElectorales,

        [EnumMember]
        [Description("Trabajadores cuota obrera IT/Maternidad")]
        [Value("985")]
        TrabajadoresCuotaObreraITMaternidad,

        [EnumMember]
        [Description("Programas de formación")]
        [Value("986")]
        ProgramasFormacion,

        [EnumMember]
        [Description("Federación de entidades religiosas Evangélicas")]
        [Value("987")]
        FederacionEntidadesReligiosasEvangelicas,

        [EnumMember]
        [Description("Comisión Islámica de España -imanes-")]
        [Value("988")]
        ComisionIslamicaEspania,

        [EnumMember]
        [Description("Clero Diocesano iglesia católica")]
        [Value("989")]
        CleroDiocesanoIglesiaCatolica2,

        [EnumMember]
        [Description("Testigos Jehova miembros orden religiosa")]
        [Value("990")]
        TestigosJehovaMiembrosOrdenReligiosa,

        [EnumMember]
        [Description("Iglesia Ortodoxa Rusa patriarcado de Moscú")]
        [Value("991")]
        IglesiaOrtodoxaRusaPatriarcadoMoscu,

        /// <summary>
        /// Integer 76 with code 992, the highest code of the ascending run; the next member has a
        /// lower code but a higher integer.
        /// </summary>
        [EnumMember]
        [Description("Iglesia adventista del séptimo día ministros culto")]
        [Value("992")]
        IglesiaAdventistaSeptimoDiaMinistrosCulto,

        /// <summary>
        /// Integer 77 with code 907. From here codes fill earlier gaps, so sorting by integer puts
        /// 907 after 992, and only sorting by the code string restores numeric order. Every code
        /// has three characters, so string order and numeric order agree.
        /// </summary>
        [EnumMember]
        [Description("Trabajadores extranjeros sin permiso trabajo")]
        [Value("907")]
        TrabajadoresExtranjerosSinPermisoTrabajo,

        [EnumMember]
        [Description("Conciertos asistencia sanitaria (R.3011)")]
        [Value("908")]
        ConciertosAsistenciaSanitariaR3011,

        [EnumMember]
        [Description("Funcionario Interino Régimen General, situaciones de permiso sin sueldo o suspensión provisional sin retribución")]
        [Value("913")]
        FuncionarioInterinoRegimenGeneral,

        [EnumMember]
        [Description("Funcionarios procedentes extinguido A.I.S.S")]
        [Value("921")]
        FuncionariosProcedentesExtinguido,

        [EnumMember]
        [Description("Trabajadores notarias incluidos en mutualidad")]
        [Value("940")]
        TrabajadoresNotariasIncluidosMutualidad,

        [EnumMember]
        [Description("Clérigos patriarcado de Moscú")]
        [Value("943")]
        ClerigosPatriarcadoMoscu,

        [EnumMember]
        [Description("Religiosos-Imanes comisión islámica España")]
        [Value("944")]
        ReligiososImanesComisionIslamicaEspania,

        [EnumMember]
        [Description("Trabajador administración española en extranjero")]
        [Value("952")]
        TrabajadorAdministracionEspaniolaExtranjero,

        /// <summary>
        /// Integers 85 to 87 hold codes 980 to 982, which fall between 972 and 983 by code but come
        /// after 992 by integer.
        /// </summary>
        [EnumMember]
        [Description("Prorroga IT entidades gestoras / Mutuas AT/EP")]
        [Value("980")]
        ProrrogaITEntidadesGestorasMutuasATEP,

        [EnumMember]
        [Description("Fin actividad / Pago directo IT / Mat / Entidad gestora / Mutua")]
        [Value("981")]
        FinActividadPagoDirectoITMatEntidadGestoraMutua,

        [EnumMember]
        [Description("Fin. Actividad empresas colaboradoras IT")]
        [Value("982")]
        FinActividadEmpresasColaboradorasIT,

        /// <summary>
        /// Integer 88. Code 993 is the highest in the enum and the last one carried by a Value
        /// attribute.
        /// </summary>
        [EnumMember]
        [Description("Prácticas no remuneradas")]
        [Value("993")]
        PracticasNoRemuneradas,
        /// <summary>
        /// Integer 89, the last of the 90 members and the only one declared with EnumMember alone,
        /// so it has neither a Description nor a Value.
        /// </summary>
        [EnumMember] ExclusionDentroAmbitoProteccionPersonalAgrario,
    }
}
