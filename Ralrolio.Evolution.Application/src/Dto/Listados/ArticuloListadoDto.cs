using System;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Application.Dto.Listados
{
    /// <summary>
    /// Clase que representa un artículo de un listado.
    /// </summary>
    public class ArticuloListadoDto : BaseDto
    {
        /// <summary>
        /// Código.
        /// </summary>
        private string codigo;

        /// <summary>
        /// Código.
        /// </summary>
        public string Codigo { get => codigo; set => codigo = value; }

        /// <summary>
        /// Descripcion.
        /// </summary>
        private string descripcion;

        /// <summary>
        /// Descripcion.
        /// </summary>
        public string Descripcion { get => descripcion; set => descripcion = value; }

        /// <summary>
        /// Ean.
        /// </summary>
        private string ean;

        /// <summary>
        /// Ean.
        /// </summary>
        public string EAN { get => ean; set => ean = value; }

        /// <summary>
        /// TipoArticulo.
        /// </summary>
        private string tipoArticulo;

        /// <summary>
        /// TipoArticulo.
        /// </summary>
        public string TipoArticulo { get => tipoArticulo; set => tipoArticulo = value; }

        /// <summary>
        /// Estado.
        /// </summary>
        private string estadoArticulo;

        /// <summary>
        /// Estado.
        /// </summary>
        public string EstadoArticulo { get => estadoArticulo; set => estadoArticulo = value; }

        /// <summary>
        /// Familia.
        /// </summary>
        private string familia;

        /// <summary>
        /// Familia.
        /// </summary>
        public string Familia { get => familia; set => familia = value; }

        /// <summary>
        /// Familiaa2.
        /// </summary>
        private string familia2;

        /// <summary>
        ///Familiaa2.
        /// </summary>
        public string Familia2 { get => familia2; set => familia2 = value; }

        /// <summary>
        /// ClaseArticulo.
        /// </summary>
        private string claseArticulo;

        /// <summary>
        /// ClaseArticulo.
        /// </summary>
        public string ClaseArticulo { get => claseArticulo; set => claseArticulo = value; }

        /// <summary>
        /// PermiteStockNegativo.
        /// </summary>
        private bool permiteStockNegativo;

        /// <summary>
        /// PermiteStockNegativo.
        /// </summary>
        public bool PermiteStockNegativo { get => permiteStockNegativo; set => permiteStockNegativo = value; }

        /// <summary>
        /// Stock.
        /// </summary>
        private double stock;

        /// <summary>
        /// Stock.
        /// </summary>
        public double Stock { get => stock; set => stock = value; }

        /// <summary>
        /// PrecioMedioPonderado.
        /// </summary>
        private double precioMedioPonderado;

        /// <summary>
        /// PrecioMedioPonderado.
        /// </summary>
        public double PrecioMedioPonderado 
        { 
            // The stored value keeps its full precision; only reading it rounds. Anything that
            // reads the property, including a copy into another object, gets the rounded figure.
            get 
            { 
                // Math.Round uses banker's rounding by default: 2.345 is stored close to 2.3449999
                // and comes out as 2.34, while 2.5 to whole numbers gives 2. Negative averages are
                // rounded the same way.
                return Math.Round(this.precioMedioPonderado, 2); 
            } 
            set 
            { 
                // The raw unrounded value is kept, so averages or totals worked out from the field
                // directly can differ from what the list shows.
                this.precioMedioPonderado = value; 

                // Notification is raised on every assignment, even when the value does not change,
                // and bindings then read the rounded getter.
                this.NotifyOfPropertyChange(() => this.PrecioMedioPonderado); 
            }
        }
    }
}
