/*
 * Each enum member pairs a short code in a Value attribute with Spanish display text in a
 * System.ComponentModel Description attribute. The code and the label therefore travel with the
 * member itself rather than with its numeric value. The five enums are independent of one another.
 */
using System.ComponentModel;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Benefit types, each coded with two letters.
    /// </summary>
    public enum PrestacionEnum
    {
        [Value("NC")]
        [Description("Nacimiento y cuidado de menor")]
        NacimientoYCuidadoMenor,
        [Value("RE")]
        [Description("Riesto durante el embarazo")]
        RiesgoDuranteEmbarazo,
        [Value("RL")]
        [Description("Riesgo durante la lactancia")]
        RiesgoDuranteLactancia,
        [Value("CM")]
        [Description("Cuidado del menor")]
        CuidadoMenor,
    }

    /// <summary>
    /// Permanent-disability degrees. Codes 1 to 4 are digits but the last is the letter A, so the
    /// codes are text and not numbers.
    /// </summary>
    public enum TipoIPEnum
    {
        [Value("1")]
        [Description("Incapacidad permanente parcial")]
        IncapacidadPermanenteParcial,
        [Value("2")]
        [Description("Incapacidad permanente total")]
        IncapacidadPermanenteTotal,
        [Value("3")]
        [Description("Incapacidad permanente absoluta")]
        IncapacidadPermanenteAbsoluta,
        [Value("4")]
        [Description("Incapacidad permantente gran invalidez")]
        IncapacidadPermanenteGranInvalidez,
        [Value("A")]
        [Description("Lesión permanente no incapacitante")]
        LesionPermanenteNoInvalidante,
    }

    /// <summary>
    /// Retirement kinds, coded O, D and P.
    /// </summary>
    public enum TipoJubilacionEnum
    {
        [Value("O")]
        [Description("Ordinaria")]
        Ordinaria,
        [Value("D")]
        [Description("Demorada")]
        Demorada,
        [Value("P")]
        [Description("Parcial")]
        Parcial,
    }

    /// <summary>
    /// Codes run from 1 to 4, while the members get implicit numeric values 0 to 3. For example,
    /// Medio is 2 as an enum value but carries the code "3".
    /// </summary>
    public enum TipoProcesoEnum
    {
        [Value("1")]
        [Description("Muy corto")]
        MuyCorto,
        [Value("2")]
        [Description("Corto")]
        Corto,
        [Value("3")]
        [Description("Medio")]
        Medio,
        [Value("4")]
        [Description("Largo")]
        Largo,
    }

    /// <summary>
    /// Resolution outcomes, coded A, D and M.
    /// </summary>
    public enum TipoResolucionEnum
    {
        [Value("A")]
        [Description("Aprobada")]
        Aprobada,
        [Value("D")]
        [Description("Denegada")]
        Denegada,
        [Value("M")]
        [Description("Demora de calificación")]
        DemoraCalificacion,
    }
}
