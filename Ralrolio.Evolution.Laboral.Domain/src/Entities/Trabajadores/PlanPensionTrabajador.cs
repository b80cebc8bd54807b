/*
 * Works out the window in which a worker's pension plan applies and intersects it with a requested
 * range. The worker's own PeriodoInicial and PeriodoFinal take precedence, with the company plan's
 * dates as the fallback. The CalculoNominaBase overloads call the date-based ones and then clamp
 * the result to the calculation's FechaInicio and FechaFin.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    public class PlanPensionTrabajador : Entity
    {
        public PlanPensionTrabajador()
        {
        }

        public virtual PlanPensionEmpresa PlanPensionEmpresa { get; set; }
        public DateTime? PeriodoInicial { get; set; }
        public DateTime? PeriodoFinal { get; set; }

        /// <summary>
        /// Returns the later of fechaInicio and the plan start. When the worker's own
        /// PeriodoInicial is set, the company plan is not consulted; otherwise PlanPensionEmpresa
        /// must not be null. Example: a request from the 1st with a plan starting on the 15th
        /// yields the 15th, while a plan starting earlier leaves the 1st.
        /// </summary>
        public DateTime EvaluarPeriodoInicialPlanPension(DateTime fechaInicio)
        {
            DateTime periodoInicial = fechaInicio;

            if (this.PeriodoInicial != null)
            {
                if (this.PeriodoInicial.Value >= fechaInicio)
                {
                    periodoInicial = this.PeriodoInicial.Value;
                }
            }
            else
            {
                if (this.PlanPensionEmpresa.PeriodoInicial >= fechaInicio)
                {
                    periodoInicial = this.PlanPensionEmpresa.PeriodoInicial;
                }
            }

            return periodoInicial.StartOfDay();
        }

        /// <summary>
        /// Mirrors the start rule: the earlier end wins, and a company plan without a PeriodoFinal
        /// leaves fechaFin unchanged.
        /// </summary>
        public DateTime EvaluarPeriodoFinalPlanPension(DateTime fechaFin)
        {
            DateTime periodoFinal = fechaFin;

            if (this.PeriodoFinal != null)
            {
                if (this.PeriodoFinal.Value < fechaFin)
                {
                    periodoFinal = this.PeriodoFinal.Value;
                }
            }
            else
            {
                if (this.PlanPensionEmpresa.PeriodoFinal.HasValue)
                {
                    if (this.PlanPensionEmpresa.PeriodoFinal.Value < fechaFin)
                    {
                        periodoFinal = this.PlanPensionEmpresa.PeriodoFinal.Value;
                    }
                }
            }

            return periodoFinal.EndOfDay();
        }

        public DateTime EvaluarPeriodoInicialPlanPension(CalculoNominaBase calculo)
        {
            DateTime fechaInicio = this.EvaluarPeriodoInicialPlanPension(calculo.FechaInicio);
            // Keeps the result from falling before the calculation's own start after the inner
            // call has normalised it.
            if (fechaInicio < calculo.FechaInicio)
            {
                fechaInicio = calculo.FechaInicio;
            }
            return fechaInicio.StartOfDay();
        }

        public DateTime EvaluarPeriodoFinalPlanPension(CalculoNominaBase calculo)
        {
            DateTime fechaFin = this.EvaluarPeriodoFinalPlanPension(calculo.FechaFin);
            // Keeps the result from running past the calculation's own end.
            if (fechaFin > calculo.FechaFin)
            {
                fechaFin = calculo.FechaFin;
            }
            return fechaFin.EndOfDay();
        }
    }
}
