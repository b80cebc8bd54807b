/*
 * A Tercero that adds supplier data, a supplier type and an Almacen. All three are virtual
 * references to other entities.
 */
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Facturacion;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A third party that supplies the company.
    /// </summary>
    public class Proveedor : Tercero
    {
        protected internal Proveedor()
        {
        }

        public virtual ProveedorDatos Datos { get; set; }

        public virtual TipoProveedor TipoProveedor { get; set; }

        public virtual Almacen Almacen { get; set; }
    }
}
