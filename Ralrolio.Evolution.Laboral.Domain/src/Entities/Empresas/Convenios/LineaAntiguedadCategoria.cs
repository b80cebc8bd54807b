/*
 * Describes one seniority line: a number of periods with their period type, an optional
 * calculation key and amount, how it applies, how it updates, and the agreement salary concepts it
 * covers. DatosAntiguedad gathers these lines through AddLineaAntiguedad. Concepts can be added
 * from outside only through AddConceptoIncluido, because the list setter is protected.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Concepto incluido en antigüedades.
    /// </summary>
    [DataContract]
    public class LineaAntiguedadCategoria : Entity
    {
        #region Constructors

        protected internal LineaAntiguedadCategoria()
        {
            // Starting with an empty list lets AddConceptoIncluido append straight away.
            this.ConceptosIncluidos = new List<ConceptoSalarialConvenio>();
        }

        #endregion

        /// <summary>
        /// Número de periodos
        /// </summary>
        [DataMember]
        public int NumeroPeriodos { get; set; }

        /// <summary>
        /// Tipo del periodo
        /// </summary>
        [DataMember]
        public TipoPeriodoAntiguedad? TipoPeriodoAntiguedad { get; set; }

        /// <summary>
        /// Nullable, so a line may leave its calculation key unset; nothing in this entity
        /// interprets it.
        /// </summary>
        [DataMember]
        public ClaveCalculoConceptoSalarial? ClaveCalculo { get; set; }

        /// <summary>
        /// Obtiene o establece los conceptos que pueden ser heredados de la clase maestra.
        /// </summary>
        [DataMember]
        public virtual IList<ConceptoSalarialConvenio> ConceptosIncluidos
        {
            get;
            protected set;
        }

        /// <summary>
        /// Importe
        /// </summary>
        [DataMember]
        public decimal? Importe
        {
            get;
            set;
        }

        /// <summary>
        /// Aplicar
        /// </summary>
        [DataMember]
        public AplicarCategoria? Aplicar { get; set; }

        /// <summary>
        /// Tipo de actualización
        /// </summary>
        [DataMember]
        public TipoCambioCategoria? TipoCambio { get; set; }

        #region Collections methods

        /// <summary>
        /// Rejects null before touching the list. Rebuilds the list if it was set to null through
        /// the protected setter. Then appends with no duplicate check and returns this for
        /// chaining.
        /// </summary>
        public LineaAntiguedadCategoria AddConceptoIncluido(ConceptoSalarialConvenio conceptoSalarial)
        {
            if (conceptoSalarial == null)
            {
                throw new ArgumentNullException("conceptoSalarial");
            }

            if (this.ConceptosIncluidos == null)
            {
                this.ConceptosIncluidos = new List<ConceptoSalarialConvenio>();
            }

            this.ConceptosIncluidos.Add(conceptoSalarial);

            return this;
        }
        #endregion
    }
}
