using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// A supplier: a third party with its purchasing data, kind and warehouse.
    /// </summary>
    [MapFrom(typeof(Proveedor))]
    public class ProveedorDto : TerceroDto
    {
        public ProveedorDatosDto Datos { get; set; }

        public TipoProveedorDto TipoProveedor { get; set; }

        public AlmacenDto Almacen { get; set; }
    }
}
