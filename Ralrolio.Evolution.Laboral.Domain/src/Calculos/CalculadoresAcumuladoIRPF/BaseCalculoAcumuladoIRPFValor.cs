/*
 * Defines the shared contract for IRPF accumulated-value calculators: each one reads a payroll and
 * an optional percentage, and may return no value.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
    public abstract class BaseCalculoAcumuladoIRPFValor
    {

        public abstract decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null);
        
    }
}
