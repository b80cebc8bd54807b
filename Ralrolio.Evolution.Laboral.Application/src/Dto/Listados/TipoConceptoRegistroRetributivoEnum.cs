namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    using System.ComponentModel;

    /// <summary>
    /// Enumerado que define el tipo de concepto registro retributivo de una empresa.
    /// </summary>
    public enum TipoConceptoRegistroRetributivoEnum
    {
        /// <summary>
        /// Tipo total salario
        /// </summary>
        [Description("Total 1  Salario")]
        Salario = 0,

        /// <summary>
        /// Tipo complemento salarial
        /// </summary>
        [Description("Total 2  Comp. salarial")]
        ComplementoSalarial = 1,

        /// <summary>
        /// Tipo complemento no salarial
        /// </summary>
        [Description("Total 3  Comp. extrasalarial")]
        ComplementoNoSalarial = 2
    }
}
