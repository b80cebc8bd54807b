/*
 * Builds IRPF calculation data for a year and month, with its regularization-cause, descendant and
 * ascendant lists already created empty, plus bare ascendant and descendant items to add to those
 * lists.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores
{
    public class DatosCalculoIRPFFactory
    {

        public static DatosCalculoIRPF CreateDatosCalculoIRPF(int anyo, int mes = 1)
        {
            return new DatosCalculoIRPF
            {
                ANYO = anyo,
                Mes = mes,
                CausasRegularizacion = new List<CausaRegularizacionImporteIrpfCalculado>(),
                DESCENDIENTES = new List<DatosCalculoDescendiente>(),
                ASCENDIENTES = new List<DatosCalculoAscendiente>()
            };
        }

        /// <summary>
        /// Takes the year from the local system clock and falls through to the main overload, so
        /// Mes gets its default of 1.
        /// </summary>
        public static DatosCalculoIRPF CreateDatosCalculoIRPF()
        {
            return CreateDatosCalculoIRPF(DateTime.Now.Year);
        }

        public static DatosCalculoAscendiente CreateAscendiente()
        {
            return new DatosCalculoAscendiente();
        }

        public static DatosCalculoDescendiente CreateDescendiente()
        {
            return new DatosCalculoDescendiente();
        }
    }
}
