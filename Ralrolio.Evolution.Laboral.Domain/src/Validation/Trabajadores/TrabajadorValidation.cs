/*
 * Validates a worker as a whole. The sheet marked for validation goes through FichaValidation and
 * each debt through DeudasValidation. Two custom rules over the full sheet list check that
 * contract periods do not overlap and that no hire date precedes the birth date. Both skip sheets
 * without contract data and return false at the first offending sheet, with messages translated by
 * label from the resource provider.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores
{
    using global::FluentValidation;

    /// <summary>
    /// Clase de validación para la entidad Trabajador
    /// </summary>
    public class TrabajadorValidation : InternalAbstractValidator<Trabajador>
    {
        /// <summary>
        /// Inicializa un nuevo instancia de la clase <see cref="TrabajadorValidation"/>
        /// </summary>
        public TrabajadorValidation()
        {
            // Only FichaToValidate goes through the sheet validator; the other sheets in Fichas
            // are checked just by the two date rules below.
            RuleFor(x => x.FichaToValidate).SetValidator(new FichaValidation());
            DefaultValidatorOptions.WithMessage(RuleFor(x => x.Fichas).Must(ValidarFechasFichas), ResourceProviderFactory.TranslateLabel("ValidarFechasFichas"));
            RuleForEach(x => x.Deudas).SetValidator(new DeudasValidation());
            DefaultValidatorOptions.WithMessage(RuleFor(x => x.Fichas).Must(ValidarFechaAltaFechaNacimiento), ResourceProviderFactory.TranslateLabel("FechaAltaMenorFechaNacimiento"));
        }

        private bool ValidarFechaAltaFechaNacimiento(Trabajador trabajador, IList<Ficha> fichas)
        {
            // A missing birth date or hire date passes; a hire date one day before the birth date
            // fails, the same day passes.
            foreach (var ficha in fichas)
            {
                // Like ValidarFechasFichas, sheets without DatosContrato are skipped.
                if (ficha.DatosContrato != null && ficha.DatosContrato.FechaAlta.HasValue)
                {
                    if (trabajador.FechaNacimiento.HasValue)
                    {
                        if (ficha.DatosContrato.FechaAlta.Value < trabajador.FechaNacimiento.Value)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Valida las fechas de las fichas 
        /// </summary>
        /// <param name="trabajador">El trabajador</param>
        /// <param name="fichas">Las fichas a validar</param>
        /// <returns>Si hay error o no</returns>
        private bool ValidarFechasFichas(Trabajador trabajador, IList<Ficha> fichas)
        {
            // With zero or one sheet there is nothing to overlap, so the rule passes.
            if (fichas.Count > 1)
            {
                // LINQ orders a null FechaAlta before any value, so sheets without a hire date
                // come first and are caught by the null checks below.
                var fichasOrdenadas = fichas
                    .Where(f => f.DatosContrato != null)
                    .OrderBy(f => f.DatosContrato.FechaAlta)
                    .ToList();

                for (int i = 1; i < fichasOrdenadas.Count; i++)
                {
                    var fichaAnterior = fichasOrdenadas[i - 1];
                    var fichaActual = fichasOrdenadas[i];

                    if (fichaActual.DatosContrato.FechaAlta == null)
                    {
                        return false;
                    }

                    if (fichaAnterior.DatosContrato.FechaAlta == null)
                    {
                        return false;
                    }

                    // A previous contract with no leaving date sets no limit on the next one.
                    // Example: previous leaving date on the 31st and next hire date on the 15th
                    // fails; a hire date on the 31st passes, since the comparison is strict.
                    if (fichaAnterior.DatosContrato.FechaBaja != null)
                    {
                        if (fichaActual.DatosContrato.FechaAlta < fichaAnterior.DatosContrato.FechaBaja)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
    }
}
