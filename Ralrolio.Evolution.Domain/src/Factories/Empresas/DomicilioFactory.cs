/*
 * Creates blank addresses and address types, and clones an address by making a fresh one and
 * copying the source's fields onto it one at a time. The cloning overload starts from the
 * parameterless creator, so both paths begin with the same default instance. A null source gives
 * back that default instance untouched. Related values such as the country, town, province and
 * street type go through the entity's Assign and With methods instead of being set directly.
 */
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Factories.Empresas
{
    public static class DomicilioFactory
    {
        public static Domicilio CreateDomicilio()
        {
            return new Domicilio();
        }

        public static TipoDomicilio CreateTipoDomicilio()
        {
            return new TipoDomicilio();
        }

        /// <summary>
        /// The fields are copied in a flat list. A property added to Domicilio later keeps its
        /// default value in the clone until a matching line is added here.
        /// </summary>
        public static Domicilio CreateDomicilio(Domicilio domicilioAClonar)
        {
            var domicilio = CreateDomicilio();

            // A null source is not treated as an error. The caller gets a new blank address
            // instead of null.
            if (domicilioAClonar == null) return domicilio;

            domicilio.Bloque = domicilioAClonar.Bloque;
            domicilio.CalificacionNumero = domicilioAClonar.CalificacionNumero;
            domicilio.Codigo = domicilioAClonar.Codigo;
            domicilio.CodigoPostal = domicilioAClonar.CodigoPostal;
            domicilio.AssignTipoDomicilio(domicilioAClonar.DomicilioSocial);
            domicilio.Email = domicilioAClonar.Email;
            domicilio.Escalera = domicilioAClonar.Escalera;
            domicilio.Fax = domicilioAClonar.Fax;
            domicilio.Fecha = domicilioAClonar.Fecha;
            domicilio.Movil = domicilioAClonar.Movil;
            domicilio.Movil2 = domicilioAClonar.Movil2;
            domicilio.NombreVia = domicilioAClonar.NombreVia;
            domicilio.Notas = domicilioAClonar.Notas;
            domicilio.Numero = domicilioAClonar.Numero;
            domicilio.AssignPais(domicilioAClonar.Pais);
            domicilio.Piso = domicilioAClonar.Piso;
            domicilio.WithPoblacion(domicilioAClonar.Poblacion);
            domicilio.Portal = domicilioAClonar.Portal;
            domicilio.WithProvincia(domicilioAClonar.Provincia);
            domicilio.Puerta = domicilioAClonar.Puerta;
            domicilio.Telefono = domicilioAClonar.Telefono;
            domicilio.Telefono2 = domicilioAClonar.Telefono2;
            domicilio.TipoDireccion = domicilioAClonar.TipoDireccion;
            domicilio.TipoNumero = domicilioAClonar.TipoNumero;
            domicilio.WithTipoVia(domicilioAClonar.TipoVia);
            domicilio.Web = domicilioAClonar.Web;

            return domicilio;
        }
    }
}
