/*
 * Returns a new default-constructed EmpresaConEjercicioFiscalYActividad on each call, with no
 * fields set and no shared state.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Empresas
{
    public class EmpresaConEjercicioFiscalYActividadFactory
    {
        public static EmpresaConEjercicioFiscalYActividad CreateEmpresaConEjercicioFiscalYActividad()
        {
            return new EmpresaConEjercicioFiscalYActividad();
        }
    }
}
