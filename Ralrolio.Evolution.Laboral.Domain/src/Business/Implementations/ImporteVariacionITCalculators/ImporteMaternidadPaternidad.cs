/*
 * Supplies the maternity/paternity pieces that the base IT period calculator asks for: the
 * percentage table and the day count come from the held variation, and the guarantee comes from
 * the calculation's worker record.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators
{
    internal class ImporteMaternidadPaternidad : ImportePeriodoITBaseCalculator, IImporteVariacionITCalculator
    {
        /// <summary>
        /// Kept here, besides being passed to the base constructor, so the overridden hooks can
        /// query the variation.
        /// </summary>
        VariacionPeriodoIT variacion;
        internal ImporteMaternidadPaternidad(VariacionPeriodoIT variacion) : base(variacion)
        {
            this.variacion = variacion;
        }
        protected override TablaPorcentajesIT ObtenerTabla(Calculos.CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null, decimal? baseRegDiariaAtrasoCP = null)
        {
            return variacion.ObtenerTabla(calculo, baseRegDiariaAtrasoCC);
        }

        protected override GarantiaIT ObtenerGarantiaIT(Calculos.CalculoNominaBase calculo)
        {
            // Takes the first guarantee of the Maternidad situation type, or null when the record
            // has none.
            return calculo.Ficha.GarantiasIt.FirstOrDefault(x => x.TipoGarantiaSituacion == TipoSituacionIt.Maternidad);
        }

        protected override decimal CalcularDiasPagaExtraSegunPorcentaje(Calculos.CalculoNominaBase calculo)
        {
            // Extra-pay days are the variation's count of contributed leave days for this
            // calculation.
            return variacion.NumDiasBajaCotizados(calculo);
        }
    }
}
