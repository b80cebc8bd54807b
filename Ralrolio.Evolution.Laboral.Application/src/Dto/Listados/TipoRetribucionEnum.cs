namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    using System.ComponentModel;

    /// <summary>
    /// Enumerado que define el tipo de retribución
    /// </summary>
    public enum TipoRetribucionEnum
    {
        /// <summary>
        /// Anualizado
        /// </summary>
        [Description("Anualizado")]
        Anualizado = 0, 

        /// <summary>
        /// Efectivo
        /// </summary>
        [Description("Efectivo")]
        Efectivo = 1,

        /// <summary>
        /// Each amount scaled to the full working day (reduced salaries and part time), as the
        /// pay register's multiplier does.
        /// </summary>
        Segun = 2
    }
}
