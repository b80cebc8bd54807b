/*
 * Wraps one list of InfoType rows. Valores is null until a caller assigns a list.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    public class Register
    {
        public List<InfoType> Valores { get; set; }

    }
}
