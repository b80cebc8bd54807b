/*
 * Payload that pairs one Head with a list of Register entries, each holding InfoType rows.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    public class HRInfinityData
    {
        public Head Head { get; set; }

        public IList<Register> Registros { get; set; }
    }
}
