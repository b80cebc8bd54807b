/*
 * Holds a sales operation type as a code plus a description, mapped from the TipoOperacionVenta
 * entity through the MapFrom attribute. The IGIC and IVA subclasses add no members; each only
 * binds the same shape to its own entity type.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    /// <summary>
    /// DTO de TipoOperacionVenta.
    /// </summary>
    [MapFrom(typeof(TipoOperacionVenta))]
    public class TipoOperacionVentaDto : BaseDto
    {
        /// <summary>
        /// Codigo.
        /// </summary>
        private string codigo;

        /// <summary>
        /// Codigo.
        /// </summary>
        public string Codigo
        {
            get
            {
                return this.codigo;
            }
            // The value is stored without calling NotifyOfPropertyChange, so bound views are not
            // told when the code changes.
            set
            {
                this.codigo = value;
            }
        }

        /// <summary>
        /// Descripcion.
        /// </summary>
        private string descripcion;

        /// <summary>
        /// Descripcion.
        /// </summary>
        public string Descripcion
        {
            get
            {
                return this.descripcion;
            }
            // As with Codigo, no change notification is raised here.
            set
            {
                this.descripcion = value;
            }
        }

        /// <summary>
        /// ToString.
        /// </summary>
        /// <returns>Descripcion.</returns>
        public override string ToString()
        {
            // Shows only the description, without the code; if Descripcion is null, ToString
            // returns null rather than an empty string.
            return this.Descripcion;
        }
    }

    /// <summary>
    /// DTO de TipoOperacionVentaIGIC.
    /// </summary>
    [MapFrom(typeof(TipoOperacionVentaIGIC))]
    public class TipoOperacionVentaIGICDto : TipoOperacionVentaDto
    {

    }

    /// <summary>
    /// DTO de TipoOperacionVentaIVA.
    /// </summary>
    [MapFrom(typeof(TipoOperacionVentaIVA))]
    public class TipoOperacionVentaIVADto : TipoOperacionVentaDto
    {

    }
}
