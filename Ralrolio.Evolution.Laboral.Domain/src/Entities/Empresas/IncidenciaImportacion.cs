/*
 * Base entity for import incidences, holding a CodAppExt code and a MesVencido flag that both
 * specialised incidence types inherit.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
	public class IncidenciaImportacion : Entity
	{
		public string CodAppExt { get; set; }
		public bool MesVencido { get; set; }
	}

}
