/*
 * Enforces one conditional rule on a seniority line: when its calculation key is P, the list of
 * included salary concepts must hold at least one entry.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using FluentValidation;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    public class LineaAntiguedadCategoriaValidation : InternalAbstractValidator<LineaAntiguedadCategoria>
    {
        public LineaAntiguedadCategoriaValidation()
        {
            RuleFor(x => x.ConceptosIncluidos).Must(ValidarConceptosIncluidos).WithMessage("Para la clave de cálculo P se necesitan 'Conceptos incluidos'");
        }

        /// <summary>
        /// Receives both the whole line and the list so the key can be read. A null key, or any key
        /// other than P, passes; for P, both a null list and an empty list fail.
        /// </summary>
        private bool ValidarConceptosIncluidos(LineaAntiguedadCategoria lineaAntiguedadCategoria, IList<ConceptoSalarialConvenio> conceptosIncluidos)
        {
            if (lineaAntiguedadCategoria.ClaveCalculo != null)
            {
                if (lineaAntiguedadCategoria.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.P)
                {
                    if (conceptosIncluidos == null || conceptosIncluidos.Count == 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
