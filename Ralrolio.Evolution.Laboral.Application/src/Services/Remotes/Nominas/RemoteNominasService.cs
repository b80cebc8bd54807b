/*
 * Implements INominasService by forwarding: every public method puts a call to the method of the
 * same name on INominasService in a lambda, hands that lambda to Invoke (inherited from
 * RemoteBaseService), and returns whatever Invoke returns. The class adds no validation, caching
 * or calculation of its own. Its arguments reach the lambda exactly as received, so results,
 * errors and side effects come from Invoke and the instance it supplies. Besides the methods it
 * declares only the OnNominaCalculada event, and its only setup is the configuration provider
 * given to the base constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ServiceModel;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Services.Delegates.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Nominas
{
    /// <summary>
    /// The class implements the same INominasService that every lambda below calls, so any
    /// signature change on that interface must be made here too or the class stops compiling. The
    /// generic arguments hand the entity Nomina, its NominaDto and that contract to
    /// RemoteBaseService.
    /// </summary>
    public class RemoteNominasService : RemoteBaseService<Nomina, NominaDto, INominasService>, INominasService
    {
        #region constructores

        /// <summary>
        /// The provider goes straight to the base class and is not stored here; the class declares
        /// no fields of its own apart from the event, so any connection or configuration state
        /// lives in RemoteBaseService.
        /// </summary>
        public RemoteNominasService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        #endregion

        #region Eventos de suscripcion

        public event NominasServiceDelegates.NominaCalculada OnNominaCalculada;

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// C# applies default values from the static type used at the call site, so these defaults
        /// take effect only when the caller holds a RemoteNominasService; through INominasService
        /// the interface's own defaults apply. Example: CalcularNominas(trabajadores, ini, fin,
        /// false) forwards recalcularPagaExtra true, guardar true, shouldThrowException false,
        /// importeExento null, calculoFiniquito null, simulacionIRPF false, nominasSimuladas null
        /// and mantenerPorcentajeIrpf false.
        /// </summary>
        public IEnumerable<CalculoNominaDto> CalcularNominas(IEnumerable<BaseDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool recalcular, bool recalcularPagaExtra = true, bool guardar = true, bool shouldThrowException = false, decimal? importeExentoEjercicioSimuladoIrpfRD349 = null, CalculoFiniquitos calculoFiniquito = null, bool simulacionIRPF = false, IList<Nomina> nominasSimuladas = null, bool mantenerPorcentajeIrpf = false)
        {
            // The lambda captures the parameters and is run by Invoke, not here, so it sees the
            // argument values at the moment Invoke executes it; all twelve are passed on in the
            // same order.
            return Invoke<INominasService, IEnumerable<CalculoNominaDto>>(p => p.CalcularNominas(trabajadores, fechaInicio, fechaFin, recalcular, recalcularPagaExtra, guardar, shouldThrowException, importeExentoEjercicioSimuladoIrpfRD349, calculoFiniquito, simulacionIRPF, nominasSimuladas, mantenerPorcentajeIrpf));
        }

        public IEnumerable<CalculoNominaDto> CalcularNominasSalariosTramitacion(TrabajadorDto trabajador, FichaDto ficha)
        {
            return Invoke<INominasService, IEnumerable<CalculoNominaDto>>(p => p.CalcularNominasSalariosTramitacion(trabajador, ficha));
        }

        public IEnumerable<CalculoNominaDto> CalularHistoricoPagas(IEnumerable<BaseDto> trabajadores, DateTime fechaInicio, DateTime fechaFin)
        {
            return Invoke<INominasService, IEnumerable<CalculoNominaDto>>(p => p.CalularHistoricoPagas(trabajadores, fechaInicio, fechaFin));
        }

        /// <summary>
        /// refundir defaults to false here, so a caller that omits it forwards false explicitly and
        /// the callee's default for that parameter is never used.
        /// </summary>
        public IList<NominaDto> GetSueldosFicheroDeAtraso(TrabajadorListadoDto trabajador, DateTime fechaInicio,
            DateTime fechaFin, bool refundir = false)
        {
            return Invoke(p => p.GetSueldosFicheroDeAtraso(trabajador, fechaInicio, fechaFin, refundir));
        }

        public IList<NominaDto> GetSueldosFicheroDeBonus(TrabajadorListadoDto trabajador, DateTime fechaInicio,
            DateTime fechaFin, bool refundir = false)
        {
            return Invoke(p => p.GetSueldosFicheroDeBonus(trabajador, fechaInicio, fechaFin, refundir));
        }

        public IList<NominaDto> GetSueldosFicheroDeFiniquito(TrabajadorListadoDto trabajador, DateTime fechaInicio,
            DateTime fechaFin)
        {
            return Invoke(p => p.GetSueldosFicheroDeFiniquito(trabajador, fechaInicio, fechaFin));
        }

        /// <summary>
        /// Overload keyed by a TrabajadorDto. Unlike CalcularNominas, shouldThrowException defaults
        /// to true here, and calcularPagas defaults to true.
        /// </summary>
        public NominaDto CrearNomina(TrabajadorDto trabajador, DateTime fechaInicio, DateTime fechaFin, CalculoFiniquitos calculoFiniquito = null, bool guardar = true, bool shouldThrowException = true, bool calcularPagas = true, bool mantenerPorcentajeIRPFCalculado = false)
        {
            return Invoke<INominasService, NominaDto>(p => p.CrearNomina(trabajador, fechaInicio, fechaFin, calculoFiniquito, guardar, shouldThrowException, calcularPagas, mantenerPorcentajeIRPFCalculado));
        }

        /// <summary>
        /// Same eight parameters as the TrabajadorDto overload but keyed by trabajadorId;
        /// compile-time overload resolution on the first argument's type decides which callee
        /// overload receives the call.
        /// </summary>
        public NominaDto CrearNomina(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, CalculoFiniquitos calculoFiniquito = null, bool guardar = true, bool shouldThrowException = true, bool calcularPagas = true, bool mantenerPorcentajeIRPFCalculado = false)
        {
            return Invoke<INominasService, NominaDto>(p => p.CrearNomina(trabajadorId, fechaInicio, fechaFin, calculoFiniquito, guardar, shouldThrowException, calcularPagas, mantenerPorcentajeIRPFCalculado));
        }

        public void EliminarDatosFiniquito(int id)
        {
            Invoke(p => p.EliminarDatosFiniquito(id));
        }

        public void EliminarNomina(NominaDto nomina)
        {
            Invoke(p => p.EliminarNomina(nomina));
        }

        /// <summary>
        /// This four-argument overload filters by empresa, centro and period; the two nullable ids
        /// go through as given, null included.
        /// </summary>
        public void EliminarNominas(int? idEmpresa, int? idCentro, DateTime periodoDesde, DateTime periodoHasta)
        {
            Invoke(p=> p.EliminarNominas(idEmpresa, idCentro, periodoDesde, periodoHasta));
        }

        /// <summary>
        /// A call such as EliminarNominas(5) binds here, because only this overload takes a single
        /// argument; the int converts to int? and is forwarded unchanged.
        /// </summary>
        public void EliminarNominas(int? idNomina)
        {
            Invoke(p => p.EliminarNominas(idNomina));
        }

        /// <summary>
        /// The FichaDto and int overloads take the same dates; the first argument's static type
        /// picks the callee overload.
        /// </summary>
        public void EliminarNominasPosteriores(FichaDto ficha, DateTime fechaInicio, DateTime fechaFin)
        {
            Invoke(p => p.EliminarNominasPosteriores(ficha, fechaInicio, fechaFin));
        }

        public void EliminarNominasPosteriores(int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {
            Invoke(p => p.EliminarNominasPosteriores(fichaId, fechaInicio, fechaFin));
        }

        /// <summary>
        /// All six defaulted flags and the null calculoFiniquito are forwarded explicitly, so the
        /// callee always receives every value from this class's defaults when the caller omits
        /// them.
        /// </summary>
        public DatosParaCalculoIRPF GetDatosCalculoIRPF(TrabajadorDto trabajadorDto, DateTime periodo, bool comparacionConSalariosTotalesDelEjercicioAnterior = false, CalculoFiniquitos calculoFiniquito = null, bool shouldThrowException = true, bool recalculoPagas = false, bool calculoEjercioAnterior = false)
        {
            return Invoke<INominasService, DatosParaCalculoIRPF>(p => p.GetDatosCalculoIRPF(trabajadorDto, periodo, comparacionConSalariosTotalesDelEjercicioAnterior, calculoFiniquito, shouldThrowException, recalculoPagas, calculoEjercioAnterior));
        }

        public DatosCalculoNominaDto GetDatosCalculoNominaFromNomina(int? idNomina)
        {
            return Invoke(p=>p.GetDatosCalculoNominaFromNomina(idNomina));
        }

        public string GetDescripcionDeFichaDeNomina(int? idNomina)
        {
            return Invoke(p=>p.GetDescripcionDeFichaDeNomina(idNomina));
        }

        public FichaDto GetFichaOfNomina(NominaDto nomina)
        {
            return Invoke(p => p.GetFichaOfNomina(nomina));
        }

        public IList<CotizacionTrabajadorListadoDto> GetListadoCotizaciones(int idFicha)
        {
            return Invoke(p => p.GetListadoCotizaciones(idFicha));
        }

        public IList<SueldoTrabajadorListadoDto> GetListadoSueldos(int idFicha)
        {
            return Invoke(p => p.GetListadoSueldos(idFicha));
        }

        public IList<NominaListDto> GetNominas(int? idEmpresa, int? idCentro, DateTime periodoDesde, DateTime periodoHasta)
        {
            return Invoke(p => p.GetNominas(idEmpresa, idCentro, periodoDesde, periodoHasta));
        }

        public int GetNumeroFiniquitos(Empresa empresa, DateTime periodo)
        {
            return Invoke(p => p.GetNumeroFiniquitos(empresa, periodo));
        }

        public int GetNumeroNominas(Empresa empresa, DateTime periodo)
        {
            return Invoke(p => p.GetNumeroNominas(empresa, periodo));
        }

        public DatosReciboPagaExtraDto GetDatosReciboPagaExtra(int id)
        {
            return Invoke(p => p.GetDatosReciboPagaExtra(id));
        }

        /// <summary>
        /// shouldThrowException defaults to true, the opposite of CalcularNominas and
        /// SimularNominas, where it defaults to false.
        /// </summary>
        public SalariosCalculadosDto GetSalariosBrutos(int idTrabajador, int anyo, int idFicha,
            bool shouldThrowException = true)
        {
            return Invoke(p => p.GetSalariosBrutos(idTrabajador, anyo, idFicha, shouldThrowException));
        }

        public BaseDto GetSueldo(int id)
        {
            return Invoke(p => p.GetSueldo(id));
        }

        public void GetTrabajadoresGrupoFiscal(string nifTrabajador, int empresaLaboralId, IList<int> idsTrabajadores)
        {
            // The method returns nothing, so a caller gets nothing back from this wrapper; the
            // three arguments are only passed through to the callee.
            Invoke(p => p.GetTrabajadoresGrupoFiscal(nifTrabajador, empresaLaboralId, idsTrabajadores));
        }

        public IList<TramoDto> GetTramos(int fichaId, DateTime periodo)
        {
            // Explicit type arguments name the contract and result type instead of leaving them to
            // inference; the forwarded call is the same as in the inferred form used elsewhere.
            return Invoke<INominasService, IList<TramoDto>>(p => p.GetTramos(fichaId, periodo));
        }

        public IList<TramoListadoDto> GetTramosDeCentro(EmpresaListDto empresa, CentroListDto centro, DateTime periodo)
        {
            return Invoke(p => p.GetTramosDeCentro(empresa, centro, periodo));
        }

        public bool HasNominasEnElPeriodo(int fichaId, DateTime periodo)
        {
            return Invoke(p => p.HasNominasEnElPeriodo(fichaId, periodo));
        }

        /// <summary>
        /// recalculoPagasExtra defaults to true and mantenerPorcentajeIRPFCalculado to false; both
        /// are forwarded as explicit values.
        /// </summary>
        public CalculoFiniquitos ObtenerCalculoFiniquitos(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, bool mantenerPorcentajeIRPFCalculado = false, bool recalculoPagasExtra=true)
        {
            return Invoke<INominasService, CalculoFiniquitos>(p => p.ObtenerCalculoFiniquitos(trabajadorId, fechaInicio, fechaFin, mantenerPorcentajeIRPFCalculado, recalculoPagasExtra));
        }

        public IList<NominaDto> ObtenerLiquidacionesDelPeriodo(DateTime periodoDevengo, int fichaId)
        {
            return Invoke(p => p.ObtenerLiquidacionesDelPeriodo(periodoDevengo, fichaId));
        }

        /// <summary>
        /// Argument order matters between overloads: ObtenerNominasDelPeriodo(ini, fin, 7) binds
        /// here with 7 as trabajadorId, while ObtenerNominasDelPeriodo(7, ini, fin) binds to the
        /// int fichaId overload further down.
        /// </summary>
        public IEnumerable<NominaDto> ObtenerNominasDelPeriodo(DateTime fechaInicio, DateTime fechaFin, int trabajadorId)
        {
            return Invoke<INominasService, IEnumerable<NominaDto>>(p => p.ObtenerNominasDelPeriodo(fechaInicio, fechaFin, trabajadorId));
        }

        public IEnumerable<NominaDto> ObtenerNominasDelPeriodo(TrabajadorDto trabajador, DateTime fechaInicio, DateTime fechaFin)
        {
            return Invoke<INominasService, IEnumerable<NominaDto>>(p => p.ObtenerNominasDelPeriodo(trabajador, fechaInicio, fechaFin));
        }

        /// <summary>
        /// Overloads differ by the first argument's type: TrabajadorDto, FichaDto, int fichaId, or
        /// the Ficha entity, each going to the matching INominasService overload.
        /// </summary>
        public IEnumerable<NominaDto> ObtenerNominasDelPeriodo(FichaDto ficha, DateTime fechaInicio, DateTime fechaFin)
        {
            return Invoke<INominasService, IEnumerable<NominaDto>>(p => p.ObtenerNominasDelPeriodo(ficha, fechaInicio, fechaFin));
        }

        public IEnumerable<NominaDto> ObtenerNominasDelPeriodo(int fichaId, DateTime fechaIni, DateTime fechaFin)
        {
            return Invoke<INominasService, IEnumerable<NominaDto>>(p => p.ObtenerNominasDelPeriodo(fichaId, fechaIni, fechaFin));
        }

        /// <summary>
        /// Unlike the overload with the same parameters, this returns Nomina entities rather than
        /// NominaDto objects.
        /// </summary>
        public IEnumerable<Nomina> ObtenerNominasEntityDelPeriodo(DateTime fechaInicio, DateTime fechaFin, int trabajadorId)
        {
            return Invoke<INominasService, IEnumerable<Nomina>>(p => p.ObtenerNominasEntityDelPeriodo(fechaInicio, fechaFin, trabajadorId));
        }

        public NominaDto ObtenerReciboPagaExtra(BaseDto dto)
        {
            return Invoke(p => p.ObtenerReciboPagaExtra(dto));
        }

        public DatosCalculoNominaDto ObtenerResumenNomina(BaseDto dto)
        {
            return Invoke(p => p.ObtenerResumenNomina(dto));
        }

        public DatosCalculoNominaDto ObtenerResumenNominaSimulada(NominaDto dto)
        {
            return Invoke(p => p.ObtenerResumenNominaSimulada(dto));
        }

        /// <summary>
        /// The nullable parameters are forwarded as null when the caller leaves them unset;
        /// salarioBrutoAnualConPagasExtra and importeVacacionesNoDisfrutadas are required decimals,
        /// and mesesTrabajados defaults to null.
        /// </summary>
        public CalculoFiniquitos ReCalcularImporteIndemnizacion(CalculoFiniquitos calculoFiniquito, FechasCalculoParaIndemnizacion? fechaCalculoParaIndemnizacion, int? importeMaximoIndemnizacion, FormasCalculoIndemnizacion? formaCalculoIndeminizacion, DiasPorAnyo? diasXAnyo, int? numDiasXAnyo, decimal ? porcentajeXAnyoTrabajado, decimal salarioBrutoAnualConPagasExtra, decimal importeVacacionesNoDisfrutadas, int? mesesTrabajados = null)
        {
            return Invoke<INominasService, CalculoFiniquitos>(p => p.ReCalcularImporteIndemnizacion(calculoFiniquito, fechaCalculoParaIndemnizacion, importeMaximoIndemnizacion, formaCalculoIndeminizacion, diasXAnyo, numDiasXAnyo, porcentajeXAnyoTrabajado, salarioBrutoAnualConPagasExtra, importeVacacionesNoDisfrutadas, mesesTrabajados));
        }

        public NominaDto RectificarCalculo(NominaDto nomina, DatosCalculoNominaDto datosCalculoNomina,
            bool modificarAcumuladosIRPFDeclarados)
        {
            return Invoke(p => p.RectificarCalculo(nomina, datosCalculoNomina, modificarAcumuladosIRPFDeclarados));
        }

        /// <summary>
        /// Returns a concrete List instead of an IList. The three optional values, including the
        /// empty-string default for textoEspecialNomina, are forwarded as given.
        /// </summary>
        public List<NominaDto> RefundirNominas(IList<NominaDto> nominas, bool refundirTodo = false,
            string textoEspecialNomina = "", bool esAtraso = false)
        {
            return Invoke(p => p.RefundirNominas(nominas, refundirTodo, textoEspecialNomina, esAtraso));
        }

        public DatosCalculoNominaDto SaveDatosCalculoNomina(DatosCalculoNominaDto datosCalculoNomina)
        {
            return Invoke(p => p.SaveDatosCalculoNomina(datosCalculoNomina));
        }

        /// <summary>
        /// Takes the Nomina entity, not a NominaDto, and is forwarded as is.
        /// </summary>
        public void SaveNomina(Nomina nomina)
        {
            Invoke(p => p.SaveNomina(nomina));
        }

        public void SaveTramosDeNomina(IList<TramoDto> tramos, DateTime periodo, int fichaId)
        {
            // This form of Invoke has a single type argument and a lambda with no result, matching
            // the void callee.
            Invoke<INominasService>(p => p.SaveTramosDeNomina(tramos, periodo, fichaId));
        }

        /// <summary>
        /// SimularNomina defaults shouldThrowException to true, while the plural SimularNominas
        /// defaults it to false.
        /// </summary>
        public NominaDto SimularNomina(int trabajadorId, DateTime fechaInicio, DateTime fechaFin,
            bool shouldThrowException = true)
        {
            return Invoke(p => p.SimularNomina(trabajadorId, fechaInicio, fechaFin, shouldThrowException));
        }

        /// <summary>
        /// The signature matches CalcularNominas minus recalcular, recalcularPagaExtra, guardar and
        /// mantenerPorcentajeIrpf; the remaining optional values keep the same defaults.
        /// </summary>
        public IEnumerable<CalculoNominaDto> SimularNominas(IEnumerable<BaseDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool shouldThrowException = false, decimal? importeExentoEjercicioSimuladoIrpfRD349 = null, CalculoFiniquitos calculoFiniquito = null, bool simulacionIRPF = false, IList<Nomina> nominasSimuladas = null)
        {
            return Invoke<INominasService, IEnumerable<CalculoNominaDto>>(p => p.SimularNominas(trabajadores, fechaInicio, fechaFin, shouldThrowException, importeExentoEjercicioSimuladoIrpfRD349, calculoFiniquito, simulacionIRPF, nominasSimuladas));
        }

        public PreferenciaDto GetPreferenciaEmpresa(int idEmpresa)
        {
            return Invoke(p => p.GetPreferenciaEmpresa(idEmpresa));
        }

        public bool TieneMasDeUnaFichaActivaMismoMes(int idTrabajador, DateTime inicio, DateTime fin)
        {
            return Invoke(p => p.TieneMasDeUnaFichaActivaMismoMes(idTrabajador, inicio, fin));
        }

        public IList<NominaDto> ObtenerNominasDelPeriodoDelTrabajador(int idTrabajador, DateTime fechaInicio,
            DateTime fechaFin)
        {
            return Invoke(p => p.ObtenerNominasDelPeriodoDelTrabajador(idTrabajador, fechaInicio, fechaFin));
        }

        /// <summary>
        /// This overload takes the Ficha entity and returns IList, while the FichaDto overload
        /// returns IEnumerable.
        /// </summary>
        public IList<NominaDto> ObtenerNominasDelPeriodo(Ficha ficha, DateTime fechaInicio, DateTime fechaFin)
        {
            return Invoke(p => p.ObtenerNominasDelPeriodo(ficha, fechaInicio, fechaFin));
        }

        /// <summary>
        /// Period-based overloads select by empresa, or by empresa, centro and a list of trabajador
        /// ids; the list reference is passed unchanged.
        /// </summary>
        public IList<NominaDto> ObtenerNominasDelPeriodo(DateTime periodo, int empresaId, int centroId, IList<int> trabajadoresIds)
        {
            return Invoke(p => p.ObtenerNominasDelPeriodo(periodo, empresaId, centroId, trabajadoresIds));
        }

        public IList<NominaDto> ObtenerNominasDelPeriodo(DateTime periodo, int empresaId)
        {
            return Invoke(p => p.ObtenerNominasDelPeriodo(periodo, empresaId));
        }

        /// <summary>
        /// GetAtrasos and GetBonuses take the same four arguments in the same order, trabajadorId
        /// before fichaId.
        /// </summary>
        public IList<NominaDto> GetAtrasos(int trabajadorId, int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {
            return Invoke(p => p.GetAtrasos(trabajadorId, fichaId, fechaInicio, fechaFin));
        }

        public IList<NominaDto> GetBonuses(int trabajadorId, int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {
            return Invoke(p => p.GetBonuses(trabajadorId, fichaId, fechaInicio, fechaFin));
        }
        #endregion

        /// <summary>
        /// The two-argument overload returns nothing; the four-argument overload adds centroId and
        /// path and returns the list of strings produced by the callee.
        /// </summary>
        public void CrearFicherosSueldos(DateTime SelectedPeriodo, int empresaId)
        {
            Invoke<INominasService>(p => p.CrearFicherosSueldos(SelectedPeriodo, empresaId));
        }

        public IList<string> CrearFicherosSueldos(DateTime periodo, int empresaId, int centroId, string path)
        {
            return Invoke<INominasService, IList<string>>(p => p.CrearFicherosSueldos(periodo, empresaId, centroId, path));
        }

        /// <summary>
        /// CrearFicheroDeFiniquito, CrearFicheroDeAtraso and CrearFicheroDeBonus share one
        /// signature and each returns the string it gets back through Invoke; path is forwarded
        /// unchanged.
        /// </summary>
        public string CrearFicheroDeFiniquito(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, string path)
        {
            return Invoke<INominasService, string>(p => p.CrearFicheroDeFiniquito(trabajador, fechaInicio, fechaFin, path));
        }

        public string CrearFicheroDeAtraso(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, string path)
        {
            return Invoke<INominasService, string>(p => p.CrearFicheroDeAtraso(trabajador, fechaInicio, fechaFin, path));
        }

        public string CrearFicheroDeBonus(TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, string path)
        {
            return Invoke<INominasService, string>(p => p.CrearFicheroDeBonus(trabajador, fechaInicio, fechaFin, path));
        }

        /// <summary>
        /// Returns a ReciboPagaExtra, whereas GetDatosReciboPagaExtra with the same int id returns
        /// a DatosReciboPagaExtraDto.
        /// </summary>
        public ReciboPagaExtra GetReciboPagaExtra(int id)
        {
            return Invoke<INominasService, ReciboPagaExtra>(p => p.GetReciboPagaExtra(id));
        }
    }
}
