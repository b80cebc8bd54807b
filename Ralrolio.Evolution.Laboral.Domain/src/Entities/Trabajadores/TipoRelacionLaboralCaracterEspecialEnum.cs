/*
 * Lists the kinds of special employment relationship, with explicit values running without gaps
 * from 0 to 69. Members up to value 59 carry EnumMember and form the data contract, serialized by
 * member name; the members from value 60 on lack the attribute. Because the values are
 * consecutive, a new member appended as 70 keeps the sequence, while reusing an existing value
 * would make two names compare equal.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Tipos de relación laboral de carácter especial.
    /// </summary>
    [DataContractAttribute]
    public enum TipoRelacionLaboralCaracterEspecialEnum
    {
        /// <summary>
        /// PersonaldeAltaDireccion is 0, so default(TipoRelacionLaboralCaracterEspecialEnum) and
        /// any unset field of this type read as this member. Code cannot tell an unassigned field
        /// from an explicit choice of it.
        /// </summary>
        [EnumMember]
        PersonaldeAltaDireccion = 0,

        [EnumMember]
        PenadoseninstitucionesPenitenciariasAprendizajeFormacion = 1,

        [EnumMember]
        PenadoseninstitucionesPenitenciariasActividadLaboral = 2,

        [EnumMember]
        PenadoseninstitucionesPenitenciariasBeneficioComunidad = 3,

        [EnumMember]
        PenadoseninstitucionesPenitenciariasMenores = 4,

        [EnumMember]
        DeportistasProfesionales = 5,

        [EnumMember]
        RepresentantesdeComercio = 6,

        [EnumMember]
        RepresentantesdeComercioVendedoresdelcupondelaONCE = 7,

        [EnumMember]
        MinusvalidosenCentrosEspecialesdeEmpleo = 8,

        [EnumMember]
        Minusvalidoprocedenteenclavelaboral = 9,

        [EnumMember]
        DiscapacitadoOrganizacionNacionaldeCiegos = 10,

        [EnumMember]
        EstibadoresPortuarios = 11,

        [EnumMember]
        Artistasenespectaculospublicos = 12,

        [EnumMember]
        Abogadosendespachosdeabogados = 13,

        [EnumMember]
        InvestigadoresdelSistemaEspanyoldeCienciayTecnologíaContratosPracticas = 14,

        [EnumMember]
        MedicosInterinosResidentes = 15,

        [EnumMember]
        UniversidadPublicaProfesorAyudante = 16,

        [EnumMember]
        UniversidadPublicaProfesorAyudanteDoctor = 17,

        [EnumMember]
        UniversidadPublicaProfesorColaborador = 18,

        [EnumMember]
        UniversidadPublicaProfesorContratadoDoctor = 19,

        [EnumMember]
        UniversidadPublicaProfesorAsociado = 20,

        [EnumMember]
        UniversidadPublicaProfesorVisitante = 21,

        [EnumMember]
        PersonalinvestigadorenformacionBeca = 22,

        [EnumMember]
        PersonalinvestigadorenformacionContratopracticas = 23,

        [EnumMember]
        AlumnosTrabajadoresenprogramasdeescuelastaller = 24,

        [EnumMember]
        AlumnosTrabajadoresenprogramasdecasasdeoficios = 25,

        [EnumMember]
        AlumnosTrabajadoresenprogramasdetalleresdeempleo = 26,

        [EnumMember]
        PensionistadeincapacidadSeguridadSocial = 27,

        [EnumMember]
        Pensionistadeincapacidadclasespasivas = 28,

        [EnumMember]
        PersonalInvestigadorIDI = 29,

        [EnumMember]
        ContratosdeFormacionProrrogasposterioresal18062010 = 30,

        [EnumMember]
        ContratosdeFormacionnobonificadasposteriores18062011 = 31,

        [EnumMember]
        Contratopredoctoral = 32,

        [EnumMember]
        ParticipanteenProgramasparalaformacion = 33,

        [EnumMember]
        PracticasnoLaboralesenempresa = 34,

        [EnumMember]
        Sociosociedadlaboral = 35,

        [EnumMember]
        Nosociosociedadlaboral = 36,

        [EnumMember]
        AlumnoparticipanteenProyectosdeEmpleoFormacion = 37,

        [EnumMember]
        PracticasAcademicasExternas = 38,

        [EnumMember]
        PracticascurricularesexternasRealDecretoLey82014 = 39,

        [EnumMember]
        ContratoPredectoralNoIncentivado = 40,

        [EnumMember]
        AgentesAuxiliaresUnionEuropea = 41,

        [EnumMember]
        DeportistasProfesionalesJugadoresFutbol = 42,

        [EnumMember]
        CTFormacionAlternanciaCertificadoProfesionalidadNivel3 = 43,

        [EnumMember]
        CTFormacionAlternanciaEstudiosUniversidadFP = 44,

        [EnumMember]
        AccesoPersonalInvestigadorDoctor = 45,

        [EnumMember]
        PersonalInvestigadorIDINoBonificado = 46,

        [EnumMember]
        DeclaracionResponsableInexistenciaRLCE = 47,

        [EnumMember]
        PracticasFormRemuneradas = 48,

        [EnumMember]
        EntrenadoresMonitoresBonificados = 49,

        [EnumMember]
        EntrenadoresMonitoresNoBonificados = 50,
        [EnumMember]
        ContratoAprendizaje = 51,
        [EnumMember]
        ForoIntegracionSocialMinusvalidos = 52,
        /// <summary>
        /// No_SeConoce is an ordinary member with value 53, not the default. A field left unset is
        /// 0, which is PersonaldeAltaDireccion, not this member.
        /// </summary>
        [EnumMember]
        No_SeConoce = 53,
        [EnumMember]
        PersonasAdministracionConcursalArtistasAutores = 54,
        [EnumMember]
        TrabajadorMenor30Anioscontratoenpracticas = 55,
        [EnumMember]
        ViolenciaGenero = 56,
        [EnumMember]
        ClaustralDesempañaCargoRetribuidoAyuntamiento = 57,
        [EnumMember]
        DiscapacitadosEnCentrosEspeciales = 58,
        /// <summary>
        /// This member and PersonaldeAltaDireccion have different values, 59 and 0. Comparisons,
        /// switches and stored integers therefore treat them as distinct, although both names
        /// mention alta dirección.
        /// </summary>
        [EnumMember]
        Relacion_laboral_especial_personal_de_alta_dirección = 59,
        /// <summary>
        /// Enum9917 through Enum9999 and the two Becario members that follow have no EnumMember, so
        /// they are not part of the data contract DataContractSerializer works from. Their integers
        /// 60 to 69 still work with casts, comparisons and plain integer storage.
        /// </summary>
        Enum9917 = 60,
        Enum0401 = 61,
        Enum9935 = 62,
        Enum9936 = 63,
        Enum9937 = 64,
        Enum9938 = 65,
        Enum9939 = 66,
        /// <summary>
        /// Enum9999 is 67, not 9999; the digits in these names do not match their integer values.
        /// Casting a number taken from a name selects a different member or none, for example
        /// (TipoRelacionLaboralCaracterEspecialEnum)9917 is an unnamed value.
        /// </summary>
        Enum9999 = 67,
        BecarioPracticasAcuerdoUniversidadEmpresa = 68,
        BecarioPracticasAcuerdoProgramasDeEmpleoJuvenilOFormacionJuvenil = 69,
    }
}
