/*
 * Entity wrapping a TipoAtrasosEnum value, which is its domain signature, with a description and a
 * reason.
 */
using System;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
	public class TipoAtrasos : Core.Domain.Entities.Entity
    {
        protected internal TipoAtrasos()
        {
        }

        [Ralrolio.Core.Domain.Entities.DomainSignature]
		public TipoAtrasosEnum Value { get; set; }

        public String Descripcion { get; set; }

        public String Motivo { get; set; }

        public override string ToString()
        {
            // Plain concatenation turns null parts into empty text, so null Descripcion and Motivo
            // give " - ".
            return Descripcion + " - " + Motivo;
        }
    }
}
