/*
 * Records which Siltra file was read and when. Leido stays null until WithLeido sets it, and both
 * fluent setters return the same instance for chaining.
 */
using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos
{
    public class FicheroSiltraLectura : Entity
    {
        public string Fichero { get; set; }

        public DateTime? Leido { get; set; }

        public FicheroSiltraLectura WithFichero(string fichero)
        {
            this.Fichero = fichero;

            return this;
        }

        public FicheroSiltraLectura WithLeido(DateTime leido)
        {
            this.Leido = leido;

            return this;
        }
    }
}
