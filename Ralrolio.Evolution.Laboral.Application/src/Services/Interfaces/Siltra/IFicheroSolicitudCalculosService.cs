/*
 * Extends IFicheroSiltraService with ObtenerEmpresas, which returns EmpresaSolicitudCalculosDto
 * entries, and two GenerarFichero overloads that both return a string.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using System;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
	public interface IFicheroSolicitudCalculosService : IFicheroSiltraService
	{
		IEnumerable<EmpresaSolicitudCalculosDto> ObtenerEmpresas(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion);
		/// <summary>
		/// Needs a separate periodoDeDevengo besides the start/end range, plus a list of the
		/// company type that ObtenerEmpresas returns.
		/// </summary>
		string GenerarFichero(
			int autorizadoSistemaRedId,
			string referenciaExterna,
			DateTime fechaInicio,
			DateTime fechaFin,
			TipoLiquidacionEnum liquidacion,
			DateTime periodoDeDevengo,
			IList<EmpresaSolicitudCalculosDto> empresas);

		/// <summary>
		/// Works from FicheroRespuestaSiltraListDto entries instead of dates and companies.
		/// </summary>
		string GenerarFichero(
		   int autorizadoSistemaRedId,
		   string referenciaExterna,
		   IList<FicheroRespuestaSiltraListDto> ficherosRespuesta);
	}
}
