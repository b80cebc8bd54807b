/*
 * Validates a ClausulaContrato only by its Numero, which must lie from 1 to 999.
 */
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class ClausulaContratoValidation : InternalAbstractValidator<ClausulaContrato>
    {
        public IList<ClausulaContrato> clausulas { get; set; }
        
        public ClausulaContratoValidation()
        {
            // The clausulas list starts empty, so it is not null right after construction.
            clausulas = new List<ClausulaContrato>();
            RuleFor(porcentaje => porcentaje.Numero).GreaterThanOrEqualTo(1).LessThanOrEqualTo(999);


            
        }
    }
}
