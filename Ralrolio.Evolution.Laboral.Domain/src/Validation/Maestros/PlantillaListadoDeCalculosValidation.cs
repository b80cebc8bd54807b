/*
 * Validates a PlantillaListadoDeCalculos: Codigo, Descripcion and TituloListado must not be empty,
 * and each column passes ColumnaPlantillaValidation. A further check, wired through Must, hands
 * ValidarExpresion the template and its column list together. A false result from that check is
 * reported with the translated NombreColumnaExiste message.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Validation;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;


namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    /// <summary>
    /// Clase de validación para la plantilla de listado de cálculos
    /// </summary>
    public class PlantillaListadoDeCalculosValidation : InternalAbstractValidator<PlantillaListadoDeCalculos>
    {
        public PlantillaListadoDeCalculosValidation()
        {
            RuleFor(f => f.Codigo).NotEmpty();
            RuleFor(f => f.Descripcion).NotEmpty();
            RuleFor(f => f.TituloListado).NotEmpty();

            RuleForEach(f => f.ColumnasPlantilla).SetValidator(new ColumnaPlantillaValidation());

            // The message label is translated once, when the validator is built, and not again on
            // each validation.
            RuleFor(x => x.ColumnasPlantilla).Must(ValidarExpresion).WithMessage(ResourceProviderFactory.TranslateLabel("NombreColumnaExiste"));
        }

        /// <summary>
        /// Scans each column expression for names written between square brackets. For example,
        /// "[A]+[B]" yields the names A and B, and each is looked up among the template's columns.
        /// The method returns false when a bracketed name does not match any column.
        /// </summary>
        private bool ValidarExpresion(PlantillaListadoDeCalculos plantillaListadoDeCalculos, IList<ColumnaPlantilla> columnasPlantilla)
        {
            // A template with no columns has no expressions to scan, so it passes.
            if (plantillaListadoDeCalculos.ColumnasPlantilla == null || plantillaListadoDeCalculos.ColumnasPlantilla.Count == 0) return true;

            // Scan state: the flag is on between '[' and ']', and columnaModificada collects the
            // characters read in that span.
            bool estaRellenandoNombreColumna = false;
            var columnaModificada = string.Empty;

            foreach (var item in columnasPlantilla)
            {
                if (!string.IsNullOrEmpty(item.ExpresionColumnas))
                {
                    item.ExpresionColumnas.Contains("[" + item.NombreColumna.Safe() + "]");
                    
                    estaRellenandoNombreColumna = false;

                    foreach (var c in item.ExpresionColumnas)
                    {
                        // Characters outside brackets, such as '+' in "[A]+[B]", are skipped
                        // because the flag is off.
                        if (c == '[') estaRellenandoNombreColumna = true;
                        else if (c == ']')
                        {
                            var existeColumna = false;
                            foreach (var col in columnasPlantilla)
                            {
                                // Every column, including the one whose expression is being
                                // scanned, is a candidate, and both names pass through
                                // FormatExpresionColumna before they are compared.
                                if (col.NombreColumna.FormatExpresionColumna() == columnaModificada.FormatExpresionColumna())
                                {
                                    existeColumna = true;
                                    break;
                                }
                            }
                            // The first unknown name ends the whole check with false, and later
                            // columns are not scanned.
                            if (!existeColumna) return false;
                            estaRellenandoNombreColumna = false;
                            // Clearing the buffer keeps the next bracketed name from being
                            // appended to this one.
                            columnaModificada = string.Empty;
                        }
                        else if (estaRellenandoNombreColumna) columnaModificada += c.ToString();
                    }

                }
            }

            return true;
        }
    }
}
