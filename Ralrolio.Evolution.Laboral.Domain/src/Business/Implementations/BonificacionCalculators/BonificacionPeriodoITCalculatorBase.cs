/*
 * Shared flow for bonuses tied to IT situations. Aplica gates on the inherited check and on the
 * salary type. CalcularPeriodos builds periods on this instance, either IT periods of the
 * TiposDeIt types for payrolls and arrears, or unused-vacation periods for settlement receipts.
 * CalcularBonificacion runs that period step and then hands the same instance to a factory-chosen
 * amount calculator. Subclasses narrow the situation types and the applicability test, and may add
 * settlement receipt support to Aplica.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators
{
    /// <summary>
    /// Clase base calculador de la bonificación para trabajadores que tiene periodos IT
    /// </summary>
    public class BonificacionPeriodoITCalculatorBase : BonificacionTrabajadorCalculator
    {
        internal BonificacionPeriodoITCalculatorBase(BonificacionTrabajador bonificacion)
            : base(bonificacion)
        {
        }

        /// <summary>
        /// By default, every situation type counts as IT.
        /// </summary>
        protected virtual List<TipoSituacionPeriodoEnum> TiposDeIt => EnumExtensions.GetEnumValues<TipoSituacionPeriodoEnum>().ToList();

        protected virtual bool AplicaBonificacion(CalculoNominaBase calculoNominaBase)
        {
            return this.AplicaPeriodoIT(calculoNominaBase);
        }

        /// <summary>
        /// Accepts only null, Nomina or Atraso salaries. Settlement receipts are rejected here
        /// unless a subclass overrides this.
        /// </summary>
        public override bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null)
        {
            if (base.Aplica(calculoNominaBase))
            {
                if (sueldo == null || sueldo is Nomina || sueldo is Atraso)
                {
                    return this.AplicaBonificacion(calculoNominaBase);
                }
            }

            return false;
        }

        public override BonificacionNomina CalcularBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            // Must run before the amount step, since the factory receives this same instance after
            // its periods are set for the current salary.
            this.CalcularPeriodos(calculoNominaBase, sueldo);

            return ImportePorcentajeBonificacionCalculatorFactory.ObtenerCalculador(this).Calcular(calculoNominaBase, sueldo);
        }

        public override IBonificacionTrabajadorCalculator CalcularPeriodos(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            var fechaInicio = this.Bonificacion.FechaInicio(calculoNominaBase, sueldo);
            // Extending the end to the end of the day keeps periods that fall on the last day
            // inside the range.
            var fechaFin = this.Bonificacion.FechaFin(calculoNominaBase, sueldo).EndOfDay();

            if (sueldo is Nomina || sueldo is Atraso)
            {
                this.CalculoPeriodosIT(calculoNominaBase, fechaInicio, fechaFin, this.TiposDeIt);
                // The part-time adjustment runs after the IT periods exist, because it works on
                // the periods just computed.
                this.AjustarPeriodosTiempoParcial(calculoNominaBase);
            }
            else if (sueldo is ReciboFiniquito)
            {
                this.CalcularPeriodosVacacionesNoDisfrutadas(calculoNominaBase, fechaInicio, fechaFin);
            }

            // For any other salary type, including null, no periods are computed and the instance
            // is returned unchanged.
            return this;
        }
    }
}
