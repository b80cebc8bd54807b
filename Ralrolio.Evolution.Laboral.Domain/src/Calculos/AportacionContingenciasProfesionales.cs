using System.CodeDom.Compiler;
using Ralrolio.Core.Infraestructure.CrossCutting;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
   /// <summary>
    /// Clase que representa una aportación de contingencia profesional
    /// </summary>
    public class AportacionContingenciasProfesionales
    {
        /// <summary>
        /// Descripción de la aportación. TipoContingencia incluido en el ConvenioCAC
        /// </summary>
        public string Descripcion { get; set; }
        /// <summary>
        /// Titulo de la aportación
        /// </summary>
        public string Titulo { get; set; }
        /// <summary>
        /// Porcentaje sobre la Base
        /// </summary>
        public decimal?  Porcentaje { get; set; }
        /// <summary>
        /// Aportación en euros. Porcentaje de la Base
        /// </summary>
        public decimal? Aportacion { get; set; }
        /// <summary>
        /// Base a la que se ha aplicado el porcentaje
        /// </summary>
        public decimal? Base { get; set; }

        /// <summary>
        /// Propiedad para mostrar el tipo y el Formatted del mismo
        /// </summary>
        public string TipoFormatted
        {
            get {
                // Null, zero or negative percentages show as blank rather than "0,00 %".
                if (this.Porcentaje == null || this.Porcentaje <= decimal.Zero)
                    return string.Empty;

                // This shows two decimals with the current culture's separators. For example, 6.7
                // shows as "6.70 %" or "6,70 %".
                return string.Format("{0} %", this.Porcentaje.Value.ToString("n2"));
            }
        }

        /// <summary>
        /// This parameterless constructor leaves all the values null.
        /// </summary>
        public AportacionContingenciasProfesionales() { }
        /// <summary>
        /// Crea una aportacion de una contingencia profesional
        /// </summary>
        /// <param name="descripcion">Descripcion de la aportación</param>
        public AportacionContingenciasProfesionales(string descripcion)
        {
            this.Descripcion = descripcion;
        }

        /// <summary>
        /// Crea una aportación de una contingencia profesional
        /// </summary>
        /// <param name="descripcion">Descripcion de la aportación. TipoContingencia incluido en el ConvenioCAC</param>
        /// <param name="importeBase">Importe a que se le aplica el porcentaje específico</param>
        /// <param name="porcentaje">Porcentaje de aportación</param>
        /// <param name="aportacion">Importe de aportación (importeBase*porcentaje)</param>
        public AportacionContingenciasProfesionales(string descripcion, decimal importeBase, decimal porcentaje, decimal aportacion)
        {
            // Unlike the common-contingency constructor, zero and negative values are kept as
            // given. The aportacion is stored as passed and not recomputed from importeBase and
            // porcentaje, so the caller must keep the three consistent.
            this.Descripcion = descripcion;
            this.Base = importeBase;
            this.Porcentaje = porcentaje;
            this.Aportacion = aportacion;
        }

    }
}
