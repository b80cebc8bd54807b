/*
 * Computes the incapacity amounts for a common-illness variation by overriding three hooks of
 * ImportePeriodoITBaseCalculator. The percentage table comes from the variation itself, and
 * extra-pay days are weighted by that table's bands. The guarantee is picked from the worker
 * record by whether the variation is flagged as hospitalised.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators
{
    using System.Linq;
    using Entities.Empresas.Convenios;
    using Calculos;
    using Entities.Trabajadores.Variaciones;
    using Business.Interfaces;

    internal class ImporteEnfermedadComunCalculator : ImportePeriodoITBaseCalculator, IImporteVariacionITCalculator
    {
        private VariacionPeriodoIT variacion;

        internal ImporteEnfermedadComunCalculator(VariacionPeriodoIT variacion)
            : base(variacion)
        {
            this.variacion = variacion;
        }

        protected override decimal CalcularDiasPagaExtraSegunPorcentaje(CalculoNominaBase calculo)
        {
            var tabla = this.ObtenerTabla(calculo);
            // DiasAlCeroPorciento is added at full weight, the two 60% bands at 0.6 and the 75%
            // band at 0.75. For example, 2, 5, 5 and 10 days give 2 + 3 + 3 + 7.5 = 15.5.
            return tabla.DiasAlCeroPorciento + tabla.DiasAl60PorcientoEmpresa * 0.6m + tabla.DiasAl60PorcientoINSS * 0.6m + tabla.DiasAl75PorcientoINSS * 0.75m;
        }

        protected override TablaPorcentajesIT ObtenerTabla(CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null, decimal? baseRegDiariaAtrasoCP = null)
        {
            // Delegates to the variation given to the constructor, forwarding the CC base.
            return this.variacion.ObtenerTabla(calculo, baseRegDiariaAtrasoCC);
        }

        protected override GarantiaIT ObtenerGarantiaIT(CalculoNominaBase calculo)
        {
            GarantiaIT garantia = null;
            // A null Hospitalizacion is treated like false, so it takes the
            // without-hospitalisation branch.
            if (this.variacion.Hospitalizacion.HasValue && this.variacion.Hospitalizacion.Value == true)
            {
                // FirstOrDefault gives the first matching guarantee, or null when the record has
                // none of this type.
                garantia = calculo.Ficha.GarantiasIt.FirstOrDefault(x => x.TipoGarantiaSituacion == TipoSituacionIt.EnfermedadConHospitalizacion);
            }
            else
            {
                garantia = calculo.Ficha.GarantiasIt.FirstOrDefault(x => x.TipoGarantiaSituacion == TipoSituacionIt.EnfermedadSinHospitalizacion);
            }

            return garantia;
        }
    }
}
