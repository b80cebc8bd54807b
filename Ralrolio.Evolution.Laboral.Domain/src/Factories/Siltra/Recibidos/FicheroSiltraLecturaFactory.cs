/*
 * Creates a FicheroSiltraLectura from the given fichero string and stamps Leido with the current
 * local time through chained With calls.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra.Recibidos
{
    public  static class  FicheroSiltraLecturaFactory
    {
        public static FicheroSiltraLectura CreateFicheroSiltraLectura(string fichero)
        {
            return new FicheroSiltraLectura().WithFichero(fichero).WithLeido(DateTime.Now);
        }
    }
}
