/*
 * Contract codes where each member's number equals the digits after ContratoEnum_, grouped by
 * leading digit into 1xx, 2xx, 3xx, 4xx, 5xx and 9xx blocks. The numbers are sparse, so an integer
 * cast to this type can hold an unlisted code such as 101 that names no member; Enum.IsDefined
 * tells the two apart. DataContract serialization writes the member name, so renaming a member
 * changes the serialized text. ContratoEnum_0 is the default value, though it is declared last.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum ContratoEnum
    {
        #region 1 - Indefinido

        [EnumMember]
        ContratoEnum_100 = 100,

        [EnumMember]
        ContratoEnum_109 = 109,

        [EnumMember]
        ContratoEnum_130 = 130,

        [EnumMember]
        ContratoEnum_139 = 139,

        [EnumMember]
        ContratoEnum_150 = 150,

        [EnumMember]
        ContratoEnum_189 = 189,

        #endregion

        #region 2 - Indefinido

        /// <summary>
        /// Blocks 1, 2 and 3 use the same last two digits: 00, 09, 30, 39, 50 and 89.
        /// </summary>
        [EnumMember]
        ContratoEnum_200 = 200,

        [EnumMember]
        ContratoEnum_209 = 209,

        [EnumMember]
        ContratoEnum_230 = 230,

        [EnumMember]
        ContratoEnum_239 = 239,

        [EnumMember]
        ContratoEnum_250 = 250,

        [EnumMember]
        ContratoEnum_289 = 289,

        #endregion

        #region 3 - Formación

        [EnumMember]
        ContratoEnum_300 = 300,

        [EnumMember]
        ContratoEnum_309 = 309,

        [EnumMember]
        ContratoEnum_330 = 330,

        [EnumMember]
        ContratoEnum_339 = 339,

        [EnumMember]
        ContratoEnum_350 = 350,

        [EnumMember]
        ContratoEnum_389 = 389,

        #endregion

        #region 4 - Temporales

        /// <summary>
        /// 401 to 410 run without gaps; after that the codes skip, so 411 and 414 to 417 are
        /// absent.
        /// </summary>
        [EnumMember]
        ContratoEnum_401 = 401,

        [EnumMember]
        ContratoEnum_402 = 402,

        [EnumMember]
        ContratoEnum_403 = 403,

        [EnumMember]
        ContratoEnum_404 = 404,

        [EnumMember]
        ContratoEnum_405 = 405,

        [EnumMember]
        ContratoEnum_406 = 406,

        [EnumMember]
        ContratoEnum_407 = 407,

        [EnumMember]
        ContratoEnum_408 = 408,

        [EnumMember]
        ContratoEnum_409 = 409,

        [EnumMember]
        ContratoEnum_410 = 410,

        [EnumMember]
        ContratoEnum_412 = 412,

        [EnumMember]
        ContratoEnum_413 = 413,

        [EnumMember]
        ContratoEnum_418 = 418,

        [EnumMember]
        ContratoEnum_420 = 420,

        [EnumMember]
        ContratoEnum_421 = 421,

        [EnumMember]
        ContratoEnum_430 = 430,

        [EnumMember]
        ContratoEnum_441 = 441,

        [EnumMember]
        ContratoEnum_450 = 450,

        [EnumMember]
        ContratoEnum_452 = 452,

        #endregion

        #region 5

        /// <summary>
        /// This block reuses most of block 4's last two digits, but it has no 504 or 512 and adds
        /// 540.
        /// </summary>
        [EnumMember]
        ContratoEnum_501 = 501,

        [EnumMember]
        ContratoEnum_502 = 502,

        [EnumMember]
        ContratoEnum_503 = 503,

        [EnumMember]
        ContratoEnum_505 = 505,

        [EnumMember]
        ContratoEnum_506 = 506,

        [EnumMember]
        ContratoEnum_507 = 507,

        [EnumMember]
        ContratoEnum_508 = 508,

        [EnumMember]
        ContratoEnum_509 = 509,

        [EnumMember]
        ContratoEnum_510 = 510,

        [EnumMember]
        ContratoEnum_513 = 513,

        [EnumMember]
        ContratoEnum_518 = 518,

        [EnumMember]
        ContratoEnum_520 = 520,

        [EnumMember]
        ContratoEnum_521 = 521,

        [EnumMember]
        ContratoEnum_530 = 530,

        [EnumMember]
        ContratoEnum_540 = 540,

        [EnumMember]
        ContratoEnum_541 = 541,

        [EnumMember]
        ContratoEnum_550 = 550,

        [EnumMember]
        ContratoEnum_552 = 552,

        #endregion

        #region 9

        /// <summary>
        /// Only three codes in this block, spaced ten apart.
        /// </summary>
        [EnumMember]
        ContratoEnum_970 = 970,

        [EnumMember]
        ContratoEnum_980 = 980,

        [EnumMember]
        ContratoEnum_990 = 990,

        #endregion

        /// <summary>
        /// Declared last, but as 0 it is what an unset field holds; declaration order does not
        /// affect values.
        /// </summary>
        [EnumMember]
        ContratoEnum_0 = 0
    }
}
