using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Populater de cuentas por proveniencia
    /// </summary>
    internal class CuentaContableProcedenciaPopulater : CsvPopulater<CuentaContableProcedencia>
    {
    }
}
