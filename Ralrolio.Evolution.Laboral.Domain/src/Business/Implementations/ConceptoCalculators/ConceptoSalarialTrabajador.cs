/*
 * Holds the calculators for concepts assigned to a worker or centre (ConceptoSalarialTrabajador),
 * together with three concrete cases. The shared base checks the month flag and asks the concept
 * to apply the part-time salary reduction percentage from the worker's record before calculating.
 * It rounds ordinary amounts and offers helpers for yearly accrued days and for associated
 * concepts. The concrete calculators add up the employer's Social Security contributions already
 * on the payroll, compute an in-kind discount from a worker concept or from the in-kind payments,
 * and divide the sum of associated concepts by an informed divisor. They get their sub-calculators
 * from ConceptoCalculatorFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    public abstract class ConceptoSalarialTrabajadorCalculator : ConceptoCalculator
    {
        protected ConceptoSalarialTrabajador concepto;

        /// <summary>
        /// Set only by WithParticularidad and read through
        /// HasGarantizarBrutosLiquidosEnITyVacaciones; null and false both read as not set.
        /// </summary>
        private bool? garantizarBrutoLiquidoEnPeriodosITyVacaciones;

        public ConceptoSalarialTrabajadorCalculator(ConceptoSalarialTrabajador concepto)
        {
            this.concepto = concepto;
        }

        public override IConceptoCalculator WithParticularidad(ParticularidadesEnum particularidad)
        {
            // Any other particularidad is ignored, and nothing here clears the flag, so the
            // calculator keeps it for every later call.
            if (particularidad == ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones)
            {
                this.garantizarBrutoLiquidoEnPeriodosITyVacaciones = true;
            }
            return this;
        }

        public bool HasGarantizarBrutosLiquidosEnITyVacaciones
        {
            get
            {
                return garantizarBrutoLiquidoEnPeriodosITyVacaciones == true;
            }
        }
        public override decimal CalcularImporte(ICalculoNomina calculo)
        {
            if (!Aplica(calculo))
            {
                return decimal.Zero;
            }

            // The reduction is requested from the concept before DoCalcularImporte runs, and the
            // result is then rounded with Redondear. CalcularImporteConceptoPagasFiniquitos
            // returns its amount without that rounding.
            AplicarReduccionTParcial(calculo);

            return DoCalcularImporte(calculo).Redondear();
        }

        private void AplicarReduccionTParcial(ICalculoNomina calculo)
        {
            if (calculo != null && calculo.Ficha != null && calculo.Ficha.DatosConceptosSalariales != null)
            {
                if (calculo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue)
                {
                    // The reduction applies when a percentage is recorded and either the contract
                    // is part-time or the concept is not excluded, so a part-time contract
                    // triggers it even for an excluded concept. The calculator's own
                    // ExcluidoReduccionSalarial can still block it. Example: with a percentage of
                    // 20, a full-time contract and an excluded concept give no reduction, while
                    // the same concept under a part-time contract requests it with 20.
                    if ((calculo.Ficha.DatosContrato != null && calculo.Ficha.DatosContrato.ContratoTiempoParcial) || !concepto.ExcluidoReduccionSalarialTrabajadorOrCentro)
                    {
                        if (ExcluidoReduccionSalarial == false)
                            concepto.AplicarReduccionTParcial(calculo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value, forzarReduccion: false);
                    }
                }
            }
        }

        protected override bool EsDescuento(ICalculoNomina calculo)
        {
            return concepto.EsDescuentoTrabajadorOrCentro;
        }

        public override bool Aplica(ICalculoNomina calculo)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            // Same month-by-month rule as the convenio calculator, but read from the
            // worker-or-centre flags, which are plain booleans returned as they are.
            switch (calculo.FechaInicio.Month)
            {
                case 1:
                    return concepto.CalcularMes01TrabajadorOrCentro;
                case 2:
                    return concepto.CalcularMes02TrabajadorOrCentro;
                case 3:
                    return concepto.CalcularMes03TrabajadorOrCentro;
                case 4:
                    return concepto.CalcularMes04TrabajadorOrCentro;
                case 5:
                    return concepto.CalcularMes05TrabajadorOrCentro;
                case 6:
                    return concepto.CalcularMes06TrabajadorOrCentro;
                case 7:
                    return concepto.CalcularMes07TrabajadorOrCentro;
                case 8:
                    return concepto.CalcularMes08TrabajadorOrCentro;
                case 9:
                    return concepto.CalcularMes09TrabajadorOrCentro;
                case 10:
                    return concepto.CalcularMes10TrabajadorOrCentro;
                case 11:
                    return concepto.CalcularMes11TrabajadorOrCentro;
                case 12:
                    return concepto.CalcularMes12TrabajadorOrCentro;
                default:
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoEvaluarConceptoAplicaMesFueraRango"));
            }
        }

        /// <summary>
        /// Mirrors CalcularImporte: it returns zero when the month is off and requests the
        /// part-time reduction first. The fourth argument is named vacaciones_garantiaIt here but
        /// is passed on in the vacaciones position.
        /// </summary>
        public override decimal CalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones_garantiaIt = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            if (!Aplica(calculo))
            {
                return decimal.Zero;
            }

            AplicarReduccionTParcial(calculo);

            return DoCalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones_garantiaIt, pagaExtra, garantia, diaGarantia);
        }

        protected virtual decimal ObtenerDiasTrabajadosAnuales(ICalculoNomina calculo)
        {
            // Takes the first centre calendar whose Ejercicio equals the year of FechaInicio.
            // Without one the yearly count cannot be made, and NoHayCalendarioException reports
            // that year.
            var calendario = calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault();
            if (calendario == null)
            {
                throw new NoHayCalendarioException(calculo.FechaInicio.Year);
            }

            // The range covers the whole calendar year of FechaInicio, from the start of 1 January
            // to the end of 31 December, whatever the payroll's own period is.
            var inicioAnio = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();
            var finAnio = inicioAnio.AddYears(1).AddDays(-1).EndOfDay();

            // The calendar lookup repeats the same filter, so it yields the calendar found above.
            // The count comes from DiasCalculoNominaHelper using the worker's contract data and an
            // empty list of days of the week, and is cast to decimal.
            return (decimal)DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConDistribucionJornadaYHoras(inicioAnio, finAnio, calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault(), calculo.Ficha.DatosContrato, new List<DayOfWeek>());
        }

        protected IList<ConceptoSalarialTrabajador> ObtenerConceptosAsociadosNoAfectadosDiasVacaciones()
        {
            // A null list yields an empty one, so callers can iterate without checks. Otherwise a
            // new list keeps only the associated concepts whose
            // AfectaDiasVacacionesTrabajadorOrCentro is false.
            if (concepto.ConceptosAsociados == null)
            {
                return new List<ConceptoSalarialTrabajador>();
            }
            return concepto.ConceptosAsociados.Where(x => x.AfectaDiasVacacionesTrabajadorOrCentro == false).ToList();
        }
    }

    /// <summary>
    /// Turns the employer contributions already recorded on the payroll into one accrued concept;
    /// it does not compute the contributions itself.
    /// </summary>
    internal class CuotaSeguridadSocialEmpresaCalculator : ConceptoSalarialTrabajadorCalculator
    {
        internal CuotaSeguridadSocialEmpresaCalculator(ConceptoSalarialTrabajador concepto) : base(concepto)
        {
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            // Without a payroll or its concept list there is nothing to add up, so the amount is
            // zero rather than an error.
            if (calculo.Nomina == null)
            {
                return decimal.Zero;
            }
            if (calculo.Nomina.Conceptos == null)
            {
                return decimal.Zero;
            }

            decimal totalCotizacion = decimal.Zero;

            var aportacionesEmpresa = calculo.Nomina.AportacionesEmpresa;

            // Each of the six contribution kinds is found by comparing Codigo with the enum value
            // written as a string. Only the first match of each kind is added, and a missing kind
            // adds nothing. Example: if only the AportacionBCCEmpresa and
            // AportacionDesempleoEmpresa entries exist, at 100 and 25, the total is 125.
            var aportacion601 = aportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString());

            if (aportacion601 != null)
            {
                totalCotizacion += aportacion601.Aportacion;
            }

            var aportacion602 = aportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionITEmpresa).ToString());

            if (aportacion602 != null)
            {
                totalCotizacion += aportacion602.Aportacion;
            }

            var aportacion603 = aportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionIMSEmpresa).ToString());

            if (aportacion603 != null)
            {
                totalCotizacion += aportacion603.Aportacion;
            }

            var aportacion604 = aportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString());

            if (aportacion604 != null)
            {
                totalCotizacion += aportacion604.Aportacion;
            }

            var aportacion605 = aportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString());

            if (aportacion605 != null)
            {
                totalCotizacion += aportacion605.Aportacion;
            }

            var aportacion606 = aportacionesEmpresa.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString());

            if (aportacion606 != null)
            {
                totalCotizacion += aportacion606.Aportacion;
            }

            return totalCotizacion;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            // Goes through CalcularImporte, so the month check, the part-time reduction request
            // and rounding all apply before the amount is stored as both importe and devengo, with
            // no deduccion.
            var calculado = CalcularImporte(calculo);

            var result = NominasFactory.CrearConceptoSalarialNomina(
                codigo: concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                descripcion: concepto.ConceptoSalarialMaestro.Descripcion,
                cantidad: decimal.One,
                importe: calculado,
                devengo: calculado,
                deduccion: decimal.Zero,
                isPorcentaje: false,
                isHoraExtra: concepto.EsHoraExtra(),
                distribucionPagaExtra: null,
                claveCalculo: concepto.ClaveCalculo);

            return result;
        }

        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            // This concept adds nothing to pagas or finiquitos, whatever the arguments.
            return decimal.Zero;
        }
    }

    /// <summary>
    /// Works on a convenio-level concept, so it takes the convenio month flags and salary reduction
    /// rather than the worker ones.
    /// </summary>
    internal class DescuentoValoresEnEspecieConceptoCalculator : ConceptoSalarialCalculator
    {
        protected internal DescuentoValoresEnEspecieConceptoCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            // A worker concept with the same master code takes precedence: its stored Importe is
            // returned as it is, without going through the in-kind payments.
            ConceptoSalarialTrabajador conceptoSalarial = calculo.ConceptosSalariales != null
               ? calculo.ConceptosSalariales
               .Where(x => x.ConceptoSalarialMaestro.Codigo == concepto.Codigo)
               .FirstOrDefault()
               : null;
            if (conceptoSalarial == null)
            {
                decimal result = 0;
                // The loop variable hides the field, which is why the field is reached through
                // this.concepto below.
                foreach (var concepto in calculo.ConceptosPagoEnEspecie)
                {
                    var calculador = ConceptoCalculatorFactory.ObtenerCalculador(concepto);
                    var calculadoDescuentoAspecie = calculador.CalcularImporte(calculo);
                    if (concepto.EsDescuentoTrabajadorOrCentro)
                    {
                        // An in-kind item marked as a discount counts negatively, so the sum is
                        // net. Example: in-kind items of 50 and a discount of 10 give 40.
                        calculadoDescuentoAspecie = -1 * calculadoDescuentoAspecie;
                    }
                    // The autonomo variant sums only CuotaAutonomo items, and the general variant
                    // sums every item except CuotaAutonomo. A concept with any other code adds
                    // nothing and yields zero.
                    if (this.concepto.Codigo == ConceptosNominaEnum.DtoValoresEnEspecieAutonomo.GetIntValue() && concepto.ConceptoSalarialMaestro.Codigo == ConceptosNominaEnum.CuotaAutonomo.GetIntValue())
                    {
                        result = result + calculadoDescuentoAspecie;
                    }
                    else if (this.concepto.Codigo == ConceptosNominaEnum.DtoValoresEnEspecie.GetIntValue() && concepto.ConceptoSalarialMaestro.Codigo != ConceptosNominaEnum.CuotaAutonomo.GetIntValue())
                    {
                        result = result + calculadoDescuentoAspecie;
                    }
                }
                return result;
            }
            else
            {
                return conceptoSalarial.Importe;
            }
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            // The amount goes into deduccion with a devengo of zero. CrearConcepto in the base can
            // still turn the result into a discount when the concept's EsDescuento is true.
            var calculado = CalcularImporte(calculo);

            var result = NominasFactory.CrearConceptoSalarialNomina(
                codigo: concepto.Codigo.ToString(),
                descripcion: concepto.Descripcion,
                cantidad: decimal.One,
                importe: calculado,
                devengo: decimal.Zero,
                deduccion: calculado,
                isPorcentaje: false,
                isHoraExtra: concepto.EsHoraExtra());

            return result;
        }
    }

    /// <summary>
    /// Divides the total of the associated concepts by the value in ImporteInformado.
    /// </summary>
    internal class DevengosFraccionadosCalculator : ConceptoSalarialTrabajadorCalculator
    {
        internal DevengosFraccionadosCalculator(ConceptoSalarialTrabajador concepto) : base(concepto)
        {
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            // A zero Importe turns the concept off before any associated calculator runs.
            if (concepto.Importe == decimal.Zero)
            {
                return decimal.Zero;
            }

            decimal devengado = decimal.Zero;
            foreach (var conceptoAsociado in concepto.ConceptosAsociados)
            {
                // Each associated concept goes through its own calculator's CalcularImporte, so
                // its month check, reduction and rounding apply before it is added. Example:
                // associated amounts of 300 and 150 with an ImporteInformado of 3 give 150.
                devengado += ConceptoCalculatorFactory.ObtenerCalculador(conceptoAsociado).CalcularImporte(calculo);
            }
            return devengado / concepto.ImporteInformado;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            var calculado = CalcularImporte(calculo);

            // Cantidad is zero and importe keeps the concept's Importe, while devengo holds the
            // divided amount from CalcularImporte.
            var result = NominasFactory.CrearConceptoSalarialNomina(
                codigo: concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                descripcion: concepto.ConceptoSalarialMaestro.Descripcion,
                cantidad: decimal.Zero,
                importe: concepto.Importe,
                devengo: calculado,
                deduccion: decimal.Zero,
                isPorcentaje: false,
                isHoraExtra: concepto.EsHoraExtra(),
                distribucionPagaExtra: null,
                claveCalculo: concepto.ClaveCalculo);

            return result;
        }

        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            // Same division as DoCalcularImporte, but over each associated concept's
            // pagas/finiquitos amount with the same arguments, and without the early return on a
            // zero Importe.
            decimal devengado = decimal.Zero;
            foreach (var conceptoAsociado in concepto.ConceptosAsociados)
            {
                var calculo2 = ConceptoCalculatorFactory.ObtenerCalculador(conceptoAsociado).CalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
                devengado += calculo2;
            }
            return devengado / concepto.ImporteInformado;
        }
    }
}
