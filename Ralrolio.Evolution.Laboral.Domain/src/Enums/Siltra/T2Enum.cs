/*
 * Enumerates 23 regime entries, each carrying a Spanish description and a four-digit code string
 * in its Value attribute. The integer values 0–22 only follow declaration order and do not match
 * the codes. Anything that stores the integer therefore depends on member order, while anything
 * that uses the Value code does not. The type is marked DataContract and each member is marked
 * EnumMember without its own Value, so serialization writes the member name. Renaming a member
 * therefore changes serialized output even when its code stays the same.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    [DataContract]
    public enum T2Enum
    {
        /// <summary>
        /// Codes are kept as strings so leading zeros survive; parsed as a number, "0111" would
        /// become 111 and lose its four-digit width.
        /// </summary>
        [EnumMember]
        [Description("Régimen General"), Value("0111")]
        RegimenGeneral = 0,

        [EnumMember]
        [Description("Régimen General. Artistas."), Value("0112")]
        RegimenGeneralArtistas = 1,

        /// <summary>
        /// Unlike its neighbours, this name starts with an accented É, so any code matching members
        /// by name must use it exactly as written.
        /// </summary>
        [EnumMember]
        [Description("Régimen General. Profesionales taurinos."), Value("0114")]
        RégimenGeneralProfesionalesTaurinos = 2,

        [EnumMember]
        [Description("Régimen General. Sistema especial Resina."), Value("0131")]
        RegimenGeneralSistemaEspecialResina = 3,

        [EnumMember]
        [Description("Régimen General. Sistema especial de Frutas, Hortalizas y conservas Vegetales"), Value("0132")]
        RegimenGeneralSistemaEspecialFrutasHortalizasConservasVegetales = 4,

        [EnumMember]
        [Description("Régimen General. Sistema especial manipulado y empaquetado tomate fresco."), Value("0134")]
        RegimenGeneralSistemaEspecialmanipuladoEmpaquetadoTomateFresco = 5,

        [EnumMember]
        [Description("Régimen General. Sistema especial Industria Hostelera"), Value("0135")]
        RegimenGeneralSistemaEspecialIndustriaHostelera = 6,

        [EnumMember]
        [Description("Régimen General. Sistema especial trabajadores fijos discontinuos en empresas de exhibición de cine y salas de bailes, discotecas y salas fiesta"), Value("0136")]
        RegimenGeneralSistemaEspecialTrabajadoresFijosDiscontinuosEmpresasExhibiciónCineSalasBailesDiscotecasSalasFiesta = 7,

        [EnumMember]
        [Description("Régimen General. Sistema especial de trabajadores discontinuos en empresas de estudios de mercado y opinión pública."), Value("0137")]
        RegimenGeneralSistemaEspecialTrabajadoresDiscontinuosEmpresasEstudiosMercadoOpiniónPública = 8,

        [EnumMember]
        [Description("Régimen General. Sistema Especial para Empleados de Hogar."), Value("0138")]
        RegimenGeneralSistemaEspecialEmpleadosHogar = 9,

        /// <summary>
        /// Codes beginning with 01 cover the General Regime and its special systems; this entry,
        /// 0163, is the last of that group.
        /// </summary>
        [EnumMember]
        [Description("Régimen General. Sistema Especial Agrario. Actividad en CCC."), Value("0163")]
        RegimenGeneralSistemaEspecialAgrarioActividadCCC = 10,

        /// <summary>
        /// The leading two digits change here from 01 to 05, and the description names a separate
        /// regime.
        /// </summary>
        [EnumMember]
        [Description("Régimen Especial Trabajadores Autónomos"), Value("0521")]
        RegimenEspecialTrabajadoresAutónomos = 11,

        [EnumMember]
        [Description("Régimen Especial Agrario (Jornadas Reales)"), Value("0613")]
        RegimenEspecialAgrarioJornadasReales = 12,

        /// <summary>
        /// The sea-workers entries split on the third digit: 081x for employees in groups 1, 2A, 2B
        /// and 3, and 082x for shipowners and the self-employed.
        /// </summary>
        [EnumMember]
        [Description("Régimen Especial de los trabajadores del Mar, Trabajadores por cuenta ajena grupo 1."), Value("0811")]
        RegimenEspecialTrabajadoresMarTrabajadoresCuentaAjenaGrupo1 = 13,

        [EnumMember]
        [Description("Régimen Especial de los trabajadores del Mar, Trabajadores por cuenta ajena grupo 2A."), Value("0812")]
        RegimenEspecialTrabajadoresMarTrabajadoresCuentaAjenaGrupo2A = 14,

        [EnumMember]
        [Description("Régimen Especial de los trabajadores del Mar, Trabajadores por cuenta ajena grupo 2B."), Value("0813")]
        RegimenEspecialTrabajadoresMarTrabajadoresCuentaAjenaGrupo2B = 15,

        [EnumMember]
        [Description("Régimen Especial de los trabajadores del Mar, Trabajadores por cuenta ajena grupo 3."), Value("0814")]
        RegimenEspecialTrabajadoresMarTrabajadoresCuentaAjenaGrupo3 = 16,

        [EnumMember]
        [Description("Régimen Especial de los trabajadores del Mar, Armadores y asimilados por cuenta ajena Grupo 1."), Value("0821")]
        RegimenEspecialTrabajadoresArmadoresAsimiladosCuentaAjenaGrupo1 = 17,

        [EnumMember]
        [Description("Régimen Especial de los trabajadores del Mar, Armadores y asimilados por cuenta ajena Grupo 2A."), Value("0822")]
        RegimenEspecialTrabajadoresArmadoresAsimiladosCuentaAjenaGrupo2A = 18,

        [EnumMember]
        [Description("Régimen Especial de los trabajadores del Mar, Armadores y asimilados por cuenta ajena Grupo 2B."), Value("0823")]
        RegimenEspecialTrabajadoresArmadoresAsimiladosCuentaAjenaGrupo2B = 19,

        [EnumMember]
        [Description("Régimen Especial de los trabajadores del Mar. Autónomos"), Value("0825")]
        RegimenEspecialTrabajadoresMarAutónomos = 20,

        [EnumMember]
        [Description("Minería del carbón"), Value("0911")]
        MineriaCarbon = 21,

        /// <summary>
        /// This last member, with integer 22, carries the highest code, 3011; appending new members
        /// after it leaves every existing integer value unchanged.
        /// </summary>
        [EnumMember]
        [Description("Asistencia Sanitaria Concertada"), Value("3011")]
        AsistenciaSanitariaConcertada = 22
    }
}
