using System.CodeDom.Compiler;
using Ralrolio.Core.Infraestructure.CrossCutting;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Clase que representa una aportación de contingencia comunes
    /// </summary>
    public class AportacionContingenciasComunes
    {
        /// <summary>
        /// Descripción de la aportación (Accidentes, maternidad...)
        /// </summary>
        public string Descripcion { get; set; }
        /// <summary>
        /// Importe de la aportación (Bruto)
        /// </summary>
        public decimal? Importe { get; set; }
        /// <summary>
        /// Importe de la aportación empresa
        /// </summary>
        public decimal? Aportacion { get; set; }
        /// <summary>
        /// Titulo
        /// </summary>
        public string Titulo { get; set; }
        /// <summary>
        /// This parameterless constructor leaves all the values null, for initialisers or
        /// serializers.
        /// </summary>
        public AportacionContingenciasComunes() { }

        /// <summary>
        /// Crea una aportación de contingencia comunes
        /// </summary>
        /// <param name="titulo">Titulo</param>
        public AportacionContingenciasComunes(string titulo)
        {
            this.Titulo = titulo; 
        }
        /// <summary>
        /// Crea una aportación de contingencias comunes
        /// </summary>
        /// <param name="descripcion">Descripcion de la aportación. TipoContingencia incluido en el ConvenioCAC</param>
        /// <param name="importe">importe bruto</param>
        /// <param name="aportacion">aportación de la empresa</param>
        public AportacionContingenciasComunes(string descripcion, decimal importe=0, decimal aportacion=0)
        {
            // Amounts of zero or below stay null, so they are left out rather than sent as 0. For
            // example, importe -3 with aportacion 5 gives Importe null and Aportacion 5.
            this.Descripcion = descripcion;

            //No se pueden enviar a B+ contingencias con importes negativos
            if(importe>decimal.Zero)
            {
                this.Importe = importe;
            }
            if(aportacion>decimal.Zero)
            {
                this.Aportacion = aportacion;
            }
        }
    }
}
