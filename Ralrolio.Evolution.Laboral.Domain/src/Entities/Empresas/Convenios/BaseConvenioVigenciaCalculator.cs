using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    abstract class BaseConvenioVigenciaCalculator : IConvenioVigenciaCalculator
    {
        public virtual bool ConvenioIsVigente(Convenio convenio)
        {
            // Comparing with a null FechaAplicacion yields false, so with no application date the
            // result is never in force. An expiry date that has already been reached also makes it
            // not in force.
            if (convenio.FechaAplicacion < DateTime.UtcNow && !HasCaducidad(convenio)) return true;
            return false;
        }

        private static bool HasCaducidad(Convenio convenio)
        {
            return convenio.FechaCaducidad != null && convenio.FechaCaducidad <= DateTime.UtcNow;
        }
    }
}
