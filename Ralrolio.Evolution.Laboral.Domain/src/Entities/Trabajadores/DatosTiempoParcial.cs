/*
 * Declares an entity type for part-time data that has no properties of its own and derives from
 * ValidatableEntity.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    public class DatosTiempoParcial : ValidatableEntity
    {
        /// <summary>
        /// Constructor protegido exigido por NHibernate
        /// </summary>
        protected internal DatosTiempoParcial()
        { }

        /// <summary>
        /// Both Validate overloads are required overrides of the base class: this parameterless one
        /// and one keyed by a rule set name.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            throw new NotImplementedException();
        }

       

        public override InternalValidationResult Validate(string ruleSet)
        {
            throw new NotImplementedException();
        }
    }
}
