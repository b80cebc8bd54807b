namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// General rate set, which adds daily minimum bases split by age band: under 18 and 18 or over.
    /// </summary>
    public class CommonCotizacion : BaseCotizacion
    {
        protected internal CommonCotizacion() { }

        /// <summary>
        /// Gets or sets the limite minimo diario BAT menores18.
        /// </summary>
        /// <value>
        /// The limite minimo diario BAT menores18.
        /// </value>
        public decimal LimiteMinimoDiarioBatMenores18 { get; set; }

        /// <summary>
        /// Gets or sets the limite minimo diario bat mayores18.
        /// </summary>
        /// <value>
        /// The limite minimo diario bat mayores18.
        /// </value>
        public decimal LimiteMinimoDiarioBatMayores18 { get; set; }
    }
}
