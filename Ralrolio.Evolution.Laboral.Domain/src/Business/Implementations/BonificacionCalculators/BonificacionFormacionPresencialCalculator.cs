/*
 * Works out the in-person training bonus for training-contract workers as hours times the
 * configured in-person hourly price, with no period handling. Hours start from the worker's
 * IndicadoresCalculo. A positive value on the payroll run overrides them, and an O-key salary
 * concept overrides both. The hours are then scaled by the share of the month the worker was
 * contributing. Both Aplica and CalcularBonificacion go through the same hours path, so missing
 * configuration throws from either one.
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
    internal class BonificacionFormacionPresencialCalculator : IBonificacionCalculator
    {
        public bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null)
        {
            // The sueldo test comes first, so for any type other than null or Nomina the hours are
            // never computed. Otherwise a non-training worker or missing parameters make this
            // throw instead of returning false.
            return (((sueldo == null) || (sueldo is Nomina)) && (HorasFormacionPresencial(calculoNominaBase) > 0) && !calculoNominaBase.AplicaTrabajadorParticipanteProgramaFormacion());
        }

        public BonificacionNomina CalcularBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            var fechaInicio = calculoNominaBase.FechaInicio;
            // The out argument overwrites the initial assignment, so the bonus uses the start date
            // the helper derives from the contract data.
            DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(calculoNominaBase.Ficha.DatosContrato, calculoNominaBase.FechaInicio, out fechaInicio);

            var fechaFin = calculoNominaBase.FechaFin;
            DiasCalculoNominaHelper.EvaluarFechaFinValida(calculoNominaBase.Ficha.DatosContrato, calculoNominaBase.FechaFin, out fechaFin);

            var horas = HorasFormacionPresencial(calculoNominaBase);
            var precioHora = ObtenerPrecioHora(calculoNominaBase);
            // For example, 4 hours at a price of 12 gives an importe of 48.
            var importe = horas * precioHora;

            var motivo = "Bonificacion por formación a presencial";
            var tipoMotivo = 650;

            // The trailing zeros fill the factory's other numeric arguments, and the bonus type
            // passed is Formacion.
            return NominasFactory.CrearBonificacion(horas, precioHora, importe, motivo, tipoMotivo, fechaInicio, fechaFin,
                0, 0, 0, TipoBonificacionEnum.Formacion);
        }

        public IBonificacionTrabajadorCalculator CalcularPeriodos(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            // There are no periods for this bonus, so only CalcularBonificacion is supported.
            throw new NotSupportedException();
        }

        #region Private methods

        private decimal ObtenerPrecioHora(CalculoNominaBase calculo)
        {
            var cotizacionFormacion = calculo.PorcentajesCotizacion.CotizacionFormacion;

            // Without a training configuration on the contribution rates, a translated error is
            // thrown.
            if (cotizacionFormacion == null)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));

            return cotizacionFormacion.PrecioHoraFormacionPresencial;
        }
        private decimal HorasFormacionPresencial(CalculoNominaBase calculoNominaBase)
        {
            var indicadoresCalculo = ObtenerIndicadoresCalculo(calculoNominaBase);

            // The ficha indicator is the default. A positive value on the run replaces it, and an
            // O-key concept replaces both.
            decimal horas = indicadoresCalculo.HorasFormacionPresencial;
            if (calculoNominaBase.HorasFormacionPresencial > 0)
                horas = calculoNominaBase.HorasFormacionPresencial;

            if (calculoNominaBase.TieneConceptosOoU)
            {
                var conceptoO = calculoNominaBase.ConceptosOoU.FirstOrDefault(x => x.ClaveCalculo.HasValue && x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.O);

                if (conceptoO != null)
                    horas = conceptoO.Importe / 8;
            }

            // The factor is 1 when DiasCotizadosAlta matches the TotalDays count from the first
            // day of the start month to the end of the end month. Otherwise it is
            // DiasCotizadosAlta divided by DiasMesBases. It is 0 if DiasMesBases is not positive,
            // which prevents a division by zero. For example, 30 contributed days in a 30-day
            // month keeps all the hours.
            decimal porcentajeDia = calculoNominaBase.DiasMesBases > 0 ? (calculoNominaBase.DiasCotizadosAlta == calculoNominaBase.FechaInicio.FirstDayOfMonth().TotalDays(calculoNominaBase.FechaFin.EndOfMonth())) ? 1 : calculoNominaBase.DiasCotizadosAlta / calculoNominaBase.DiasMesBases : 0;

            // Hours drop to 0 when DiasMesBases is not positive.
            horas = calculoNominaBase.DiasMesBases > 0 ? horas * porcentajeDia : 0;

            // Rounding is done on the final scaled hours only.
            return horas.RedondearCeiling();
        }

        private IndicadoresCalculo ObtenerIndicadoresCalculo(CalculoNominaBase calculoNominaBase)
        {
            // A worker who is not a training worker throws rather than getting zero hours.
            if (!calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularBonificacionFormacionDistancia"));

            var datosParametros = calculoNominaBase.Ficha.DatosParametros;

            // Missing parameters or indicators each throw with their own translated label.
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
