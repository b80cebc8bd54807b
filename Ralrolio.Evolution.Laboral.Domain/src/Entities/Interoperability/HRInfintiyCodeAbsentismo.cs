/*
 * Lookup entity that maps a TipoAbsentismo text to its CodigoHRInfinity code, both stored as
 * strings.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    public class HRInfintiyCodeAbsentismo : Entity
    {
        public string TipoAbsentismo { get; set; }
        public string CodigoHRInfinity { get; set; }
    }
}
