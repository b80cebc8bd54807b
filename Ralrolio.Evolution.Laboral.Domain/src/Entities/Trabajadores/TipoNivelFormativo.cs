/*
 * Enumerates the education levels a worker can hold. Each level has an explicit integer value,
 * grouped by tens (11–12, 21–23, 31–34, 41, 51–61) plus a lone 80. The enum is a data contract and
 * every member carries EnumMember, so DataContractSerializer writes each value as its member name,
 * not its number. Renaming a member changes what is serialized, while code that casts or stores
 * the integers depends on the numbers.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Tipos de nivel de formación.
    /// </summary>
    [DataContractAttribute]
    public enum TipoNivelFormativo
    {
        /// <summary>
        /// No member has value 0, so default(TipoNivelFormativo) and any unset field hold 0, which
        /// matches no name: Enum.IsDefined returns false for it and ToString yields "0".
        /// </summary>
        [EnumMember]
        Estudiosprimariosincompletos = 11,

        [EnumMember]
        Estudiosprimarioscompletos = 12,

        [EnumMember]
        Programasparalaformacioneinsercionlaboralquenoprecisandeunatitulacionacademicadela = 21,

        [EnumMember]
        Primeraetapadeeducacionsecundariasintitulodegraduadoescolaroequivalente = 22,

        [EnumMember]
        Primeraetapadeeducacionsecundariacontitulodegraduadoescolaroequivalente = 23,

        [EnumMember]
        Programasparalaformacioneinserdionlaboralqueprecisandeunatitulaciondeestudiossecundarios = 31,

        [EnumMember]
        Ensenyanzasdebachillerato = 32,

        [EnumMember]
        Ensenyanzasdegradomediodeformacionprofesionalespecificaartesplasticasdisenyoydeportivas = 33,

        [EnumMember]
        Ensenyanzasdegradomediodemusicaydanza = 34,

        [EnumMember]
        Ensenyanzasparalaformacioneinsercionlaboralqueprecisandeunatitulaciondeestudiossecundarios = 41,

        [EnumMember]
        Ensenyanzasdegradosuperiordeformacionprofesionalespecificayequivalenteartesplasticasdisenyoydeportivas = 51,

        [EnumMember]
        Titulospropiosdelasuniversidadesyotrasensenyanzasqueprecisandeltitulodebachiller = 52,

        [EnumMember]
        Ensenyanzasparalaformacioneinsercionlaboralqueprecisandeunaformacionprofesionaldegradosuperior = 53,

        [EnumMember]
        Ensenyanzasuniversitariasdeprimercicloyequivalentesopersonasquehanaprobado3cursoscompletos = 54,

        [EnumMember]
        Ensenyanzasuniversitariasdesegundocicloyequivalentes = 55,

        [EnumMember]
        Estudiosoficialesdeespecializacionprofesional = 56,

        [EnumMember]
        Programasdeposgradoimpartidosporlasuniversidadesuotrasinstituciones = 57,

        [EnumMember]
        Programasdeformacioneinsercionlaboralqueprecisandeunatitulacionuniversitariaparasurealizacion = 58,

        [EnumMember]
        EnseenyanzasuniversitariasdeGrado = 59,

        [EnumMember]
        EnsenyanzasuniversitariasdeMaster = 60,

        [EnumMember]
        Doctoradouniversitario = 61,

        /// <summary>
        /// Value 80 stands apart from the tens groups. A cast from an integer outside the listed
        /// values, such as 13 or 70, still succeeds and yields an unnamed value.
        /// </summary>
        [EnumMember]
        Sinestudios = 80,
    }
}
