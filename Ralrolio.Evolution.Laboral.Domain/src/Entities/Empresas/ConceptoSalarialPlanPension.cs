using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Entidad de configuración de la empresa que se encarga de definir dado un plan de pensiones de empresa
    /// los conceptos que habrá que aplicar en la nómina del trabajador para el cálculo de las aportaciones
    /// a dicho plan.
    /// </summary>
    public class ConceptoSalarialPlanPension : Entity
    {
        /// <summary>
        /// The list of associated concepts is created empty, so AddConceptoAsociado can be called
        /// straight after construction. A later setter could still replace it with null.
        /// </summary>
        public ConceptoSalarialPlanPension()
        {
            ConceptosAsociados = new List<ConceptoSalarialPlanPension>();
        }

        public TipoAportacionPlanPensionEnum TipoAportacion { get; set; }

        [Clonable]
        [DataMember]
        public virtual ConceptoSalarial ConceptoSalarial { get; set; }

        [DataMember]
        public ClaveCalculoConceptoSalarial ClaveCalculo { get; set; }

        [DataMember]
        public decimal Importe { get; set; }

        [Clonable]
        [DataMember]
        public virtual Formula Formula { get; set; }

        /// <summary>
        /// The associated concepts are the same type as this class, so a concept can nest others to
        /// any depth. Cycles are not checked.
        /// </summary>
        [DataMember]
        public virtual IList<ConceptoSalarialPlanPension> ConceptosAsociados { get; set; }

        /// <summary>
        /// Dado un concepto salarial existente lo asigna
        /// </summary>
        public ConceptoSalarialPlanPension WithConceptoSalarial(ConceptoSalarial concepto)
        {
            // Rejects null so that the fluent chain never stores a missing concept.
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }
            this.ConceptoSalarial = concepto;
            return this;
        }

        /// <summary>
        /// Appends a concept and returns this so calls can be chained. Null is rejected, but
        /// duplicates are allowed and are added again.
        /// </summary>
        public ConceptoSalarialPlanPension AddConceptoAsociado(ConceptoSalarialPlanPension conceptoAsociado)
        {
            if (conceptoAsociado == null)
            {
                throw new ArgumentNullException("conceptoAsociado");
            }
            this.ConceptosAsociados.Add(conceptoAsociado);
            return this;
        }
    }
}
