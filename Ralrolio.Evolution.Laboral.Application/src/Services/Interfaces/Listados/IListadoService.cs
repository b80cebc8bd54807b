/*
 * Declares one service contract for building listings: its members select companies, work centres
 * and workers by period, year, agreement, bank account type and other filters, then turn those
 * selections into report rows, receipts, totals, export strings and files. The types chain the
 * calls: lists of EmpresaLaboralListadoDto and CentroListadoDto narrow down to lists of
 * TrabajadorListadoDto, and those worker lists are the input of most report and receipt methods.
 * Many members take long runs of positional bool flags whose order varies from method to method,
 * so named arguments are the dependable way to call them.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Dto.AplicacionesRalrolio;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Ralrolio.Evolution.Laboral.Application.Dto.OpenBudget;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados
{
    /// <summary>
    /// Implementations take on ITransientDependency, ILifetimeDependency and IDbContextScoped
    /// together with every member below; being an interface, it declares no fields, so any state
    /// shared between calls lives in the implementation.
    /// </summary>
    public interface IListadoService : ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        bool ExisteEmpresa(int idEmpresa);
        /// <summary>
        /// tipoCuentaBanco is a nullable value type defaulting to null, so GetEmpresas() with no
        /// argument passes null for it.
        /// </summary>
        IList<EmpresaLaboralListadoDto> GetEmpresas(TipoCuentaBanco? tipoCuentaBanco = null);
        /// <summary>
        /// Both parameters are optional, so GetEmpresasCentros() with no arguments binds here. A
        /// lone int does not reach empresaId: GetEmpresasCentros(5) binds to the ejercicio
        /// overload, because an int matches its int parameter exactly; write
        /// GetEmpresasCentros(empresaId: 5) to pass a company id.
        /// </summary>
        IList<EmpresaLaboralListadoDto> GetEmpresasCentros(TipoCuentaBanco? tipoCuentaBanco = null, int? empresaId = null);
        IList<EmpresaLaboralListadoDto> GetEmpresasCentros(ConvenioListDto convenio);
        IList<EmpresaLaboralListadoDto> GetEmpresasCentros(int ejercicio);
        /// <summary>
        /// This GetEmpresasCentros overload has no defaults, so regimen must be given explicitly
        /// even when it is null, right after sinTramos.
        /// </summary>
        IList<EmpresaLaboralListadoDto> GetEmpresasCentros(AutorizadoSistemaRedDto autorizado, DateTime periodo, bool sinTramos, RegimenEnum? regimen);
        IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, DateTime periodo);
        /// <summary>
        /// Unlike the single-centre overload above, the list form adds
        /// visualizarTrabajadoresConFechaDeBaja, which is false when omitted.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, DateTime periodo, bool visualizarTrabajadoresConFechaDeBaja = false);
        IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, DateTime periodoIni, DateTime periodoFin);
        /// <summary>
        /// Both trailing flags default to false, so a three-argument call with a centre list
        /// matches this overload; the single-centre range overload above exposes neither flag.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, DateTime periodoIni, DateTime periodoFin, bool contemplarQueTengaVariacionesEnPeriodo = false, bool incluirTrabajadoresTiempoParcialSinVariacionesEnPeriodo = false);
        IList<TrabajadorListadoDto> GetTrabajadoresConCalculos(IList<CentroListadoDto> centros, DateTime fechaInicio, DateTime fechaFin);        
        /// <summary>
        /// The centre list here must be a concrete List&lt;CentroListadoDto&gt;, unlike the IList
        /// parameters of the neighbouring overloads, so an argument typed as
        /// IList&lt;CentroListadoDto&gt; does not bind to this overload even when a movement type
        /// is supplied.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadores(List<CentroListadoDto> centros, DateTime PeriodoInicial, DateTime PeriodoFinal, TipoMovimientoAfiliacionDescriptivoEnum tipoMovimientoAfiliacion);
        /// <summary>
        /// Passing an int year selects this overload and the centre-list one below instead of the
        /// DateTime-period ones, since int and DateTime have no implicit conversion between them.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, int ejercicio);
        IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, int ejercicio);
        IList<TrabajadorListadoDto> GetTrabajadoresConNuevaContratacion(IList<CentroListadoDto> centros, DateTime periodoIni, DateTime periodoFin);
        /// <summary>
        /// The convenio variants take a ConvenioListDto as third argument, in single-centre and
        /// centre-list forms, and the GetTrabajadoresNoActivos pair below has exactly the same
        /// shape.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, DateTime periodo, ConvenioListDto convenio);
        IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, DateTime periodo, ConvenioListDto convenio);
        IList<TrabajadorListadoDto> GetTrabajadoresNoActivos(CentroListadoDto centro, DateTime periodo, ConvenioListDto convenio);
        IList<TrabajadorListadoDto> GetTrabajadoresNoActivos(IList<CentroListadoDto> centros, DateTime periodo, ConvenioListDto convenio);
        /// <summary>
        /// Selects by company list rather than by centre, over the range SelectedFechaInicio to
        /// SelectedFechaFin.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadoresProfesionales(IList<EmpresaLaboralListadoDto> empresasLaborales, DateTime SelectedFechaInicio, DateTime SelectedFechaFin);
        /// <summary>
        /// Takes only a centre, with no period or year argument.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadoresSinFechaBaja(CentroListadoDto centro);
        /// <summary>
        /// Both lookups take a single int id and return one string.
        /// </summary>
        string GetEmailTrabajador(int IdFicha);
        string GetEmailEmpresa(int IdEmpresa);
        /// <summary>
        /// Only member marked [ReadOnlyScoped]; also the only GetTrabajadores overload that returns
        /// TrabajadorListDto rather than TrabajadorListadoDto and takes a single int named
        /// idEmpresas.
        /// </summary>
        [ReadOnlyScoped]
        IList<TrabajadorListDto> GetTrabajadores(int idEmpresas, DateTime fechaInicio, DateTime fechaFin);
        TrabajadorListDto GetTrabajadorList(int idTrabajador);
        /// <summary>
        /// Centres come as ids here rather than CentroListadoDto values, and three consecutive
        /// bools CCC, CCCDirectivos and CCCFormacion follow the year.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadores(IList<int> idsCentros, int anyo, bool CCC, bool CCCDirectivos, bool CCCFormacion);
        /// <summary>
        /// This and the descuentos method below share one parameter list: five inclusion flags with
        /// the atraso pair as Devengado then Calculado, then the period bounds, then the bonus and
        /// liquidation pairs as Calculado then Devengado.
        /// </summary>
        string[] GetCodigosConceptosDevengosDetalleNomina(List<TrabajadorListadoDto> trabajadores, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, DateTime periodoIni, DateTime periodoFin, bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada);

        string[] GetCodigosConceptosDescuentosDetalleNomina(List<TrabajadorListadoDto> trabajadores, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, DateTime periodoIni, DateTime periodoFin, bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada);

        IList<DatosCalculoNominaDto> GetCondicionDeCalculo(TrabajadorListadoDto trabajador, DateTime periodo);
        /// <summary>
        /// Nine bool switches pick the notice types; mayoresDeValue is the only int in the run and
        /// sits between mayoresDe and the two convenio date flags.
        /// </summary>
        IList<AvisosVencimientosListadoDto> GetAvisosVencimientos(CentroListadoDto centro, DateTime periodo, bool vencimientosContrato, bool vencimientosBonificaciones, bool finSuspensionBonificaciones, bool cambiosCategoria, bool cambiosAntiguedad, bool cumpleanios, bool mayoresDe, int mayoresDeValue, bool fechaCaducidadConvenio, bool fechaRevisionConvenio);
        IList<VariacionesListadoDto> GetVariaciones(IList<TrabajadorListadoDto> trabajadores, DateTime periodoIni, DateTime periodoFin);
        /// <summary>
        /// fichaId is 0 when omitted and the result is a nested list. This form takes TrabajadorDto
        /// items, while the Encapsulado variant below takes TrabajadorListadoDto and has no
        /// fichaId.
        /// </summary>
        IList<IList<RegistroResumenHorasJornadaDto>> GetRegistrosResumenHorasJornada(IList<TrabajadorDto> trabajadores, DateTime periodo, int fichaId = 0);
        IList<IList<RegistroResumenHorasJornadaDto>> GetRegistrosResumenHorasJornadaEncapsulado(IList<TrabajadorListadoDto> trabajadores, DateTime periodo);
        /// <summary>
        /// The atrasos members chain by type: companies for a period, then workers in chosen
        /// centres, then receipt data for those workers, with the nullable revision repeated at
        /// each step.
        /// </summary>
        IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConAtrasos(DateTime periodo, int? revision);
        IList<TrabajadorListadoDto> GetTrabajadoresConAtraso(IList<CentroListadoDto> centros, DateTime periodo, int? revision, bool mostrarTrabajadoresEnBaja);
        IList<NominaDto> GetDatosReciboAtrasos(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoImpresionReciboAtrasoEnum tipoImpresion, int? revision, int numeroCopias);
        /// <summary>
        /// The bonus members repeat the atrasos shape with the nullable numero in place of
        /// revision, and the bonus receipt method also takes a TipoImpresionReciboAtrasoEnum.
        /// </summary>
        IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConBonus(DateTime periodo, int? numero);
        IList<TrabajadorListadoDto> GetTrabajadoresConBonus(IList<CentroListadoDto> centros, DateTime periodo, int? numero, bool mostrarTrabajadoresEnBaja);
        IList<NominaDto> GetDatosReciboBonus(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoImpresionReciboAtrasoEnum tipoImpresion, int? numero, int numeroCopias);
        /// <summary>
        /// One overload takes a single period, the other a start and end.
        /// </summary>
        IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFiniquitos(DateTime periodo);
        IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFiniquitos(DateTime periodoInicio, DateTime periodoFin);
        IList<TrabajadorListadoDto> GetTrabajadoresConFiniquito(CentroListadoDto centro, DateTime periodo);
        IList<TrabajadorListadoDto> GetTrabajadoresConFiniquito(IList<CentroListadoDto> centros, DateTime periodo);
        /// <summary>
        /// Takes and returns IList&lt;int&gt; of ficha ids;
        /// GetFichasConIncluirNominaEnCartaFiniquito further down has the same shape.
        /// </summary>
        IList<int> GetIfFichasConCartaFiniquito(IList<int> idsFichas);
        FichaListDto GetInfoFichaParaCartaFiniquito(int idFicha);
        DemandaSMACDto GetDemandaSMAC(int idTrabajador, int idFicha);
        /// <summary>
        /// The list form works from TrabajadorListadoDto items, the single form from separate
        /// trabajadorId and fichaId values.
        /// </summary>
        IList<TrabajadorFinContratoDto> GenerarFinContrato(IList<TrabajadorListadoDto> trabajadores);
        TrabajadorFinContratoDto GenerarFinContrato(int trabajadorId, int fichaId);
        /// <summary>
        /// Shares the secuencia, organizacionCopias and numeroCopias trio with
        /// GetReciboNominaDtoFromSueldos.
        /// </summary>
        IList<NominaDto> GetDatosReciboFiniquitos(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoSecuencia2Enum secuencia, TipoOrganizacionCopiasEnum organizacionCopias, int numeroCopias);
        IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConNominas(DateTime periodo);
        IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConNominas(DateTime periodoInicio, DateTime periodoFin);
        IList<TrabajadorListadoDto> GetTrabajadoresConNominas(IList<CentroListadoDto> centros, DateTime fechaInicio, DateTime fechaFin);
        /// <summary>
        /// Twelve parameters follow the worker list; the atrasos and bonus selections come as enum
        /// plus nullable int pairs (tipoImpresionAtrasos with revisionAtrasos, tipoImpresionBonus
        /// with numeroBonus), with textoEspecial between the two pairs.
        /// </summary>
        IList<NominaDto> GetReciboNominaDtoFromSueldos(IList<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal, TipoCalculoIncluido2Enum calculo, TipoSecuencia2Enum secuencia, TipoOrganizacionCopiasEnum organizacionCopias, int numeroCopias, bool incluirFiniquitos, TipoImpresionAtrasosEnum tipoImpresionAtrasos, int? revisionAtrasos, string textoEspecial, TipoImpresionBonusEnum tipoImpresionBonus, int? numeroBonus);
        /// <summary>
        /// Both totals return a decimal for one company and period; centroId is null when omitted.
        /// </summary>
        decimal GetLiquidoTotalSueldos(int empresaId, DateTime periodo, int? centroId = null);
        decimal GetCosteSegurosSociales(int empresaId, DateTime periodo, int? centroId = null);
        IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConAnticipos(DateTime periodo);
        IList<TrabajadorListadoDto> GetTrabajadoresConAnticipos(CentroListadoDto centro, DateTime periodo);
        IList<TrabajadorListadoDto> GetTrabajadoresConAnticipos(IList<CentroListadoDto> centros, DateTime periodo);
        IList<ReciboAnticipoDto> GetDatosReciboAnticipo(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoAnticipoEnum tipoAnticipo);
        IList<Modelo145Dto> GetModelos145(IList<TrabajadorListadoDto> trabajadores);
        IList<PorcentajeIRPFListadoDto> GetPorcentajeIRPF(IList<TrabajadorListadoDto> trabajadores, int ejercicio);
        IList<CausaRegularizacionImporteIrpfCalculadoDto> GetCausasRegularizacion();
        IList<ListadoDiasYHorasDto> GetListadoDiasYHoras(IList<TrabajadorListadoDto> trabajadoresCentro, DateTime periodoInicial, DateTime periodoFinal, TipoListadoDiasYHorasEnum selectedTipoListadoDiasYHoras);
        MovimientoPersonalDto GetMovimientoPersonal(EmpresaLaboralListadoDto empresa, CentroListadoDto centro, DateTime periodo, bool altas, bool bajas, bool excedencias);
        ListadoHorasExtraDto ObtenerListadoHorasExtra(IList<TrabajadorListadoDto> trabajadores, DateTime periodoIni, DateTime periodoFin);
        /// <summary>
        /// autorizado is null when omitted; the fecha-baja counterpart below has no such parameter.
        /// </summary>
        IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFechaVencimiento(TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo, AutorizadoSistemaRedDto autorizado = null);
        IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFechaBaja(TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo);
        /// <summary>
        /// Vencimiento and baja worker lookups each come in single-centre and centre-list forms
        /// taking the same notice type and period.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadoresConFechaVencimiento(CentroListadoDto centro, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo);
        IList<TrabajadorListadoDto> GetTrabajadoresConFechaVencimiento(IList<CentroListadoDto> centros, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo);
        IList<TrabajadorListadoDto> GetTrabajadoresConFechaBaja(CentroListadoDto centro, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo);
        IList<TrabajadorListadoDto> GetTrabajadoresConFechaBaja(IList<CentroListadoDto> centros, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo);
        IList<TrabajadorListadoDto> GetTrabajadoresConProrroga(IList<CentroListadoDto> centros, DateTime periodo);
        /// <summary>
        /// Ten bools follow the period; utilizarCuentaBancoCentroTrabajador sits between atrasos
        /// and bonus, and visualizarTrabajadoresConFechaDeBaja comes last.
        /// </summary>
        IList<TrabajadorListadoDto> GetTrabajadoresConNominasSEPA(IList<CentroListadoDto> centros, DateTime periodo,
            bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas,
            bool finiquitosImportesLiquidacion, bool atrasos, bool utilizarCuentaBancoCentroTrabajador, bool bonus,
            bool anticipos, bool visualizarTrabajadoresConFechaDeBaja);
        IList<CuentaBancoDto> GetCuentasBancoEmpresa(EmpresaDto empresa);
        /// <summary>
        /// Returns void and takes the same source flags as GetTrabajadoresConNominasSEPA without
        /// utilizarCuentaBancoCentroTrabajador and visualizarTrabajadoresConFechaDeBaja, so here
        /// atrasos is followed directly by bonus.
        /// </summary>
        void GuardarHistoricoTransferenciasNorma34SEPA(DateTime fechaPago, DateTime periodo,
            IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen,
            bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas,
            bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos);
        string GetRutaNorma34SEPA();
        /// <summary>
        /// Returns the XML as a string built from the payment date, the transfers, the origin
        /// account, the payment method and the transfer concept.
        /// </summary>
        string GetXMLTransferenciasNorma34SEPA(DateTime fechaPago, IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, MetodoPagoNorma34SEPAEnum selectedMetodoPago, string conceptoTransferencia);
        IList<DepartamentoDto> GetDepartamentosDeCentro(int idCentro);
        IList<DepartamentoTrabajadorListDto> GetListDepartamentosTrabajadores(IList<int> idTrabajadores, DateTime periodoIni, DateTime periodoFin);
        string GetBICFromCodigoEntidad(string codigoEntidad);
        DatosTrabajadorImpuestoSociedadesDto GetNominasByEmpresaIDAndPeriodos(int idEmpresa, DateTime PeriodoDesde, DateTime PeriodoHasta, IList<TrabajadorListadoDto> TrabajadoresSelected, TipoListadoDeSociedadesEnum TipoListado, string NombreEmpresa, string nifEmpresa, IList<int> empresaLaboralsId);
        /// <summary>
        /// Takes the same empresa, date range and incluirAtrasos as GetDatosModeloFPHIB, adds a
        /// nullable tipoRecargo placed before incluirAtrasos and a trailing rutaFPHIB, and returns
        /// a string.
        /// </summary>
        string CrearFicheroModeloFPHIB(EmpresaLaboralListadoDto empresa, DateTime fechaDesde, DateTime fechaHasta, decimal? tipoRecargo, bool incluirAtrasos, string rutaFPHIB);
        IList<ListadoPrevisionPagosDto> GeListadoPrevisionPagos(IEnumerable<TrabajadorListadoDto> enumerable, DateTime dateTime, TipoImportePagasEnum tipoImporte);
        /// <summary>
        /// An int named p follows the worker list; the five inclusion flags precede the sequence
        /// enum, and the liquidation pair here is Devengado before Calculado.
        /// </summary>
        IList<ListadoCuadroConceptosSalarialesNominaDto> GetCuadroConceptoSalarialTotalesDos(IList<TrabajadorListadoDto> list, int p, TipoImportesDiasEnum tipoImportesDiasEnum, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, TipoSecuencia1Enum tipoSecuencia1Enum, bool TrabajadoresPorFichas, bool imprimirSoloTotales, bool IncluirLiquidacionDevengado, bool IncluirLiquidacionCalculado, bool IncluirBonusCalculado, bool IncluirBonusDevengado);
        /// <summary>
        /// Here, in GetDatosCategorias and in GetDatosListadoDesgregacionPorSexo the liquidation
        /// pair is Calculado before Devengado, the reverse of the cuadro and detalle methods, so a
        /// positional argument list copied between them swaps the two without a compile error.
        /// </summary>
        IList<ListadoDetalleNominaDto> GetDatosDepartamentos(IEnumerable<EmpresaLaboralListadoDto> enumerable1, IEnumerable<TrabajadorListadoDto> enumerable2, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoDatosListadoEnum? SelectedTipoDatosListado, DateTime PeriodoInicial, DateTime PeriodoFinal, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado, TipoSecuencia1Enum SelectedTipoSecuencia);
        bool GenerarFicheroGestionDespacho(int ejercicio, string rutaFichero);
        /// <summary>
        /// Flags p1 to p5 come before the TipoImportesDiasEnum and p6 after it; the liquidation
        /// pair is Calculado before Devengado.
        /// </summary>
        IList<ListadoDetalleNominaDto> GetDatosResumenNominaDinamico(IList<TrabajadorListadoDto> listaTrabajadores, IEnumerable<CentroListadoDto> enumerable, bool p1, bool p2, bool p3, bool p4, bool p5, TipoImportesDiasEnum tipoImportesDiasEnum, bool p6, DateTime dateTime1, DateTime dateTime2, ModoSalidaEnum modoSalidaEnum, TipoSecuencia1Enum selectedTipoSecuencia, bool listadoPorFichas, bool imprimirSoloTotales, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado);
        IList<int> GetFichasConIncluirNominaEnCartaFiniquito(IList<int> idsFichas);
        /// <summary>
        /// SelectedImportesDiasHoras and SelectedTipoSecuencia are nullable here, and the
        /// liquidation pair is Devengado before Calculado.
        /// </summary>
        IList<ListadoDetalleNominaDto> GetDatosDetalleNominaDinamico(IEnumerable<EmpresaLaboralListadoDto> empresas, IEnumerable<CentroListadoDto> Centros, IEnumerable<TrabajadorListadoDto> trabajadores, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoImportesDiasEnum? SelectedImportesDiasHoras, 
            bool ImprimirNIFTrabajador, TipoSecuencia1Enum? SelectedTipoSecuencia, DateTime PeriodoInicial, DateTime PeriodoFinal, bool listadoPorFichas, bool imprimirSoloTotales, bool IncluirLiquidacionDevengado, bool IncluirLiquidacionCalculado, bool IncluirBonusCalculado, bool IncluirBonusDevengado);
        IList<ListadoDetalleActividadesEconomicasDto> GeDtoListadoDetalleActividadesEconomicas(List<TrabajadorListadoDto> list, int Ejercicio, TipoPeriodoDto SelectedPeriodo, IList<EmpresaLaboralListadoDto> empresas);
        IList<ListadoDetalleNominaDto> GetDatosCategorias(IEnumerable<EmpresaLaboralListadoDto> empresa, IEnumerable<TrabajadorListadoDto> trabajadores, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoDatosListadoEnum? SelectedTipoDatosListado, DateTime PeriodoInicial, DateTime dateTime, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado, TipoSecuencia1Enum SelectedTipoSecuencia);
        IList<GestionDespachoDto> GetGestionDespachos(DateTime periodoInicial, DateTime periodoFinal);
        IList<DeudaBaseDto> GetDeudas(IList<TrabajadorListadoDto> trabajadores, TipoDesgloseDeudaEnum tipoDesgloseDeudaEnum, DateTime periodo, TipoSecuencia1Enum tipoSecuencia1Enum, bool imprimirNif, bool soloConImportePendiente, bool IncluirEmbargos, bool IncluirPrestamos, bool IncluirAnticipos);
        /// <summary>
        /// tipoAgrupacion is nullable but has no default, so callers must always pass it.
        /// </summary>
        IList<DatosTrabajadorImpuestoSociedadesDto> GetDatosListadoSociedadesAgrupado(int empresaId, DateTime PeriodoInicial, DateTime dateTime, IList<TrabajadorListadoDto> myTrabajadores, TipoListadoDeSociedadesEnum TipoListado, string NombreEmpresa, string nifEmpresa, TipoAgrupacionSociedades? tipoAgrupacion);
        /// <summary>
        /// Takes and returns List&lt;TrabajadorListadoDto&gt; rather than IList, so an IList-typed
        /// argument needs converting first.
        /// </summary>
        List<TrabajadorListadoDto> OrderByTipoSecuencia(List<TrabajadorListadoDto> list, TipoSecuencia1Enum selectedTipoSecuencia);
        IList<EmpresaLaboralListadoDto> GetEmpresasByAgenciasTributarias(TipoDeclaracionEnum selectedTipoDeclaracion, int ejercicio, TipoPeriodoDto tipoPeriodoDto);
        IList<ListadoDesgregacionSexoDto> GetDatosListadoDesgregacionPorSexo(IEnumerable<CentroListadoDto> centros, IEnumerable<TrabajadorListadoDto> trabajadores, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoDatosListadoEnum? SelectedTipoDatosListado, DateTime PeriodoInicial, DateTime PeriodoFinal, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado, TipoSecuencia1Enum SelectedTipoSecuencia, TipoCategoriaDepartamento tipo);
        /// <summary>
        /// The last four parameters are optional: incluirDetalleTrabajador defaults to false,
        /// detalladoPorConcepto and mostrarGraficasRetribucionesMedias to true, and dirigidoA to
        /// null; the bonus and atraso pairs list Calculado before Devengado.
        /// </summary>
        IList<RegistroRetributivoDto> GetRegistroRetributivo(DateTime periodoInicial, DateTime periodoFinal, IList<EmpresaLaboralListadoDto> empresasLaboral, IList<TrabajadorListadoDto> trabajadores, TipoRetribucionEnum tipoListado, bool incluirPagaExtra, bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirAtrasoCalculado, bool incluirAtrasoDevengado, bool incluirDetalleTrabajador = false, bool detalladoPorConcepto = true, bool mostrarGraficasRetribucionesMedias = true, DirigidoAEnum? dirigidoA = null);

        /// <summary>
        /// The HRInfinity members form a set: GetHRInfinity returns the entries, while
        /// DeleteHRInfinity and SaveHRInfinity take a selection of them and return void.
        /// </summary>
        void DeleteHRInfinity(IList<HRInfinityDto> selecteds);

        /// <summary>
        /// Maps a company code and a work-centre code to one string.
        /// </summary>
        string GetCodigoHR(string codigoEmpresa, string codigoCentroTrabajo);

        IList<DatosModeloFPHIBDto> GetDatosModeloFPHIB(EmpresaLaboralListadoDto empresa, DateTime fechaDesde, DateTime fechaHasta, bool incluirAtrasos);

        IList<HRInfinityDto> GetHRInfinity();

        /// <summary>
        /// The liquidation pair is Devengado before Calculado and the bonus pair Calculado before
        /// Devengado, matching neither the departamentos nor the categorias order fully.
        /// </summary>
        IList<OpenBudgetDto> GetRegistrosOpenBudget(DateTime periodoInicial, DateTime periodoFinal, IList<EmpresaLaboralListadoDto> empresasLaboral, IList<TrabajadorListadoDto> trabajadores, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, bool incluirLiquidacionDevengado, bool incluirLiquidacionCalculado, bool incluirBonusCalculado, bool incluirBonusDevengado);

        /// <summary>
        /// Returns void, so whatever it fills is not handed back as a value.
        /// </summary>
        void RellenarCifRepresentante(IList<TrabajadorListadoDto> trabajadores);

        void SaveHRInfinity(IList<HRInfinityDto> selecteds);
    }
}
