/*
 * Ties the Formula entity, FormulaDto and IFormulaService to the shared remote base class. Its
 * only member is a constructor that hands the AutoMapper configuration provider to the base.
 */
#region Usings

using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using AutoMapper;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
	public class RemoteFormulaService : Ralrolio.Evolution.WCF.Client.RemoteBaseService<Formula, FormulaDto, IFormulaService>, IFormulaService
	{
		/// <summary>
		/// Constructor de la clase <see cref="RemoteFormulaService"/>.
		/// </summary>
		/// <param name="configurationProvider"></param>
		public RemoteFormulaService(IConfigurationProvider configurationProvider)
			: base(configurationProvider)
		{
		}
	}
}
