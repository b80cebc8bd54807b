using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Articulos
{
    /// <summary>
    /// DTO de Impuesto
    /// </summary>
    [MapFrom(typeof(Impuesto))]
    public class ImpuestoDto : BaseDto
    {
        /// <summary>
        /// Orden de Impuesto.
        /// </summary>
        private string orden;

        /// <summary>
        /// Orden de Impuesto.
        /// </summary>
        public string Orden { get => orden; set => orden = value; }

        /// <summary>
        /// Descripcion.
        /// </summary>
        private string descripcion;

        /// <summary>
        /// Descripcion.
        /// </summary>
        public string Descripcion { get => descripcion; set => descripcion = value; }

        /// <summary>
        /// ToString.
        /// </summary>
        /// <returns>Descripcion.</returns>
        public override string ToString()
        {
            // A format with a single placeholder only turns a null Descripcion into an empty
            // string, so unlike the other DTOs this ToString never returns null.
            return string.Format(CultureInfo.CurrentCulture, "{0}", this.Descripcion);
        }
    }
}
