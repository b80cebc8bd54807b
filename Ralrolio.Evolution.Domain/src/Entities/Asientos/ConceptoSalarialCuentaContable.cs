/*
 * Links a salary concept id to the ending of a labour account. Clone returns a new instance that
 * copies only these two properties.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class ConceptoSalarialCuentaContable : Entity
    {
        public ConceptoSalarialCuentaContable()
        {
        }

        public int IdConceptoSalarial { get; set; }

        public string TerminacionCuentaContableLaboral { get; set; }

        public ConceptoSalarialCuentaContable Clone()
        {
            return new ConceptoSalarialCuentaContable
            {
                IdConceptoSalarial = this.IdConceptoSalarial,
                TerminacionCuentaContableLaboral = this.TerminacionCuentaContableLaboral
            };

        }
    }
    }
