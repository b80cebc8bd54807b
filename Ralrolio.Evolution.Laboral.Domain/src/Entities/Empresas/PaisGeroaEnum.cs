/*
 * Maps each listed country to a numeric code string held in its Value attribute, while the enum
 * integer acts only as an internal key. No member has the integer 0, so an unset PaisGeroaEnum
 * field, which defaults to 0, names no country.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Has no DataContract. The Value strings are external codes that differ from the enum
    /// integers; the integers skip 10 and 48, so do not assume they are contiguous.
    /// </summary>
    public enum PaisGeroaEnum : int
    {
        /// <summary>
        /// Map through Value, not through the integer, when exchanging country codes.
        /// </summary>
        [Value("724")]
        ESPAÑA = 1,

        [Value("250")]
        FRANCIA = 2,

        [Value("826")]
        UNITEDKINGDOM = 3,

        [Value("620")]
        PORTUGAL = 4,

        [Value("276")]
        ALEMANIA = 5,

        /// <summary>
        /// Codes are stored without leading zeros, so BELGICA's Value is the two-character "56"; a
        /// string comparison against a zero-padded "056" will not match unless both sides are
        /// normalised first.
        /// </summary>
        [Value("56")]
        BELGICA = 6,

        [Value("380")]
        ITALIA = 7,

        [Value("300")]
        GRECIA = 8,

        [Value("372")]
        IRLANDA = 9,

        /// <summary>
        /// Integer 10 is unused, so casting a stored 10 gives an unnamed value that Enum.IsDefined
        /// rejects, not a country.
        /// </summary>
        [Value("170")]
        COLOMBIA = 11,

        [Value("32")]
        ARGENTINA = 12,

        [Value("752")]
        SUECIA = 13,

        [Value("616")]
        POLONIA = 14,

        [Value("40")]
        AUSTRIA = 15,

        [Value("76")]
        BRASIL = 16,

        [Value("858")]
        URUGUAY = 17,

        [Value("218")]
        ECUADOR = 18,

        [Value("642")]
        RUMANIA = 19,

        [Value("600")]
        PARAGUAY = 20,

        [Value("51")]
        ARMENIA = 21,

        [Value("804")]
        UCRANIA = 22,

        [Value("100")]
        BULGARIA = 23,

        [Value("586")]
        PAKISTAN = 24,

        [Value("566")]
        NIGERIA = 25,

        [Value("686")]
        SENEGAL = 26,

        [Value("192")]
        CUBA = 27,

        [Value("498")]
        REPUBLICAMOLDAVIA = 28,

        [Value("643")]
        RUSIA = 29,

        [Value("604")]
        PERU = 30,

        [Value("484")]
        MEXICO = 31,

        [Value("440")]
        LITUANIA = 32,

        [Value("702")]
        SINGAPUR = 33,

        [Value("504")]
        MARRUECOS = 34,

        [Value("422")]
        LIBANO = 35,

        [Value("528")]
        HOLANDA = 36,

        [Value("68")]
        BOLIVIA = 37,

        [Value("12")]
        ARGELIA = 38,

        [Value("152")]
        CHILE = 39,

        [Value("756")]
        SUIZA = 40,

        [Value("376")]
        ISRAEL = 41,

        [Value("478")]
        MAURITANIA = 42,

        [Value("156")]
        CHINA = 43,

        [Value("20")]
        ANDORRA = 44,

        [Value("191")]
        CROACIA = 45,

        [Value("356")]
        INDIA = 46,

        [Value("558")]
        NICARAGUA = 47,

        /// <summary>
        /// The integer jumps from 47 to 49 here; 48 is the second unused value.
        /// </summary>
        [Value("442")]
        LUXEMBURGO = 49,

        /// <summary>
        /// This Value is a single character, so sorting codes as strings puts "4" after "376";
        /// parse them as numbers when order matters.
        /// </summary>
        [Value("4")]
        AFGANISTAN = 50,

        [Value("862")]
        VENEZUELA = 51,

        [Value("818")]
        EGIPTO = 52,

        [Value("882")]
        SAMOA = 53,

        [Value("840")]
        EEUU = 54,

        [Value("384")]
        COSTADEMARFIL = 55,

        [Value("203")]
        REPUBLICACHECA = 56,

        /// <summary>
        /// CONGO holds the highest integer, 57, but with 10 and 48 skipped the enum has 55 members,
        /// so member count and top value differ.
        /// </summary>
        [Value("178")]
        CONGO = 57
    }
}
