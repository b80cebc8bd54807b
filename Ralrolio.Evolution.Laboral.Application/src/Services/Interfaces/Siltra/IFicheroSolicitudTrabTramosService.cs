/*
 * Two calls serve a worker tramo request: ObtenerEmpresas lists EmpresaSolicitudTrabTramosDto
 * candidates for an authorised user, date range and liquidation type, and GenerarFichero takes a
 * chosen list of those DTOs with the same kind of criteria.
 */
using System;
using System.Collections.Generic;

using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
	/// <summary>
	/// Worker tramo requests; fechaControl is passed alongside the liquidation range.
	/// </summary>
	public interface IFicheroSolicitudTrabTramosService : IFicheroSiltraService
	{
		IEnumerable<EmpresaSolicitudTrabTramosDto> ObtenerEmpresas(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion);

		/// <summary>
		/// Returns a string, like the GenerarFichero methods of the other request services.
		/// </summary>
		string GenerarFichero(
			int autorizadoSistemaRedId,
			string referenciaExterna,
			DateTime fechaInicio,
			DateTime fechaFin,
			TipoLiquidacionEnum liquidacion,
			DateTime fechaControl,
			IList<EmpresaSolicitudTrabTramosDto> empresas);
	}
}
