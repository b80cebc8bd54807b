using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Entities.Service;
using Ralrolio.Core.Domain.Events.Service;
using Ralrolio.Core.Infraestructure.CrossCutting.Ioc.Container;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Services;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
	/// <summary>
	/// Base class for import incidences. It carries the external application code and whether the
	/// incidence belongs to the past month.
	/// </summary>
	public class IncidenciaImportacion : Entity
	{
		public string CodAppExt { get; set; }
		public bool MesVencido { get; set; }
	}

}
