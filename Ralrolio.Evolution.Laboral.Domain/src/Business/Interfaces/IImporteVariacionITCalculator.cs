/*
 * Internal contract that computes an ImporteVariacionIT from a payroll calculation and,
 * separately, a decimal day count for a PagaExtra.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    internal interface IImporteVariacionITCalculator
    {
        /// <summary>
        /// Both daily bases default to null, so callers may leave out either one or both.
        /// </summary>
        ImporteVariacionIT Calcular(CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null, decimal? baseRegDiariaAtrasoCP = null);

        decimal CalcularDiasADescontar(PagaExtra pagaExtra, CalculoNominaBase calculo);
    }
}
