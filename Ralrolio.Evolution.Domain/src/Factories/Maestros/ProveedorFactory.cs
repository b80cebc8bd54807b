/*
 * Builds new Proveedor entities the same way clients are built: third-party lists through
 * TerceroFactory, a fresh Domicilio and a ProveedorDatos block whose FechaAlta is the local
 * creation time; the two-argument overload then sets fiscal identification and country.
 */
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using System;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class ProveedorFactory
    {
        public static Proveedor CreateProveedor()
        {
            var proveedor = new Proveedor();

            // InitializeTercero hands back the same object, so the cast to Proveedor cannot fail.
            proveedor = (Proveedor)TerceroFactory.InitializeTercero(proveedor);

            proveedor.Domicilio = DomicilioFactory.CreateDomicilio();
            proveedor.Datos = CreateProveedorDatos();

            return proveedor;
        }

        public static Proveedor CreateProveedor(IdentificacionFiscal identificacionFiscal, Pais pais)
        {
            var proveedor = CreateProveedor();

            proveedor.IdentificacionFiscal = identificacionFiscal;
            proveedor.Pais = pais;

            return proveedor;
        }

        public static ProveedorDatos CreateProveedorDatos()
        {
            var datos = new ProveedorDatos();
            datos.FechaAlta = DateTime.Now;
            return datos;
        }
    }
}
