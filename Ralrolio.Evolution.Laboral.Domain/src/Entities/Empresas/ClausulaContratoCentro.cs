/*
 * Entity that ties a master contract clause to a centre, with an applied flag and an ordering
 * number.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
	public class ClausulaContratoCentro : Entity
	{
		public ClausulaContratoCentro()
		{
			// New instances start applied, so callers must clear IsApplied explicitly to exclude a
			// clause.
			IsApplied = true;
		}

		[Clonable]
		public virtual ClausulaContrato ClausulaContratoMaestro { get; set; }
		public bool IsApplied { get; set; }
		public int NumeroOrden { get; set; }
	}
}
