/*
 * Checks a worker's debt before it is accepted. The start date must not fall after an optional end
 * date. Loans and garnishments need a concept and a deduction no larger than their total. Loans
 * must be discounted from payroll, from an extra pay, or both. An advance may not exceed its
 * computed maximum unless its amount is forced. Type-specific rules sit in When blocks that
 * compare the exact runtime type, and each message is attached by wrapping its rule in
 * DefaultValidatorOptions.WithMessage.
 */
using System;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores
{
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;

    using FluentValidation;

    /// <summary>
    /// Validadores para las deudas de un trabajador
    /// </summary>
    public class DeudasValidation : InternalAbstractValidator<DeudaBase>
    {
        /// <summary>
        /// Inicializa un nuevo instancia de la clase <see cref="DeudasValidation"/>
        /// </summary>
        public DeudasValidation()
        {
            // Applies to every debt type; see ValidarFechaInicio for how a missing end date is
            // handled.
            DefaultValidatorOptions.WithMessage(RuleFor(x => x.FechaInicio).Must(ValidarFechaInicio), "La fecha de inicio debe ser menor que la fecha de Fin."); 

            // Uses GetType() equality rather than is, so a subclass of Prestamo would not enter
            // this block.
            When(model => model.GetType() == typeof(Prestamo), () =>
            {
                DefaultValidatorOptions.WithMessage(RuleFor(x => x.Concepto).NotNull(), "El concepto del préstamo no debe estar vacío");
                // The cast relies on the When condition having already matched Prestamo; e.g. 300
                // to deduct against a total of 1000 passes, 1200 fails.
                DefaultValidatorOptions.WithMessage(
                    RuleFor(x => ((Prestamo)x).ImporteADeducir).LessThanOrEqualTo(x => x.ImporteTotal),
                    "El importe a deducir del préstamo debe ser menor ó igual al importe total");
                DefaultValidatorOptions.WithMessage(
                    RuleFor(x => ((Prestamo)x).DescontarNomina).Must(ValidarDescontarNominaYOPagaExtra),
                    "En el préstamo debe elegir descontar en nómina o/y en paga extra.");
            });

            When(model => model.GetType() == typeof(Embargo), () =>
            {
                DefaultValidatorOptions.WithMessage(RuleFor(x => x.Concepto).NotNull(), "El concepto del embargo no debe estar vacío");
                DefaultValidatorOptions.WithMessage(
                    RuleFor(x => ((Embargo)x).ImporteADeducir).LessThanOrEqualTo(x => x.ImporteTotal),
                    "El importe a deducir del embargo debe ser menor ó igual al importe total");
            });

            // Runs for every debt, but ValidarImporteMaximoAnticipo restricts Anticipo instances
            // only; every other type passes.
            DefaultValidatorOptions.WithMessage(RuleFor(x => x.ImporteTotal).Must(ValidarImporteMaximoAnticipo), "El Anticipo no puede ser superior al importe máximo calculado.");
        }

        /// <summary>
        /// Metodo para validar que se ha elegido aunque sea al menos una de las opciones: descontar en paga extra o descontar en nómina.
        /// </summary>
        /// <param name="prestamo">La deuda</param>
        /// <param name="descontarNomina">Si se descuenta en nómina</param>
        private bool ValidarDescontarNominaYOPagaExtra(DeudaBase prestamo, bool descontarNomina)
        {
            // Fails only when both options are off; any combination with at least one set passes.
            // It casts to Prestamo, so it is wired only inside the Prestamo block.
            if ((!descontarNomina) && !((Prestamo)prestamo).DescontarPagaExtra)
            {
                return false;
            }

            return true;
        }

        private bool ValidarFechaInicio(DeudaBase deuda, DateTime fechaInicio)
        {
            // A missing end date leaves the debt open and passes; an end date equal to the start
            // also passes because the comparison is strict.
            if (deuda.FechaFin.HasValue)
            {
                if (deuda.FechaFin.Value < fechaInicio)
                {
                    return false;
                }
            }
          
            return true;
        }

        private bool ValidarImporteMaximoAnticipo(DeudaBase deuda, decimal importeTotal)
        {
            // Example: a maximum of 500 with a total of 600 fails unless ImporteForzado is set; a
            // total of 500 passes.
            if (deuda is Anticipo && ((!((Anticipo)deuda).ImporteForzado && ((Anticipo)deuda).ImporteMaximoAnticipo < importeTotal)))
                {
                    return false;
                }

            return true;
        }

    }
}
