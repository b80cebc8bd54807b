/*
 * Enumerations for received reply files: codes of values returned in a calculation file, the icon
 * shown beside a reply entry, an hours-table code and the filter for which reply files to display.
 * Every member carries EnumMember without a Value, so DataContractSerializer writes and reads them
 * by member name. Any numeric storage relies on the explicit or positional numbers. Renaming a
 * member therefore breaks data already exchanged, and renumbering one breaks data already stored.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos
{
    using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// The numeric values are the codes carried in the returned calculation file, so each member
    /// must keep its exact number; a code missing here cannot be mapped to this type.
    /// </summary>
    [DataContract]
    public enum FicheroCalculosDatoCalculadoEnum
    {
        /// <summary>
        /// Each member name is Cod_ followed by its own value (Cod_51 is 51, Cod_998 is 998), and
        /// the members are listed in ascending order. A new code should go in its sorted place with
        /// name and number kept equal.
        /// </summary>
        [EnumMember] Cod_51 = 51,
        [EnumMember] Cod_54 = 54,
        [EnumMember] Cod_200 = 200,
        [EnumMember] Cod_300 = 300,
        [EnumMember] Cod_301 = 301,
        [EnumMember] Cod_497 = 497,
        [EnumMember] Cod_498 = 498,
        [EnumMember] Cod_499 = 499,
        [EnumMember] Cod_500 = 500,
        [EnumMember] Cod_501 = 501,
        [EnumMember] Cod_502 = 502,
        [EnumMember] Cod_503 = 503,
        [EnumMember] Cod_509 = 509,
        [EnumMember] Cod_524 = 524,
        [EnumMember] Cod_528 = 528,
        [EnumMember] Cod_531 = 531,
        [EnumMember] Cod_535 = 535,
        [EnumMember] Cod_536 = 536,
        [EnumMember] Cod_537 = 537,
        [EnumMember] Cod_551 = 551,
        [EnumMember] Cod_552 = 552,
        [EnumMember] Cod_563 = 563,
        [EnumMember] Cod_571 = 571,
        [EnumMember] Cod_580 = 580,
        [EnumMember] Cod_586 = 586,
        [EnumMember] Cod_587 = 587,
        [EnumMember] Cod_588 = 588,
        [EnumMember] Cod_589 = 589,
        [EnumMember] Cod_594 = 594,
        [EnumMember] Cod_595 = 595,
        [EnumMember] Cod_596 = 596,
        [EnumMember] Cod_598 = 598,
        [EnumMember] Cod_601 = 601,
        [EnumMember] Cod_603 = 603,
        [EnumMember] Cod_611 = 611,
        [EnumMember] Cod_613 = 613,
        [EnumMember] Cod_634 = 634,
        [EnumMember] Cod_635 = 635,
        [EnumMember] Cod_636 = 636,
        [EnumMember] Cod_637 = 637,
        [EnumMember] Cod_663 = 663,
        [EnumMember] Cod_698 = 698,
        [EnumMember] Cod_700 = 700,
        [EnumMember] Cod_701 = 701,
        [EnumMember] Cod_702 = 702,
        [EnumMember] Cod_703 = 703,
        [EnumMember] Cod_705 = 705,
        [EnumMember] Cod_706 = 706,
        [EnumMember] Cod_707 = 707,
        [EnumMember] Cod_708 = 708,
        [EnumMember] Cod_709 = 709,
        [EnumMember] Cod_710 = 710,
        [EnumMember] Cod_711 = 711,
        [EnumMember] Cod_712 = 712,
        [EnumMember] Cod_713 = 713,
        [EnumMember] Cod_735 = 735,
        [EnumMember] Cod_736 = 736,
        [EnumMember] Cod_737 = 737,
        [EnumMember] Cod_760 = 760,
        [EnumMember] Cod_763 = 763,
        [EnumMember] Cod_764 = 764,
        [EnumMember] Cod_765 = 765,
        [EnumMember] Cod_766 = 766,
        [EnumMember] Cod_767 = 767,
        [EnumMember] Cod_798 = 798,
        [EnumMember] Cod_800 = 800,
        [EnumMember] Cod_998 = 998,
    }

    /// <summary>
    /// Icon shown beside a reply entry; Correcto = 0 is the default value of an unset field.
    /// </summary>
    [DataContract]
    public enum FicheroRespuestaIconoError
    {
        [EnumMember] Correcto = 0,
        [EnumMember] Aspa = 1,
        [EnumMember] Calculadora = 2,
        [EnumMember] Euro = 3,
        [EnumMember] Warning = 4,
        /// <summary>
        /// AvisoPersonalizado is explicit 5 like the others, so the icons run without a gap from 0
        /// to 5.
        /// </summary>
        [EnumMember]
        AvisoPersonalizado = 5,

    }


    /// <summary>
    /// Members are numbered 1 to 6 with no zero, so a default or unset value of 0 matches no named
    /// member.
    /// </summary>
    [DataContract]
    public enum TablaHorasEnum
    {
        [EnumMember] Cod_01 = 1,
        [EnumMember] Cod_02 = 2,
        [EnumMember] Cod_03 = 3,
        [EnumMember] Cod_04 = 4,
        [EnumMember] Cod_05 = 5,
        [EnumMember] Cod_06 = 6
    }

    [DataContract]
    public enum TipoFicherosRespuestaMostrar
    {
        [EnumMember] Todos = 0,
        [EnumMember] Bases,
        [EnumMember] SolicitudCalculo,
        [EnumMember] SolicitudTrabajadores,
        [EnumMember] SolicitudConfirmacionDCL,
        [EnumMember] SolicitudBorrador,
        [EnumMember]
        Desconocido = 6,
        [EnumMember]
        Tramos = 7,
    }
}
