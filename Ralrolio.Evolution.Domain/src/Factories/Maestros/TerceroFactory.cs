/*
 * Gives a Tercero its six empty collections; the Cliente and Proveedor factories pass their own
 * new objects through InitializeTercero, which changes them in place and returns the same
 * instance.
 */
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class TerceroFactory
    {
        public static Tercero InitializeTercero(Tercero tercero)
        {
            // Every list is replaced, so calling this on a populated Tercero discards its existing
            // entries.
            tercero.Bancos = new List<CuentaBanco>();
            tercero.PersonasContacto = new List<PersonaContactoTercero>();
            tercero.FicherosAdjuntos = new List<FicheroAdjunto>();
            tercero.Notas = new List<Nota>();
            tercero.Domicilios = new List<DomicilioTercero>();
            tercero.FormatosImpresion = new List<FormatoImpresion>();

            return tercero;
        }

        public static Tercero CreateTercero()
        {
            return InitializeTercero(new Tercero());
        }
    }
}
