/*
 * Builds new Cliente entities ready for editing: the parameterless method sets up the inherited
 * third-party lists through TerceroFactory, a fresh Domicilio and a ClienteDatos block stamped
 * with its creation time, and the second overload adds fiscal identification and country on top.
 */
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using System;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class ClienteFactory
    {
        public static Cliente CreateCliente()
        {
            var cliente = new Cliente();

            // InitializeTercero returns the same instance it receives, so the cast back to Cliente
            // cannot fail.
            cliente = (Cliente)TerceroFactory.InitializeTercero(cliente);

            cliente.Domicilio = DomicilioFactory.CreateDomicilio();
            cliente.Datos = CreateClienteDatos();

            return cliente;
        }

        public static Cliente CreateCliente(IdentificacionFiscal identificacionFiscal, Pais pais)
        {
            var cliente = CreateCliente();

            cliente.IdentificacionFiscal = identificacionFiscal;
            cliente.Pais = pais;

            return cliente;
        }

        public static ClienteDatos CreateClienteDatos()
        {
            var datos = new ClienteDatos();
            // Local clock time, not UTC.
            datos.FechaAlta = DateTime.Now;
            return datos;
        }
    }
}
