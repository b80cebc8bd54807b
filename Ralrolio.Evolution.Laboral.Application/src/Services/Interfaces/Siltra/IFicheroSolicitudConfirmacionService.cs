/*
 * Extends IFicheroSiltraService with one GenerarFichero taking an autorizado id, an external
 * reference, FicheroRespuestaSiltraListDto entries and a required solicitudRecepcionRNT flag, and
 * returning a string.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
	public interface IFicheroSolicitudConfirmacionService : IFicheroSiltraService
	{
		string GenerarFichero(
			int autorizadoSistemaRedId,
			string referenciaExterna,
			IList<FicheroRespuestaSiltraListDto> ficherosRespuesta,
			bool solicitudRecepcionRNT);
	}
}
