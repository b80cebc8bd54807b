/*
 * Contract for computing one payroll concept from an ICalculoNomina. Aplica says whether the
 * concept applies, CalcularImporte gives its amount and CrearConcepto builds the Concepto.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface IConceptoCalculator
    {
        bool Aplica(ICalculoNomina calculo);
        decimal CalcularImporte(ICalculoNomina calculo);
        Concepto CrearConcepto(ICalculoNomina calculo);
        /// <summary>
        /// Returns an IConceptoCalculator, so the call can be chained.
        /// </summary>
        IConceptoCalculator WithParticularidad(ParticularidadesEnum particularidad);
        /// <summary>
        /// dias is null and every flag is false unless passed, and these call-site defaults win
        /// over those of any implementation.
        /// </summary>
        decimal CalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null);
    }
}
