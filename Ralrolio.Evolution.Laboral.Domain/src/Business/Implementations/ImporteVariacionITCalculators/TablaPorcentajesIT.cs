/*
 * Base for disability percentage tables. It holds the variation and the payroll calculation,
 * exposes the leave start and a daily regulatory base BRD, and offers helpers that count the days
 * of a stretch falling inside both the leave and the payroll period. Subclasses supply the company
 * benefit and the INSS indemnity, and may override the four day-count properties, which default to
 * zero.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators
{
    public abstract class TablaPorcentajesIT
    {
        /// <summary>
        /// These fields are private, so subclasses that need the variation or the calculation keep
        /// their own copies.
        /// </summary>
        VariacionPeriodoIT variacion;
        CalculoNominaBase calculo;

        internal abstract ImportePrestacionOGarantia PrestacionEmpresa(decimal diaIt);
        internal abstract ImportePrestacionOGarantia IndemnizacionINSS(decimal diaIt);

        public TablaPorcentajesIT(VariacionPeriodoIT variacion, CalculoNominaBase calculo)
        {
            this.variacion = variacion;
            this.calculo = calculo; 
        }

        public DateTime Dia1 => variacion.FechaBaja;
        /// <summary>
        /// Set by subclasses; TablaRiesgoEmbarazoMaternidadYPaternidad chooses it in its
        /// constructor.
        /// </summary>
        public decimal BRD { get; set; }

        /// <summary>
        /// Counts calendar days, both ends included, after clamping the end to the return date and
        /// to the payroll end, and the start to the payroll start. The calculo parameter, not the
        /// stored field, sets the period. For example, a stretch from the 10th to the 20th with a
        /// payroll from the 1st to the 15th and no return date gives the 10th to the 15th, which is
        /// 6 days.
        /// </summary>
        protected decimal NumDias(DateTime desde, DateTime hasta, CalculoNominaBase calculo)
        {
            decimal i = 0;

            if (variacion.FechaAlta.HasValue && hasta > variacion.FechaAlta.Value)
            { 
                hasta = variacion.FechaAlta.Value; 
            }

            if (hasta > calculo.FechaFin)
            {
                hasta = calculo.FechaFin;
            }

            if (desde < calculo.FechaInicio)
            {
                desde = calculo.FechaInicio;
            }

            // An empty range after clamping returns 0 rather than the 1 that the do-while loop
            // would count.
            if (desde > hasta)
                return 0;

            do
            {
                i++;
                desde = desde.AddDays(1);
            } while (desde <= hasta);

            return i;
        }


        /// <summary>
        /// Uses the same clamping as NumDias, but counts only days whose date matches an entry in
        /// VariacionDiasJornadasRealesPracticas.Dias; when that variation is null, no day is
        /// counted and the result is 0.
        /// </summary>
        protected decimal NumDiasConJornadaReal(DateTime desde, DateTime hasta, CalculoNominaBase calculo)
        {
            decimal numDias = 0;

            if (variacion.FechaAlta.HasValue && hasta > variacion.FechaAlta.Value)
            {
                hasta = variacion.FechaAlta.Value;
            }

            if (hasta > calculo.FechaFin)
            {
                hasta = calculo.FechaFin;
            }

            if (desde < calculo.FechaInicio)
            {
                desde = calculo.FechaInicio;
            }

            if (desde > hasta)
                return 0;

            DateTime fecharef = desde;
            do
            {
                if (calculo.VariacionDiasJornadasRealesPracticas != null && calculo.VariacionDiasJornadasRealesPracticas.Dias.FirstOrDefault(x => x.Fecha == fecharef) != null)
                {
                    numDias++;
                }
                fecharef = fecharef.AddDays(1);
            } while (fecharef <= hasta);

            return numDias;
        }


        public virtual decimal DiasAlCeroPorciento { get { return decimal.Zero; } }
        public virtual decimal DiasAl60PorcientoEmpresa { get { return decimal.Zero; } }
        public virtual decimal DiasAl60PorcientoINSS { get { return decimal.Zero; } }
        public virtual decimal DiasAl75PorcientoINSS { get { return decimal.Zero; } }

    }
}
