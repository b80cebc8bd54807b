/*
 * Public contract for an IRPF calculation that returns nothing, overloaded to take either a list
 * of worker ids or a single id.
 */
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface IIRPFCalculoService
    {
        void CalcularIRPF(IList<int> IdsTrabajadores);

        void CalcularIRPF(int IdsTrabajador);
    }
}
