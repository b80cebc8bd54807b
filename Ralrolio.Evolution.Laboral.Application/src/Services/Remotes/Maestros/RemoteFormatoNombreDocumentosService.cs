/*
 * Ties the FormatoNombreDocumentos entity, its DTO and IFormatoNombreDocumentosService to the
 * shared remote base class. It declares nothing beyond a constructor that hands the AutoMapper
 * configuration provider to that base.
 */
#region Usings

using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using AutoMapper;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
	public class RemoteFormatoNombreDocumentosService : Ralrolio.Evolution.WCF.Client.RemoteBaseService<FormatoNombreDocumentos, FormatoNombreDocumentosDto, IFormatoNombreDocumentosService>, IFormatoNombreDocumentosService
	{
		/// <summary>
		/// Constructor de la clase <see cref="RemoteFormatoNombreDocumentosService"/>.
		/// </summary>
		/// <param name="configurationProvider"></param>
		public RemoteFormatoNombreDocumentosService(IConfigurationProvider configurationProvider)
			: base(configurationProvider)
		{
		}
	}
}
