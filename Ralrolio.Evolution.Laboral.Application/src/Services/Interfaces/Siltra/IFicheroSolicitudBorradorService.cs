/*
 * Extends IFicheroSiltraService over EmpresaSolicitudBorradorDto: ObtenerEmpresas lists them for
 * an autorizado, a date range and a TipoLiquidacionEnum, and GenerarFichero takes a list of that
 * type with the same inputs and returns a string.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
	public interface IFicheroSolicitudBorradorService : IFicheroSiltraService
	{
		IEnumerable<EmpresaSolicitudBorradorDto> ObtenerEmpresas(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion);

		/// <summary>
		/// solicitudRecepcionRNT is required while aceptarBasesMesAnterior defaults to true.
		/// </summary>
		string GenerarFichero(
			int autorizadoSistemaRedId,
			string referenciaExterna,
			DateTime fechaInicio,
			DateTime fechaFin,
			TipoLiquidacionEnum liquidacion,
			IList<EmpresaSolicitudBorradorDto> empresas,
			bool solicitudRecepcionRNT,
			bool aceptarBasesMesAnterior = true);
	}
}
