/*
 * Data holder bundling a decimal amount, a text notice, a calculation key and the related salary
 * concepts, with no logic of its own.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Helpers
{
    public class ResultadoCalculoAntiguedad
    {
        #region Public Properties

        public string Aviso { get; set; }

        public decimal Importe { get; set; }
       
        public ClaveCalculoConceptoSalarial ClaveCalculoConceptoSalarial { get; set; }

        /// <summary>
        /// Nothing here initializes this list, so it stays null until a caller assigns one.
        /// </summary>
        public IList<ConceptoSalarialTrabajador> ConceptosAsociados { get; set; }

        #endregion
    }
}
