/*
 * Works out the distance-training bonus for training-contract workers as hours times a configured
 * hourly price, with no period handling. Hours come from the worker's IndicadoresCalculo. A
 * positive value on the payroll run overrides them, and a U-key salary concept overrides both. The
 * result is then scaled by the share of the month the worker was contributing. Aplica and
 * CalcularBonificacion compute hours by the same path, so missing configuration throws from either
 * one.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators
{
    internal class BonificacionFormacionADistanciaCalculator : IBonificacionCalculator
    {
        public bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null)
        {
            // The conditions short-circuit. For a sueldo that is neither null nor Nomina the hours
            // are never computed. Otherwise HorasFormacionADistancia throws, rather than returning
            // false, when the worker is not a training worker or parameters are missing.
            return (((sueldo == null) || (sueldo is Nomina)) && (HorasFormacionADistancia(calculoNominaBase) > 0) && !calculoNominaBase.AplicaTrabajadorParticipanteProgramaFormacion());
        }

        public BonificacionNomina CalcularBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            var fechaInicio = calculoNominaBase.FechaInicio;
            // The helper's out value replaces the initial assignment, so the dates used are the
            // ones the helper returns for the contract data.
            DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(calculoNominaBase.Ficha.DatosContrato, calculoNominaBase.FechaInicio, out fechaInicio);

            var fechaFin = calculoNominaBase.FechaFin;
            DiasCalculoNominaHelper.EvaluarFechaFinValida(calculoNominaBase.Ficha.DatosContrato, calculoNominaBase.FechaFin, out fechaFin);

            var horas = HorasFormacionADistancia(calculoNominaBase);
            var precioHora = ObtenerPrecioHora(calculoNominaBase);
            // For example, 5 hours at a price of 10 gives an importe of 50.
            var importe = horas * precioHora;

            var motivo = "Bonificacion por formación a distancia";
            var tipoMotivo = 651;

            // The zeros fill the factory's remaining numeric arguments, and the bonus type passed
            // is FormacionDistancia.
            return NominasFactory.CrearBonificacion(horas, precioHora, importe, motivo, tipoMotivo, fechaInicio, fechaFin, 
                0, 0, 0, TipoBonificacionEnum.FormacionDistancia);
        }

        public IBonificacionTrabajadorCalculator CalcularPeriodos(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            // This calculator has no periods, so callers must use CalcularBonificacion instead.
            throw new NotSupportedException();
        }

        #region Private methods

        private decimal ObtenerPrecioHora(CalculoNominaBase calculo)
        {
            var cotizacionFormacion = calculo.PorcentajesCotizacion.CotizacionFormacion;

            // Throws with a translated message when the contribution rates carry no training
            // configuration.
            if (cotizacionFormacion == null)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));

            return cotizacionFormacion.PrecioHoraFormacionDistancia;
        }
        private decimal HorasFormacionADistancia(CalculoNominaBase calculoNominaBase)
        {
            var indicadoresCalculo = ObtenerIndicadoresCalculo(calculoNominaBase);

            // Order of precedence: the ficha indicator is the default, a positive value on the run
            // replaces it, and a U-key concept replaces both.
            decimal horas = indicadoresCalculo.HorasFormacionDistancia;
            if (calculoNominaBase.HorasFormacionADistancia > 0)
                horas = calculoNominaBase.HorasFormacionADistancia;

            if (calculoNominaBase.TieneConceptosOoU)
            {
                var conceptoU = calculoNominaBase.ConceptosOoU.FirstOrDefault(x => x.ClaveCalculo.HasValue && x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.U);

                if (conceptoU != null)
                    horas = conceptoU.Importe / ObtenerPrecioHora(calculoNominaBase);
            }
            
            // The factor is 1 if DiasCotizadosAlta equals the TotalDays count from the first day
            // of the start month to the end of the end month. Otherwise it is DiasCotizadosAlta
            // over DiasMesBases. It is 0 when DiasMesBases is not positive, which avoids dividing
            // by zero. For example, 31 contributed days in a 31-day month leaves the hours
            // unchanged.
            decimal porcentajeDia = calculoNominaBase.DiasMesBases > 0 ? (calculoNominaBase.DiasCotizadosAlta == calculoNominaBase.FechaInicio.FirstDayOfMonth().TotalDays(calculoNominaBase.FechaFin.EndOfMonth())) ? 1 : calculoNominaBase.DiasCotizadosAlta / calculoNominaBase.DiasMesBases : 0;

            // The DiasMesBases check is repeated, so the hours become 0 when there is no base day
            // count.
            horas = calculoNominaBase.DiasMesBases > 0 ? horas * porcentajeDia : 0;

            // Rounding is applied once, to the scaled hours.
            return horas.RedondearCeiling();
        }

        private IndicadoresCalculo ObtenerIndicadoresCalculo(CalculoNominaBase calculoNominaBase)
        {
            // Non-training workers throw here instead of getting zero hours.
            if (!calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularBonificacionFormacionDistancia"));

            var datosParametros = calculoNominaBase.Ficha.DatosParametros;

            // Each missing level of configuration throws with its own translated label.
            if (datosParametros == null)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("FichaNoConfigDatosParametros"));

            var indicadoresCalculo = datosParametros.IndicadoresCalculo;

            if (indicadoresCalculo == null)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("FichaNoConfigIndicadoresCalculo"));

            return indicadoresCalculo;
        }
        #endregion
    }
}
