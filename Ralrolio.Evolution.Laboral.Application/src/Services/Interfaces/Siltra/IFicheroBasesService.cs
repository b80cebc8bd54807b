/*
 * Extends IFicheroSiltraService with members over EmpresaBasesDto and TrabajadorBasesDto lists for
 * an autorizadoSistemaRedId and a date range. ObtenerEmpresasyTrabajadores hands back both
 * collections plus a per-EstadoTramo count through out parameters, and GenerarFichero takes lists
 * of those same types, returns a string and hands back EmpresaSolicitudBorradorDto entries through
 * its own out parameter. GetContador and ObtenerContador produce the same Dictionary<EstadoTramo,
 * int> shape, one from filter values and one from a worker collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
	public interface IFicheroBasesService : IFicheroSiltraService
	{
		/// <summary>
		/// empresasSinTramos and the four tramos flags are separate bools and regimen is nullable;
		/// by the C# out rule all three out parameters must be assigned before a normal return.
		/// </summary>
		void ObtenerEmpresasyTrabajadores(
			int autorizadoSistemaRedId,
			DateTime fechaInicio,
			DateTime fechaFin,
			TipoLiquidacionFiltroEnum liquidacion,
			RegimenEnum? regimen,
			bool empresasSinTramos,
			bool tramosPendientes,
			bool tramosEnviados,
			bool tramosAceptados,
			bool tramosRechazados,
			out ObservableCollection<EmpresaBasesDto> empresas,
			out ObservableCollection<TrabajadorBasesDto> trabajadores,
			out Dictionary<EstadoTramo, int> contador);

		/// <summary>
		/// indicadorRectificacion and solicitudRecepcionRNT have no defaults, and empresasBorrador
		/// must be assigned on every normal return.
		/// </summary>
		string GenerarFichero(
			int autorizadoSistemaRedId,
			string referenciaExterna,
			DateTime fechaInicio,
			DateTime fechaFin,
			TipoLiquidacionFiltroEnum liquidacion,
			bool indicadorRectificacion,
			bool solicitudRecepcionRNT,
			IList<EmpresaBasesDto> empresas,
			IList<TrabajadorBasesDto> trabajadores,
			out IList<EmpresaSolicitudBorradorDto> empresasBorrador);
		string GetRutaSiltra(EmpresaDto empresa);

		void ConfirmarFicherosRNTBorrador(IList<string> ficheros);

		/// <summary>
		/// Takes file names as IList&lt;string&gt;, the same type ConfirmarFicherosRNTBorrador
		/// takes, and returns a list of that type.
		/// </summary>
		IList<string> GetFicherosRNTBorradorConfirmados(IList<string> ficheros);

		IList<ConsultaEnviosRealizadosFicherosBasesDto> GetFicherosBasesEnviados(DateTime? periodoInicio, DateTime? periodoFin);

		Dictionary<EstadoTramo, int> GetContador(
			IList<int> idsEmpresas,
			int autorizadoSistemaRedId,
			DateTime fechaInicio,
			DateTime fechaFin,
			TipoLiquidacionFiltroEnum liquidacion,
			RegimenEnum? regimen);
		string GetNombreEmpresaByCCC(string ccc);
		/// <summary>
		/// Returns void and takes a FicheroRespuestaSiltraListDto, as GetBasesCuotasDCLRLC does in
		/// the base interface.
		/// </summary>
		void GetImporteCalculado(FicheroRespuestaSiltraListDto fichero);
		void LoadCCCTrabajadores(IList<TrabajadorBasesDto> trabajadores, DateTime fechaInicio, DateTime fechaFin);
		/// <summary>
		/// Takes the same ObservableCollection&lt;TrabajadorBasesDto&gt; type that
		/// ObtenerEmpresasyTrabajadores hands out, so that collection can be passed directly.
		/// </summary>
		Dictionary<EstadoTramo, int> ObtenerContador(ObservableCollection<TrabajadorBasesDto> trabajadores);
		EmpresaLaboral ObtenerEmpresaPorCcc(string ccc);

		AutorizadoSistemaRedDto GetAutorizadoSistemaRed(int autorizadoSistemaRedId);

		Dictionary<string, string> GetCCC_CodigoEmpresaByAutorizado(int autorizadoRedId);
	}
}
