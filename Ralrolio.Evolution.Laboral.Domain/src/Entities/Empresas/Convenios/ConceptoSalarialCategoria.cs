using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Concepto salarial de la categoria laboral.
    /// </summary>
    [DataContract]
    public class ConceptoSalarialCategoria : Entity
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConceptoSalarialCategoria"/> class.
        ///  <para>Principales invariantes:</para>
        /// <list type="bullet">
        ///   <listheader>
        ///    <term>Reglas de Negocio</term>
        ///    <description>Gestión de colecciones, instancias required y constraints y defaults de user types (en caso que utilicemos)</description>
        ///   </listheader>
        /// </list>
        /// </summary>
        protected internal ConceptoSalarialCategoria()
        {
            // The list starts empty; its setter is public, so it can later be replaced with null.
            this.ConceptosAsociados = new List<ConceptoSalarialCategoria>();
        }

        #endregion

        #region Properties

        [Clonable]
        [DataMember]
        /// <summary>
        /// Obtiene o establece el concepto salarial asociado a la categoria
        /// </summary>
        public virtual ConceptoSalarial ConceptoSalarial
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el Método de retribución
        /// </summary>
        [DataMember]
        public ClaveCalculoConceptoSalarial ClaveCalculo
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el importe
        /// </summary>
        [DataMember]
        public decimal Importe
        {
            get;
            set;
        }

        [Clonable]
        [DataMember]
        /// <summary>
        /// Obtiene o establece la formula asociada al concepto salarial
        /// </summary>
        public virtual Formula Formula
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece los conceptos salariales asociados.
        /// </summary>
        [DataMember]
        public virtual IList<ConceptoSalarialCategoria> ConceptosAsociados
        {
            get;
            set;
        }


        #endregion

        #region "With" methods

        /// <summary>
        /// Metodo para asingar conceptos salariales a la categoria
        /// </summary>
        /// <param name="concepto">Conepto con la que se ha aciociado</param>
        /// <returns>ConceptoSalarialCategoria</returns>
        public ConceptoSalarialCategoria WithConceptoSalarial(ConceptoSalarial concepto)
        {
            // A null concept is rejected, so once this method has been used ConceptoSalarial is
            // never null. The public setter still allows null.
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            this.ConceptoSalarial = concepto;
            return this;
        }

        #endregion

        #region Collections methods

        /// <summary>
        /// Añade el concepto indicado como asociado.
        /// </summary>
        /// <param name="conceptoAsociado">Concepto asociado.</param>
        /// <returns>Concepto</returns>
        public ConceptoSalarialCategoria AddConceptoAsociado(ConceptoSalarialCategoria conceptoAsociado)
        {
            if (conceptoAsociado == null)
            {
                throw new ArgumentNullException("conceptoAsociado");
            }

            // There is no check against adding this same instance or a cycle, so a concept can end
            // up listed among its own associated concepts.
            this.ConceptosAsociados.Add(conceptoAsociado);

            return this;
        }

        #endregion
    }
}
