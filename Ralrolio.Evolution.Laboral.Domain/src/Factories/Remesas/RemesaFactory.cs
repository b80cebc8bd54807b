/*
 * Creates a Remesa whose Trabajadores starts as an empty list rather than null, so callers can add
 * entries at once. Also creates bare TrabajadorRemesa objects.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Remesas
{
    public static class RemesaFactory
    {
        public static Remesa CreateRemesa()
        {
            return new Remesa() { Trabajadores = new List<TrabajadorRemesa>() };
        }

        public static TrabajadorRemesa CreateTrabajador()
        {
            return new TrabajadorRemesa();
        }
    }
}
