/*
 * Links a salary concept to a day count for the pay and to flags for IT guarantees, extra pays and
 * their proration, under a parent ConceptosPagasGarantias. Every property is a data member, so all
 * of them are written when the object is serialized with the data contract serializer. Validation
 * goes through ConceptoPagasGarantiasValidation.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    [DataContract]
    public class ConceptoPagasGarantias : ValidatableEntity
    {
        protected internal ConceptoPagasGarantias() { }

        [DataMember]
        public virtual ConceptoSalarial ConceptoSalarial { get; set; }

        [DataMember]
        public bool GarantiasIT { get; set; }

        [DataMember]
        public bool PagasExtra { get; set; }
        
        [DataMember]
        public bool ProrrataPagasExtra { get; set; }
        
        [DataMember]
        public decimal DiasPaga { get; set; }

        [DataMember]
        public virtual ConceptosPagasGarantias Parent { get; set; }

        /// <summary>
        /// Has the same effect as setting ConceptoSalarial directly, and a null argument is stored
        /// as given.
        /// </summary>
        public void AssignConceptoSalarial(ConceptoSalarial conceptoSalarial)
        {
            this.ConceptoSalarial = conceptoSalarial;
        }

        public override InternalValidationResult Validate()
        {
            return new ConceptoPagasGarantiasValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new ConceptoPagasGarantiasValidation(), this, null, ruleSet);
        }
    }
}
