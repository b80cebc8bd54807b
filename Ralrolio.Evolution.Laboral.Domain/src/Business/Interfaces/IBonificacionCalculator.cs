/*
 * Contract for a bonus calculator that works on a payroll calculation and a salary. Aplica decides
 * whether the bonus applies, CalcularBonificacion builds the payroll bonus, and CalcularPeriodos
 * returns the per-worker calculator.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface IBonificacionCalculator
    {
        /// <summary>
        /// Only Aplica lets sueldo default to null, so a caller can ask whether the bonus applies
        /// without passing a salary.
        /// </summary>
        bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null);
        BonificacionNomina CalcularBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo);
        IBonificacionTrabajadorCalculator CalcularPeriodos(CalculoNominaBase calculoNominaBase, Sueldo sueldo);
    }
}
