/*
 * Public contract with one method that builds a BonificacionNomina from a payroll calculation
 * together with a Sueldo.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface IImportePorcentajeBonificacionCalculator
    {
        BonificacionNomina Calcular(CalculoNominaBase calculoNominaBase, Sueldo sueldo);
    }
}
