/*
 * Builds process-lock records, either blank or tied to a centre and a period of time.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Empresas
{
    public class BloqueoDeProcesosFactory
    {
        public static BloqueoDeProcesos CreateBloqueoDeProcesos()
        {
            return new BloqueoDeProcesos();
        }
        public static BloqueoDeProcesos CreateBloqueoDeProcesos(Centro centro, DateTime periodoInicial, DateTime? periodoFinal)
        {
            // Only this overload turns on BloqueoCalculoNominas, and a null final period is stored
            // as given.
            return new BloqueoDeProcesos { Centro = centro, PeriodoInicial = periodoInicial, PeriodoFinal = periodoFinal, BloqueoCalculoNominas = true };
        }
    }
}
