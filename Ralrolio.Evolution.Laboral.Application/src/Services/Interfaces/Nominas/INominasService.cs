/*
 * Declares the contract for NominaDto records, extending IBaseService<NominaDto> with calculation,
 * simulation, query, file-creation and deletion members keyed by worker, ficha, company, centre
 * and date range. Most calculation members take a start/end DateTime pair plus optional bool
 * switches such as shouldThrowException, guardar and recalcular, and those defaults differ from
 * member to member, so callers relying on defaults get different settings per call. A
 * CalculoFiniquitos instance can be passed into several calculation members and is also returned
 * by ObtenerCalculoFiniquitos and ReCalcularImporteIndemnizacion, so one instance can be built,
 * adjusted and fed back. Implementations can also report through the OnNominaCalculada event.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Services.Delegates.Nominas;
using Ralrolio.Evolution.Application.Dto.Configuracion;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas
{
	public interface INominasService : IBaseService<NominaDto>
	{
		/// <summary>
		/// Every optional flag defaults to false except shouldThrowException, which defaults to
		/// true; calculoFiniquito defaults to null, so a plain call passes no CalculoFiniquitos.
		/// </summary>
		DatosParaCalculoIRPF GetDatosCalculoIRPF(TrabajadorDto trabajadorDto, DateTime periodo, bool comparacionConSalariosTotalesDelEjercicioAnterior = false, CalculoFiniquitos calculoFiniquito = null, bool shouldThrowException = true, bool recalculoPagas = false, bool calculoEjercioAnterior = false);
		/// <summary>
		/// shouldThrowException defaults to true here, whereas SimularNominas defaults it to false.
		/// </summary>
		NominaDto SimularNomina(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, bool shouldThrowException = true);
		/// <summary>
		/// Two overloads share this name: this one returns nothing, while the four-argument one
		/// also takes centroId and path and returns an IList&lt;string&gt;.
		/// </summary>
		void CrearFicherosSueldos(DateTime SelectedPeriodo, int empresaId);
		IList<string> CrearFicherosSueldos(DateTime periodo, int empresaId, int centroId, string path);
		/// <summary>
		/// The finiquito, atraso and bonus file members share one shape (TrabajadorListadoDto,
		/// start/end dates, path) and each returns a string.
		/// </summary>
		string CrearFicheroDeFiniquito(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, string path);
		string CrearFicheroDeAtraso(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, string path);
		string CrearFicheroDeBonus(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, string path);
		/// <summary>
		/// The two overloads differ only in taking a TrabajadorDto or a trabajadorId. Both default
		/// guardar, shouldThrowException and calcularPagas to true and
		/// mantenerPorcentajeIRPFCalculado to false, so a call must pass guardar: false explicitly
		/// to override the true default.
		/// </summary>
		NominaDto CrearNomina(TrabajadorDto trabajador, DateTime fechaInicio, DateTime fechaFin, CalculoFiniquitos calculoFiniquito = null, bool guardar = true, bool shouldThrowException = true, bool calcularPagas = true, bool mantenerPorcentajeIRPFCalculado = false);
		NominaDto CrearNomina(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, CalculoFiniquitos calculoFiniquito = null, bool guardar = true, bool shouldThrowException = true, bool calcularPagas = true, bool mantenerPorcentajeIRPFCalculado = false);
		/// <summary>
		/// This is the only member returning Nomina entities; the ObtenerNominasDelPeriodo
		/// overloads return NominaDto. Argument order varies: trabajadorId comes last here, while
		/// the TrabajadorDto, FichaDto, fichaId and Ficha overloads put the worker or ficha first.
		/// </summary>
		IEnumerable<Nomina> ObtenerNominasEntityDelPeriodo(DateTime fechaInicio, DateTime fechaFin, int trabajadorId);
		IEnumerable<NominaDto> ObtenerNominasDelPeriodo(DateTime fechaInicio, DateTime fechaFin, int trabajadorId);
		IEnumerable<NominaDto> ObtenerNominasDelPeriodo(TrabajadorDto trabajador, DateTime fechaInicio, DateTime fechaFin);
		IEnumerable<NominaDto> ObtenerNominasDelPeriodo(FichaDto ficha, DateTime fechaInicio, DateTime fechaFin);
		IEnumerable<NominaDto> ObtenerNominasDelPeriodo(int fichaId, DateTime fechaIni, DateTime fechaFin);
		/// <summary>
		/// The overloads taking a Ficha entity or a single periodo with company filters return
		/// IList, not IEnumerable.
		/// </summary>
		IList<NominaDto> ObtenerNominasDelPeriodo(Ficha ficha, DateTime fechaInicio, DateTime fechaFin);
		IList<NominaDto> ObtenerNominasDelPeriodo(DateTime periodo, int empresaId, int centroId, IList<int> trabajadoresIds);
		IList<NominaDto> ObtenerNominasDelPeriodo(DateTime periodo, int empresaId);
		IList<NominaDto> ObtenerLiquidacionesDelPeriodo(DateTime periodoDevengo, int fichaId);
		/// <summary>
		/// Shares most parameters with CalcularNominas but has no recalcular, recalcularPagaExtra,
		/// guardar or mantenerPorcentajeIrpf; importeExentoEjercicioSimuladoIrpfRD349 and
		/// nominasSimuladas default to null, and workers arrive as BaseDto in both.
		/// </summary>
		IEnumerable<CalculoNominaDto> SimularNominas(IEnumerable<BaseDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool shouldThrowException = false, decimal? importeExentoEjercicioSimuladoIrpfRD349 = null, CalculoFiniquitos calculoFiniquito = null, bool simulacionIRPF = false, IList<Nomina> nominasSimuladas = null);
		IEnumerable<CalculoNominaDto> CalularHistoricoPagas(IEnumerable<BaseDto> trabajadores, DateTime fechaInicio, DateTime fechaFin);
		/// <summary>
		/// recalcular has no default and must always be passed; recalcularPagaExtra and guardar
		/// default to true, shouldThrowException to false.
		/// </summary>
		IEnumerable<CalculoNominaDto> CalcularNominas(IEnumerable<BaseDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool recalcular, bool recalcularPagaExtra = true, bool guardar = true, bool shouldThrowException = false, decimal? importeExentoEjercicioSimuladoIrpfRD349 = null, CalculoFiniquitos calculoFiniquito = null, bool simulacionIRPF = false, IList<Nomina> nominasSimuladas = null, bool mantenerPorcentajeIrpf = false);
		IEnumerable<CalculoNominaDto> CalcularNominasSalariosTramitacion(TrabajadorDto trabajador, FichaDto ficha);
		DatosCalculoNominaDto ObtenerResumenNomina(BaseDto dto);
		DatosCalculoNominaDto ObtenerResumenNominaSimulada(NominaDto dto);
		NominaDto ObtenerReciboPagaExtra(BaseDto dto);
		ReciboPagaExtra GetReciboPagaExtra(int id);
        BaseDto GetSueldo(int id);
		IList<SueldoTrabajadorListadoDto> GetListadoSueldos(int idFicha);
		IList<CotizacionTrabajadorListadoDto> GetListadoCotizaciones(int idFicha);
		/// <summary>
		/// recalculoPagasExtra defaults to true and mantenerPorcentajeIRPFCalculado to false,
		/// matching the corresponding flags of CrearNomina.
		/// </summary>
		CalculoFiniquitos ObtenerCalculoFiniquitos(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, bool mantenerPorcentajeIRPFCalculado = false, bool recalculoPagasExtra=true);
		IList<TramoDto> GetTramos(int fichaId, DateTime periodo);
		IList<TramoListadoDto> GetTramosDeCentro(EmpresaListDto empresa, CentroListDto centro, DateTime periodo);
		/// <summary>
		/// Pairs with GetTramos: both key on fichaId and periodo, so a list read by GetTramos can
		/// be passed back here for the same ficha and period.
		/// </summary>
		void SaveTramosDeNomina(IList<TramoDto> tramos, DateTime periodo, int fichaId);
		/// <summary>
		/// idEmpresa and idCentro are nullable; the first EliminarNominas overload takes the same
		/// four arguments, so one filter can be used to list and then delete.
		/// </summary>
		IList<NominaListDto> GetNominas(int? idEmpresa, int? idCentro, DateTime periodoDesde, DateTime periodoHasta);
		void EliminarNominas(int? idEmpresa, int? idCentro, DateTime periodoDesde, DateTime periodoHasta);
		/// <summary>
		/// Takes a nullable id, as do GetDatosCalculoNominaFromNomina and
		/// GetDescripcionDeFichaDeNomina.
		/// </summary>
		void EliminarNominas(int? idNomina);
		DatosCalculoNominaDto GetDatosCalculoNominaFromNomina(int? idNomina);
		string GetDescripcionDeFichaDeNomina(int? idNomina);
		/// <summary>
		/// Returns a DatosCalculoNominaDto, the same type RectificarCalculo takes alongside a
		/// NominaDto.
		/// </summary>
		DatosCalculoNominaDto SaveDatosCalculoNomina(DatosCalculoNominaDto datosCalculoNomina);

		event NominasServiceDelegates.NominaCalculada OnNominaCalculada;
		/// <summary>
		/// Most options are nullable, while salarioBrutoAnualConPagasExtra and
		/// importeVacacionesNoDisfrutadas are required decimals and mesesTrabajados defaults to
		/// null. The CalculoFiniquitos taken and returned share a type, so a result from
		/// ObtenerCalculoFiniquitos can be passed straight in.
		/// </summary>
		CalculoFiniquitos ReCalcularImporteIndemnizacion(CalculoFiniquitos calculoFiniquito, FechasCalculoParaIndemnizacion? fechaCalculoParaIndemnizacion, int? importeMaximoIndemnizacion, FormasCalculoIndemnizacion? formaCalculoIndeminizacion, DiasPorAnyo? diasXAnyo, int? numDiasXAnyo, decimal ? porcentajeXAnyoTrabajado, decimal salarioBrutoAnualConPagasExtra, decimal importeVacacionesNoDisfrutadas, int? mesesTrabajados = null);
		void EliminarDatosFiniquito(int id);
		void EliminarNomina(NominaDto nomina);
		/// <summary>
		/// Takes the Nomina entity, unlike EliminarNomina, which takes a NominaDto.
		/// </summary>
		void SaveNomina(Nomina nomina);
		FichaDto GetFichaOfNomina(NominaDto nomina);
		NominaDto RectificarCalculo(NominaDto nomina, DatosCalculoNominaDto datosCalculoNomina, bool modificarAcumuladosIRPFDeclarados);
		SalariosCalculadosDto GetSalariosBrutos(int idTrabajador, int anyo, int idFicha, bool shouldThrowException = true);
		/// <summary>
		/// One overload takes a FichaDto, the other only its id.
		/// </summary>
		void EliminarNominasPosteriores(FichaDto ficha, DateTime fechaInicio, DateTime fechaFin);
		void EliminarNominasPosteriores(int fichaId, DateTime fechaInicio, DateTime fechaFin);
		/// <summary>
		/// refundirTodo and esAtraso default to false and textoEspecialNomina to an empty string;
		/// the result is a List rather than an IList.
		/// </summary>
		List<NominaDto> RefundirNominas(IList<NominaDto> nominas, bool refundirTodo = false, string textoEspecialNomina = "", bool esAtraso = false);
		bool HasNominasEnElPeriodo(int fichaId, DateTime periodo);
		int GetNumeroNominas(Empresa empresa, DateTime periodo);
		int GetNumeroFiniquitos(Empresa empresa, DateTime periodo);

		IList<NominaDto> GetAtrasos(int trabajadorId, int fichaId, DateTime fechaInicio, DateTime fechaFin);

		IList<NominaDto> GetBonuses(int trabajadorId, int fichaId, DateTime fechaInicio, DateTime fechaFin);

		DatosReciboPagaExtraDto GetDatosReciboPagaExtra(int id);

		PreferenciaDto GetPreferenciaEmpresa(int idEmpresa);

		/// <summary>
		/// refundir defaults to false in both the atraso and bonus variants; the finiquito variant
		/// has no such flag.
		/// </summary>
		IList<NominaDto> GetSueldosFicheroDeAtraso(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, bool refundir = false);

		IList<NominaDto> GetSueldosFicheroDeBonus(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, bool refundir = false);

		IList<NominaDto> GetSueldosFicheroDeFiniquito(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin);

		/// <summary>
		/// Returns void; the caller-supplied IList&lt;int&gt; idsTrabajadores is its only
		/// collection argument.
		/// </summary>
		void GetTrabajadoresGrupoFiscal(string nifTrabajador, int empresaLaboralId, IList<int> idsTrabajadores);

		IList<NominaDto> ObtenerNominasDelPeriodoDelTrabajador(int idTrabajador, DateTime fechaInicio, DateTime fechaFin);

		/// <summary>
		/// Returns one bool for a single worker id and a start/end range.
		/// </summary>
		bool TieneMasDeUnaFichaActivaMismoMes(int idTrabajador, DateTime inicio, DateTime fin);
	}
}
