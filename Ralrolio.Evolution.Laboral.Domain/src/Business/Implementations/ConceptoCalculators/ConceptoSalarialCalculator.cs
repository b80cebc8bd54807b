/*
 * Calculates concepts defined at the convenio level (ConceptoSalarial) rather than per worker.
 * Aplica turns the concept on or off by the flag for the month of FechaInicio. CalcularImporte
 * returns zero when that flag is off; otherwise it takes the subclass's DoCalcularImporte and lets
 * the payroll calculation apply its salary reduction, unless the concept or the calculator is
 * excluded. Particularidades are ignored, and the discount flag comes straight from the concept.
 * GetDescripcion lets subclasses prefer the wording that the worker's collective agreement gives a
 * concept with the same code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    public abstract class ConceptoSalarialCalculator : ConceptoCalculator
    {
        /// <summary>
        /// Used by Aplica and EsDescuento without a null check, so both dereference it directly;
        /// only AplicarReduccion tests it for null.
        /// </summary>
        protected ConceptoSalarial concepto;

        internal ConceptoSalarialCalculator(ConceptoSalarial concepto)
        {
            this.concepto = concepto;
        }

        /// <summary>
        /// Para los convenios no se aplican las particularidades
        /// </summary>
        /// <param name="particularidad"></param>
        /// <returns></returns>
        public override IConceptoCalculator WithParticularidad(ParticularidadesEnum particularidad)
        {
            return this;
        }

        public override decimal CalcularImporte(ICalculoNomina calculo)
        {
            if (!Aplica(calculo))
            {
                return decimal.Zero;
            }

            var result = DoCalcularImporte(calculo);

            // The reduction is applied through the ref argument to the amount already calculated;
            // a month that does not apply returns zero before any reduction is attempted.
            AplicarReduccion(calculo, ref result);

            return result;
        }

        public decimal AplicarReduccion(ICalculoNomina calculo, ref decimal result)
        {
            // A null ExcluidoReduccionSalarial on the concept counts as not excluded. The
            // reduction is skipped when the concept marks it true, when the calculator's own flag
            // is set, or when there is no concept.
            if (concepto != null && concepto.ExcluidoReduccionSalarial != true && !this.ExcluidoReduccionSalarial)
                calculo.AplicarReduccionSalarial(ref result);
            return result;
        }

        public override bool Aplica(ICalculoNomina calculo)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            // Months 1 to 12 select the matching CalcularMesNN flag, and a null flag counts as
            // false. For example, a concept with CalcularMes03 unset is not calculated in a
            // payroll starting in March.
            switch (calculo.FechaInicio.Month)
            {
                case 1:
                    return concepto.CalcularMes01.GetValueOrDefault();
                case 2:
                    return concepto.CalcularMes02.GetValueOrDefault();
                case 3:
                    return concepto.CalcularMes03.GetValueOrDefault();
                case 4:
                    return concepto.CalcularMes04.GetValueOrDefault();
                case 5:
                    return concepto.CalcularMes05.GetValueOrDefault();
                case 6:
                    return concepto.CalcularMes06.GetValueOrDefault();
                case 7:
                    return concepto.CalcularMes07.GetValueOrDefault();
                case 8:
                    return concepto.CalcularMes08.GetValueOrDefault();
                case 9:
                    return concepto.CalcularMes09.GetValueOrDefault();
                case 10:
                    return concepto.CalcularMes10.GetValueOrDefault();
                case 11:
                    return concepto.CalcularMes11.GetValueOrDefault();
                case 12:
                    return concepto.CalcularMes12.GetValueOrDefault();
                default:
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoEvaluarConceptoAplicaMesFueraRango"));
            }
        }

        protected string GetDescripcion(ConceptoSalarial concepto, ICalculoNomina calculo)
        {
            var descripcion = concepto.Descripcion;
            // The first convenio concept with the same Codigo wins; when none matches, the
            // concept's own Descripcion is kept.
            var conceptoConvenio = calculo.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.FirstOrDefault(x => x.Codigo == concepto.Codigo);
            if (conceptoConvenio != null)
            {
                descripcion = conceptoConvenio.Descripcion;
            }
            return descripcion;
        }

        protected override bool EsDescuento(ICalculoNomina calculo)
        {
            return concepto.EsDescuento.GetValueOrDefault();
        }
    }
}
