/*
 * Links a master contract to a list of clause entries; AddClausula appends to that list but
 * refuses a second entry that points to the same master clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class ContratoCentro : Entity
    {
        public ContratoCentro()
        {
            // The list starts empty so AddClausula works on a new instance; the public setter can
            // still replace it, even with null.
            ClausulasAsociadas = new List<ClausulaContratoCentro>();
        }

        [Clonable]
        public virtual Contrato ContratoMaestro { get; set; }

        [Clonable]
        public virtual IList<Empresas.ClausulaContratoCentro> ClausulasAsociadas { get; set; }

        /// <summary>
        /// Añade la cláusula que recibe de parámetro
        /// </summary>
        /// <param name="clausulaContrato">Cláusula que se añadirá</param>
        /// <exception cref="BonificacionAlreadyAddedException">
        /// Si la cláusula ya está asociada al contrato.
        /// </exception>
        public ContratoCentro AddClausula(ClausulaContratoCentro clausulaContrato)
        {
            // This throws when the collection itself is null, not when the argument is.
            if (this.ClausulasAsociadas == null) throw new ArgumentNullException("ClausulaContratoCentro");

            // Duplicates are matched only by the Id of ClausulaContratoMaestro and only when both
            // sides have one, so entries without a master clause are never rejected.
            if (this.ClausulasAsociadas.Any(x => (clausulaContrato.ClausulaContratoMaestro != null && x.ClausulaContratoMaestro != null && x.ClausulaContratoMaestro.Id == clausulaContrato.ClausulaContratoMaestro.Id)))
                throw new BonificacionAlreadyAddedException(clausulaContrato.ClausulaContratoMaestro.Id);

            this.ClausulasAsociadas.Add(clausulaContrato);
            return this;
        }
    }
}
