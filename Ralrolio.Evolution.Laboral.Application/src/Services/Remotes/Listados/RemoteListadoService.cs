/*
 * Forwards every IListadoService member to the base class's Invoke, passing a lambda that calls
 * the same member with the same arguments in the same order. Each method body is a single Invoke
 * call. For members that return a value, Invoke's second type argument matches the declared return
 * type and the result comes back unchanged. The four void members use the one-type-argument Invoke
 * and return nothing. No member reads or writes state of its own, so calls can come in any order,
 * and with no try or catch anywhere, any exception from Invoke reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.AplicacionesRalrolio;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.OpenBudget;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Application.Dto.Bancos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Listados
{
    /// <summary>
    /// Proxy that implements IListadoService by handing every call to the base class's Invoke, with
    /// a lambda over an IListadoService. No argument is checked, changed or defaulted here, so
    /// null, empty lists, zero counts and reversed date ranges reach the service exactly as
    /// received. UseSynchronizationContext = false tells WCF not to dispatch operations through the
    /// captured synchronization context, so calls are not marshalled back onto, for example, a UI
    /// thread.
    /// </summary>
    [ServiceBehavior(UseSynchronizationContext = false)]
    public class RemoteListadoService : InvokationService, IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// The configuration provider goes only to the base class. This class declares no fields,
        /// so each call depends only on its arguments and on Invoke.
        /// </summary>
        public RemoteListadoService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public IList<DatosModeloFPHIBDto> GetDatosModeloFPHIB(EmpresaLaboralListadoDto empresa, DateTime fechaDesde, DateTime fechaHasta, bool incluirAtrasos)
        {
            // The dates go as fechaDesde then fechaHasta with no check that the first is not
            // later, and incluirAtrasos is sent as given. CrearFicheroModeloFPHIB near the end
            // takes the same empresa, dates and atrasos flag, plus a nullable tipoRecargo and a
            // path.
            return Invoke<IListadoService, IList<DatosModeloFPHIBDto>>(p => p.GetDatosModeloFPHIB(empresa, fechaDesde, fechaHasta, incluirAtrasos));
        }

        public bool ExisteEmpresa(int idEmpresa)
        {
            // The bool from Invoke is returned as it is. Because nothing here catches, a failed
            // call surfaces as an exception, never as a false result.
            return Invoke<IListadoService, bool>(p => p.ExisteEmpresa(idEmpresa));
        }

        public IList<ListadoDetalleActividadesEconomicasDto> GeDtoListadoDetalleActividadesEconomicas(List<TrabajadorListadoDto> list, int Ejercicio,
            TipoPeriodoDto SelectedPeriodo, IList<EmpresaLaboralListadoDto> empresas)
        {
            // The name GeDtoListadoDetalleActividadesEconomicas is used as it stands on both
            // sides, so renaming it here alone would stop the class implementing the interface
            // member. list is a concrete List while empresas is an IList, and the lambda binds to
            // the interface member by those static types.
            return Invoke<IListadoService, IList<ListadoDetalleActividadesEconomicasDto>>(p => p.GeDtoListadoDetalleActividadesEconomicas(list, Ejercicio, SelectedPeriodo, empresas));
        }

        public IList<ListadoPrevisionPagosDto> GeListadoPrevisionPagos(IEnumerable<TrabajadorListadoDto> enumerable, DateTime dateTime, TipoImportePagasEnum tipoImporte)
        {
            // enumerable is typed IEnumerable and goes to Invoke without being enumerated, counted
            // or copied into a list here. The date and the TipoImportePagasEnum value are
            // forwarded with no validation.
            return Invoke<IListadoService, IList<ListadoPrevisionPagosDto>>(p => p.GeListadoPrevisionPagos(enumerable, dateTime, tipoImporte));
        }

        /// <summary>
        /// Batch overload. The single-worker overload below is chosen by its two int arguments.
        /// </summary>
        public IList<TrabajadorFinContratoDto> GenerarFinContrato(IList<TrabajadorListadoDto> trabajadores)
        {
            // An empty or null trabajadores list is forwarded unchanged, and the list that comes
            // back is whatever Invoke returns. Nothing here checks whether it holds one entry per
            // worker sent.
            return Invoke<IListadoService, IList<TrabajadorFinContratoDto>>(p => p.GenerarFinContrato(trabajadores));
        }

        /// <summary>
        /// trabajadorId comes first and fichaId second. Both are ints, so swapping them compiles
        /// silently.
        /// </summary>
        public TrabajadorFinContratoDto GenerarFinContrato(int trabajadorId, int fichaId)
        {
            // The lambda calls the interface's two-int overload, picked by the argument types, so
            // the answer for one worker and ficha comes back as a single object rather than a
            // list.
            return Invoke<IListadoService, TrabajadorFinContratoDto>(p => p.GenerarFinContrato(trabajadorId, fichaId));
        }

        public IList<AvisosVencimientosListadoDto> GetAvisosVencimientos(CentroListadoDto centro, DateTime periodo, bool vencimientosContrato, bool vencimientosBonificaciones, bool finSuspensionBonificaciones, bool cambiosCategoria, bool cambiosAntiguedad, bool cumpleanios, bool mayoresDe, int mayoresDeValue, bool fechaCaducidadConvenio, bool fechaRevisionConvenio)
        {
            // The twelve arguments are centro, periodo, nine bools and mayoresDeValue, all
            // positional. mayoresDeValue is sent even when mayoresDe is false, since nothing here
            // looks at either. Reordering any of the nine bools in the lambda would still compile
            // and would switch which notices the service is asked for.
            return Invoke<IListadoService, IList<AvisosVencimientosListadoDto>>(p => p.GetAvisosVencimientos(centro, periodo, vencimientosContrato, vencimientosBonificaciones, finSuspensionBonificaciones, cambiosCategoria, cambiosAntiguedad, cumpleanios, mayoresDe, mayoresDeValue, fechaCaducidadConvenio, fechaRevisionConvenio));
        }

        public IList<CausaRegularizacionImporteIrpfCalculadoDto> GetCausasRegularizacion()
        {
            // No arguments, so the lambda captures nothing and every call sends the same request.
            // The list is returned as Invoke gives it back.
            return Invoke<IListadoService, IList<CausaRegularizacionImporteIrpfCalculadoDto>>(p => p.GetCausasRegularizacion());
        }

        public string[] GetCodigosConceptosDescuentosDetalleNomina(List<TrabajadorListadoDto> trabajadores, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, DateTime periodoIni, DateTime periodoFin, bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada)
        {
            // There are nine bools in all, five before periodoIni and periodoFin and four after
            // them. The result is a string array rather than an IList, matching Invoke's type
            // argument.
            return Invoke<IListadoService, string[]>(p => p.GetCodigosConceptosDescuentosDetalleNomina(trabajadores, incluirNomina, incluirPagaExtra, incluirFiniquito, incluirAtrasoDevengado, incluirAtrasoCalculado, periodoIni, periodoFin, incluirBonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada));
        }

        public string[] GetCodigosConceptosDevengosDetalleNomina(List<TrabajadorListadoDto> trabajadores, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, DateTime periodoIni, DateTime periodoFin, bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada)
        {
            // The parameters are identical to GetCodigosConceptosDescuentosDetalleNomina and only
            // the member named in the lambda differs. Writing the wrong name here would compile
            // and silently fetch the other set of codes.
            return Invoke<IListadoService, string[]>(p => p.GetCodigosConceptosDevengosDetalleNomina(trabajadores, incluirNomina, incluirPagaExtra, incluirFiniquito, incluirAtrasoDevengado, incluirAtrasoCalculado, periodoIni, periodoFin, incluirBonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculada, incluirLiquidacionDevengada));
        }

        public IList<DatosCalculoNominaDto> GetCondicionDeCalculo(TrabajadorListadoDto trabajador, DateTime periodo)
        {
            // One worker and one period are sent, and the result is still a list, returned as
            // received.
            return Invoke<IListadoService, IList<DatosCalculoNominaDto>>(p => p.GetCondicionDeCalculo(trabajador, periodo));
        }

        /// <summary>
        /// centroId defaults to null on this class, and null is forwarded as is. How a missing
        /// centre is read is decided by the service, not here.
        /// </summary>
        public decimal GetCosteSegurosSociales(int empresaId, DateTime periodo, int? centroId = null)
        {
            // The result is a decimal, so it can never be null. Whatever the service returns for a
            // null centroId comes back as a plain value.
            return Invoke<IListadoService, decimal>(p => p.GetCosteSegurosSociales(empresaId, periodo, centroId));
        }

        /// <summary>
        /// The Liquidacion flags come Devengado before Calculado here, but Calculado before
        /// Devengado in GetDatosCategorias. Since all of them are bools, swapping two arguments
        /// still compiles, so forward them by matching position against the interface member.
        /// </summary>
        public IList<ListadoCuadroConceptosSalarialesNominaDto> GetCuadroConceptoSalarialTotalesDos(IList<TrabajadorListadoDto> list, int pa,
            TipoImportesDiasEnum tipoImportesDiasEnum, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado,
            bool incluirAtrasoCalculado, TipoSecuencia1Enum tipoSecuencia1Enum, bool TrabajadoresPorFichas, bool imprimirSoloTotales,
            bool IncluirLiquidacionDevengado, bool IncluirLiquidacionCalculado, bool IncluirBonusCalculado, bool IncluirBonusDevengado)
        {
            // pa is an int sent second, between list and tipoImportesDiasEnum.
            // TrabajadoresPorFichas and imprimirSoloTotales are the two bools between
            // tipoSecuencia1Enum and the Liquidacion pair, so the last seven arguments are all
            // bools apart from that enum.
            return Invoke<IListadoService, IList<ListadoCuadroConceptosSalarialesNominaDto>>(p => p.GetCuadroConceptoSalarialTotalesDos(list, pa, tipoImportesDiasEnum, incluirNomina, incluirPagaExtra, incluirFiniquito, incluirAtrasoDevengado, incluirAtrasoCalculado, tipoSecuencia1Enum, TrabajadoresPorFichas, imprimirSoloTotales, IncluirLiquidacionDevengado, IncluirLiquidacionCalculado, IncluirBonusCalculado, IncluirBonusDevengado));
        }

        public IList<ListadoDetalleNominaDto> GetDatosCategorias(IEnumerable<EmpresaLaboralListadoDto> empresa, IEnumerable<TrabajadorListadoDto> trabajadores, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoDatosListadoEnum? SelectedTipoDatosListado, DateTime PeriodoInicial, DateTime dateTime, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado, TipoSecuencia1Enum SelectedTipoSecuencia)
        {
            // SelectedTipoDatosListado is nullable and is forwarded as null when unset. The end of
            // the range is the parameter named dateTime, placed right after PeriodoInicial, and
            // their order is not checked. empresa and trabajadores are IEnumerable and are not
            // enumerated here.
            return Invoke<IListadoService, IList<ListadoDetalleNominaDto>>(p => p.GetDatosCategorias(empresa, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedTipoDatosListado, PeriodoInicial, dateTime, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, IncluirBonusCalculado, IncluirBonusDevengado, SelectedTipoSecuencia));
        }

        public IList<ListadoDetalleNominaDto> GetDatosDepartamentos(IEnumerable<EmpresaLaboralListadoDto> enumerable1, IEnumerable<TrabajadorListadoDto> enumerable2, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoDatosListadoEnum? SelectedTipoDatosListado, DateTime PeriodoInicial, DateTime PeriodoFinal, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado, TipoSecuencia1Enum SelectedTipoSecuencia)
        {
            // Same shape and argument order as GetDatosCategorias. enumerable1 carries the
            // companies and enumerable2 the workers, as their element types show, and the
            // Liquidacion pair also goes Calculado then Devengado here.
            return Invoke<IListadoService, IList<ListadoDetalleNominaDto>>(p => p.GetDatosDepartamentos(enumerable1, enumerable2, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedTipoDatosListado, PeriodoInicial, PeriodoFinal, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, IncluirBonusCalculado, IncluirBonusDevengado, SelectedTipoSecuencia));
        }

        public IList<ListadoDetalleNominaDto> GetDatosDetalleNominaDinamico(IEnumerable<EmpresaLaboralListadoDto> empresas, IEnumerable<CentroListadoDto> Centros, IEnumerable<TrabajadorListadoDto> trabajadores, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoImportesDiasEnum? SelectedImportesDiasHoras, bool ImprimirNIFTrabajador, TipoSecuencia1Enum? SelectedTipoSecuencia, DateTime PeriodoInicial, DateTime PeriodoFinal, bool listadoPorFichas, bool imprimirSoloTotales, bool IncluirLiquidacionDevengado, bool IncluirLiquidacionCalculado, bool IncluirBonusCalculado, bool IncluirBonusDevengado)
        {
            // Centres are sent alongside companies and workers. Both SelectedImportesDiasHoras and
            // SelectedTipoSecuencia are nullable here, unlike the non-null TipoSecuencia1Enum of
            // GetDatosCategorias. The Liquidacion pair runs Devengado then Calculado while Bonus
            // runs Calculado then Devengado.
            return Invoke<IListadoService, IList<ListadoDetalleNominaDto>>(p => p.GetDatosDetalleNominaDinamico(empresas, Centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, ImprimirNIFTrabajador, SelectedTipoSecuencia, PeriodoInicial, PeriodoFinal, listadoPorFichas, imprimirSoloTotales, IncluirLiquidacionDevengado, IncluirLiquidacionCalculado, IncluirBonusCalculado, IncluirBonusDevengado));
        }

        public IList<ListadoDesgregacionSexoDto> GetDatosListadoDesgregacionPorSexo(IEnumerable<CentroListadoDto> centros, IEnumerable<TrabajadorListadoDto> trabajadores,
             bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoDatosListadoEnum? SelectedTipoDatosListado, DateTime PeriodoInicial, DateTime PeriodoFinal, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado, TipoSecuencia1Enum SelectedTipoSecuencia, TipoCategoriaDepartamento tipo)
        {
            // A TipoCategoriaDepartamento named tipo is added last, after the sequence type. Apart
            // from that, the argument order mirrors GetDatosCategorias with centros in place of
            // companies, including Liquidacion Calculado before Devengado.
            return Invoke<IListadoService, IList<ListadoDesgregacionSexoDto>>(p => p.GetDatosListadoDesgregacionPorSexo(centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedTipoDatosListado, PeriodoInicial, PeriodoFinal, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, IncluirBonusCalculado, IncluirBonusDevengado, SelectedTipoSecuencia, tipo));
        }

        /// <summary>
        /// tipoAgrupacion may be null, and NombreEmpresa and nifEmpresa are sent as given, with no
        /// lookup from empresaId.
        /// </summary>
        public IList<DatosTrabajadorImpuestoSociedadesDto> GetDatosListadoSociedadesAgrupado(int empresaId, DateTime PeriodoInicial,
            DateTime dateTime, IList<TrabajadorListadoDto> myTrabajadores, TipoListadoDeSociedadesEnum TipoListado,
            string NombreEmpresa, string nifEmpresa, TipoAgrupacionSociedades? tipoAgrupacion)
        {
            // The range is PeriodoInicial then dateTime, forwarded without an order check.
            // TipoListado is a required enum, unlike the nullable tipoAgrupacion, so only the
            // grouping can be left out.
            return Invoke<IListadoService, IList<DatosTrabajadorImpuestoSociedadesDto>>(p => p.GetDatosListadoSociedadesAgrupado(empresaId, PeriodoInicial, dateTime, myTrabajadores, TipoListado, NombreEmpresa, nifEmpresa, tipoAgrupacion));
        }

        public IList<ReciboAnticipoDto> GetDatosReciboAnticipo(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoAnticipoEnum tipoAnticipo)
        {
            // tipoAnticipo is an enum, so even a value cast from an undefined integer would be
            // forwarded, since no Enum.IsDefined check is made here.
            return Invoke<IListadoService, IList<ReciboAnticipoDto>>(p => p.GetDatosReciboAnticipo(trabajadores, periodo, tipoAnticipo));
        }

        /// <summary>
        /// revision may be null, and numeroCopias has no range check, so zero or negative counts
        /// reach the service unchanged.
        /// </summary>
        public IList<NominaDto> GetDatosReciboAtrasos(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoImpresionReciboAtrasoEnum tipoImpresion, int? revision, int numeroCopias)
        {
            // The result holds NominaDto items, the same element type returned by the bonus,
            // finiquito and sueldos receipt calls.
            return Invoke<IListadoService, IList<NominaDto>>(p => p.GetDatosReciboAtrasos(trabajadores, periodo, tipoImpresion, revision, numeroCopias));
        }

        /// <summary>
        /// numero may be null, and numeroCopias is forwarded without a range check, the same as for
        /// the arrears receipts.
        /// </summary>
        public IList<NominaDto> GetDatosReciboBonus(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoImpresionReciboAtrasoEnum tipoImpresion, int? numero, int numeroCopias)
        {
            // The argument order is the same as GetDatosReciboAtrasos, with numero in the slot
            // that revision holds there. Both calls take TipoImpresionReciboAtrasoEnum as the
            // print type.
            return Invoke<IListadoService, IList<NominaDto>>(p => p.GetDatosReciboBonus(trabajadores, periodo, tipoImpresion, numero, numeroCopias));
        }

        public IList<NominaDto> GetDatosReciboFiniquitos(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoSecuencia2Enum secuencia, TipoOrganizacionCopiasEnum organizacionCopias, int numeroCopias)
        {
            // Unlike the atrasos and bonus receipts, this call has no nullable argument. The
            // sequence and copy-organisation enums come before numeroCopias, which again has no
            // range check.
            return Invoke<IListadoService, IList<NominaDto>>(p => p.GetDatosReciboFiniquitos(trabajadores, periodo, secuencia, organizacionCopias, numeroCopias));
        }

        public IList<ListadoDetalleNominaDto> GetDatosResumenNominaDinamico(IList<TrabajadorListadoDto> listaTrabajadores, IEnumerable<CentroListadoDto> enumerable, bool p1, bool p2, bool p3, bool p4, bool p5, TipoImportesDiasEnum tipoImportesDiasEnum, bool p6, DateTime dateTime1, DateTime dateTime2, ModoSalidaEnum modoSalidaEnum, TipoSecuencia1Enum selectedTipoSecuencia, bool listadoPorFichas, bool imprimirSoloTotales, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado)
        {
            // p1 to p5 and p6 are bools forwarded strictly by position, with p6 between
            // tipoImportesDiasEnum and dateTime1. The lambda's own parameter p is the service
            // instance and has nothing to do with p1 to p6. The Liquidacion pair here is Calculado
            // then Devengado, the reverse of GetDatosDetalleNominaDinamico.
            return Invoke<IListadoService, IList<ListadoDetalleNominaDto>>(p => p.GetDatosResumenNominaDinamico(listaTrabajadores, enumerable, p1, p2, p3, p4, p5, tipoImportesDiasEnum, p6, dateTime1, dateTime2, modoSalidaEnum, selectedTipoSecuencia, listadoPorFichas, imprimirSoloTotales, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, IncluirBonusCalculado, IncluirBonusDevengado));
        }

        /// <summary>
        /// idTrabajador comes first and idFicha second. Because both are ints, the compiler cannot
        /// catch a swap.
        /// </summary>
        public DemandaSMACDto GetDemandaSMAC(int idTrabajador, int idFicha)
        {
            return Invoke<IListadoService, DemandaSMACDto>(p => p.GetDemandaSMAC(idTrabajador, idFicha));
        }

        public IList<DepartamentoDto> GetDepartamentosDeCentro(int idCentro)
        {
            // idCentro is an int with no check, so 0 or a negative id is sent like any other. The
            // departments come back as the list Invoke returns.
            return Invoke<IListadoService, IList<DepartamentoDto>>(p => p.GetDepartamentosDeCentro(idCentro));
        }

        /// <summary>
        /// The three inclusion flags are positional bools, so their order must match the interface
        /// member. imprimirNif and soloConImportePendiente are sent as given.
        /// </summary>
        public IList<DeudaBaseDto> GetDeudas(IList<TrabajadorListadoDto> trabajadores, TipoDesgloseDeudaEnum tipoDesgloseDeudaEnum, DateTime periodo,
            TipoSecuencia1Enum tipoSecuencia1Enum, bool imprimirNif,
            bool soloConImportePendiente, bool IncluirEmbargos, bool IncluirPrestamos, bool IncluirAnticipos)
        {
            // periodo is the third argument, between the breakdown type and the sequence type, not
            // the second.
            return Invoke<IListadoService, IList<DeudaBaseDto>>(p => p.GetDeudas(trabajadores, tipoDesgloseDeudaEnum, periodo, tipoSecuencia1Enum, imprimirNif, soloConImportePendiente, IncluirEmbargos, IncluirPrestamos, IncluirAnticipos));
        }

        public string GetEmailEmpresa(int IdEmpresa)
        {
            // IdEmpresa is sent unchanged, and the string result is not checked for null or empty
            // before it is returned.
            return Invoke<IListadoService, string>(p => p.GetEmailEmpresa(IdEmpresa));
        }

        public string GetEmailTrabajador(int IdFicha)
        {
            // The parameter is a ficha id. A worker id would also compile, since both are plain
            // ints.
            return Invoke<IListadoService, string>(p => p.GetEmailTrabajador(IdFicha));
        }

        /// <summary>
        /// tipoCuentaBanco defaults to null on this class and is always passed explicitly, so a
        /// null filter is sent rather than omitted.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresas(TipoCuentaBanco? tipoCuentaBanco = null)
        {
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresas(tipoCuentaBanco));
        }

        public IList<EmpresaLaboralListadoDto> GetEmpresasByAgenciasTributarias(TipoDeclaracionEnum selectedTipoDeclaracion, int ejercicio, TipoPeriodoDto tipoPeriodoDto)
        {
            // ejercicio is an int forwarded with no range check, after the declaration type and
            // before the period value.
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasByAgenciasTributarias(selectedTipoDeclaracion, ejercicio, tipoPeriodoDto));
        }

        /// <summary>
        /// Both nullable filters default to null and are always passed explicitly. Three other
        /// GetEmpresasCentros overloads share the name and are told apart only by argument types.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentros(TipoCuentaBanco? tipoCuentaBanco = null, int? empresaId = null)
        {
            // A call to GetEmpresasCentros with no arguments binds to this overload, because it is
            // the only one whose parameters are all optional.
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentros(tipoCuentaBanco, empresaId));
        }

        public IList<EmpresaLaboralListadoDto> GetEmpresasCentros(ConvenioListDto convenio)
        {
            // The convenio is passed through as received. A null convenio is not redirected here
            // to the unfiltered overload.
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentros(convenio));
        }

        public IList<EmpresaLaboralListadoDto> GetEmpresasCentros(int ejercicio)
        {
            // ejercicio is forwarded as given, so the year is not validated before the call.
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentros(ejercicio));
        }
        /// <summary>
        /// regimen may be null and is forwarded unchanged. The sinTramos flag is positional, so its
        /// place must match the interface member.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentros(AutorizadoSistemaRedDto autorizado, DateTime periodo, bool sinTramos, RegimenEnum? regimen)
        {
            // autorizado and periodo come before the flag. This four-argument form is the only
            // GetEmpresasCentros overload that takes a date.
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentros(autorizado, periodo, sinTramos, regimen));
        }

        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConAnticipos(DateTime periodo)
        {
            // Only a single period is taken. Unlike the finiquitos and nominas queries, this one
            // has no overload with a date range.
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentrosConAnticipos(periodo));
        }

        /// <summary>
        /// revision may be null, and null is sent to the service rather than resolved here.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConAtrasos(DateTime periodo, int? revision)
        {
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentrosConAtrasos(periodo, revision));
        }

        /// <summary>
        /// numero may be null and is forwarded unchanged.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConBonus(DateTime periodo, int? numero)
        {
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentrosConBonus(periodo, numero));
        }

        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFechaBaja(TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo)
        {
            // The notification-date type comes before periodo.
            // GetEmpresasCentrosConFechaVencimiento below has the same two leading arguments plus
            // an optional autorizado.
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentrosConFechaBaja(tipoFechaNotificacion, periodo));
        }

        /// <summary>
        /// autorizado defaults to null on this class only, and the value is always sent explicitly.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFechaVencimiento(TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo, AutorizadoSistemaRedDto autorizado = null)
        {
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentrosConFechaVencimiento(tipoFechaNotificacion, periodo, autorizado));
        }

        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFiniquitos(DateTime periodo)
        {
            // Single-period form. When a second DateTime is supplied, the call binds to the range
            // overload below instead.
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentrosConFiniquitos(periodo));
        }
        /// <summary>
        /// Range overload of the single-period method above. It is chosen by the two DateTime
        /// arguments, and the order of periodoInicio and periodoFin is not checked.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFiniquitos(DateTime periodoInicio, DateTime periodoFin)
        {
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentrosConFiniquitos(periodoInicio, periodoFin));
        }

        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConNominas(DateTime periodo)
        {
            // Single-period form of the nominas query. A second DateTime argument selects the
            // range overload that follows.
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentrosConNominas(periodo));
        }
        /// <summary>
        /// Range overload of the single-period method above. The two dates are forwarded without
        /// checking their order.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConNominas(DateTime periodoInicio, DateTime periodoFin)
        {
            return Invoke<IListadoService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentrosConNominas(periodoInicio, periodoFin));
        }

        /// <summary>
        /// An empty id list is forwarded, not short-circuited. The ids returned are those the
        /// service reports.
        /// </summary>
        public IList<int> GetFichasConIncluirNominaEnCartaFiniquito(IList<int> idsFichas)
        {
            return Invoke<IListadoService, IList<int>>(p => p.GetFichasConIncluirNominaEnCartaFiniquito(idsFichas));
        }

        public IList<GestionDespachoDto> GetGestionDespachos(DateTime periodoInicial, DateTime periodoFinal)
        {
            // periodoInicial and periodoFinal are forwarded in that order, with no check that the
            // first is not later than the second.
            return Invoke<IListadoService, IList<GestionDespachoDto>>(p => p.GetGestionDespachos(periodoInicial, periodoFinal));
        }

        /// <summary>
        /// An empty id list is forwarded, not short-circuited, the same as in
        /// GetFichasConIncluirNominaEnCartaFiniquito.
        /// </summary>
        public IList<int> GetIfFichasConCartaFiniquito(IList<int> idsFichas)
        {
            return Invoke<IListadoService, IList<int>>(p => p.GetIfFichasConCartaFiniquito(idsFichas));
        }

        public FichaListDto GetInfoFichaParaCartaFiniquito(int idFicha)
        {
            // idFicha goes straight to the service. The result is a FichaListDto, a different type
            // from the TrabajadorListDto returned by GetTrabajadorList.
            return Invoke<IListadoService, FichaListDto>(p => p.GetInfoFichaParaCartaFiniquito(idFicha));
        }

        /// <summary>
        /// centroId defaults to null, following the same call-site rule as GetCosteSegurosSociales.
        /// The decimal total is returned as received.
        /// </summary>
        public decimal GetLiquidoTotalSueldos(int empresaId, DateTime periodo, int? centroId = null)
        {
            return Invoke<IListadoService, decimal>(p => p.GetLiquidoTotalSueldos(empresaId, periodo, centroId));
        }

        public IList<ListadoDiasYHorasDto> GetListadoDiasYHoras(IList<TrabajadorListadoDto> trabajadoresCentro, DateTime periodoInicial, DateTime periodoFinal, TipoListadoDiasYHorasEnum selectedTipoListadoDiasYHoras)
        {
            // trabajadoresCentro is a plain IList of workers. The selected listing type is the
            // last argument, and the date pair is not checked for order here.
            return Invoke<IListadoService, IList<ListadoDiasYHorasDto>>(p => p.GetListadoDiasYHoras(trabajadoresCentro, periodoInicial, periodoFinal, selectedTipoListadoDiasYHoras));
        }

        public IList<DepartamentoTrabajadorListDto> GetListDepartamentosTrabajadores(IList<int> idTrabajadores, DateTime periodoIni, DateTime periodoFin)
        {
            // Worker ids are sent rather than worker DTOs. An empty id list is forwarded like any
            // other, along with the unchecked date pair.
            return Invoke<IListadoService, IList<DepartamentoTrabajadorListDto>>(p => p.GetListDepartamentosTrabajadores(idTrabajadores, periodoIni, periodoFin));
        }

        public IList<Modelo145Dto> GetModelos145(IList<TrabajadorListadoDto> trabajadores)
        {
            // Only the worker list is sent, with no period or year argument. The model entries
            // come back as Invoke returns them.
            return Invoke<IListadoService, IList<Modelo145Dto>>(p => p.GetModelos145(trabajadores));
        }

        public MovimientoPersonalDto GetMovimientoPersonal(EmpresaLaboralListadoDto empresa, CentroListadoDto centro, DateTime periodo, bool altas, bool bajas, bool excedencias)
        {
            // altas, bajas and excedencias are positional bools that follow periodo. A call with
            // all three false is still sent rather than answered locally with an empty result.
            return Invoke<IListadoService, MovimientoPersonalDto>(p => p.GetMovimientoPersonal(empresa, centro, periodo, altas, bajas, excedencias));
        }

        public DatosTrabajadorImpuestoSociedadesDto GetNominasByEmpresaIDAndPeriodos(int idEmpresa, DateTime PeriodoDesde, DateTime PeriodoHasta, IList<TrabajadorListadoDto> TrabajadoresSelected, TipoListadoDeSociedadesEnum TipoListado, string NombreEmpresa, string nifEmpresa, IList<int> empresaLaboralsId)
        {
            // A single DatosTrabajadorImpuestoSociedadesDto comes back, whereas
            // GetDatosListadoSociedadesAgrupado returns a list of them. empresaLaboralsId is an
            // extra id list that the agrupado call does not take.
            return Invoke<IListadoService, DatosTrabajadorImpuestoSociedadesDto>(p => p.GetNominasByEmpresaIDAndPeriodos(idEmpresa, PeriodoDesde, PeriodoHasta, TrabajadoresSelected, TipoListado, NombreEmpresa, nifEmpresa, empresaLaboralsId));
        }

        public IList<PorcentajeIRPFListadoDto> GetPorcentajeIRPF(IList<TrabajadorListadoDto> trabajadores, int ejercicio)
        {
            // ejercicio is sent as an int after the workers, with no range check on the year.
            return Invoke<IListadoService, IList<PorcentajeIRPFListadoDto>>(p => p.GetPorcentajeIRPF(trabajadores, ejercicio));
        }

        public IList<NominaDto> GetReciboNominaDtoFromSueldos(IList<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal, TipoCalculoIncluido2Enum calculo, TipoSecuencia2Enum secuencia, TipoOrganizacionCopiasEnum organizacionCopias, int numeroCopias, bool incluirFiniquitos, TipoImpresionAtrasosEnum tipoImpresionAtrasos, int? revisionAtrasos, string textoEspecial, TipoImpresionBonusEnum tipoImpresionBonus, int? numeroBonus)
        {
            // The two nullable ints, revisionAtrasos and numeroBonus, each follow the print-type
            // enum next to them, and either may be null. textoEspecial is sent as given, and
            // numeroCopias again has no range check.
            return Invoke<IListadoService, IList<NominaDto>>(p => p.GetReciboNominaDtoFromSueldos(trabajadores, periodoInicial, periodoFinal, calculo, secuencia, organizacionCopias, numeroCopias, incluirFiniquitos, tipoImpresionAtrasos, revisionAtrasos, textoEspecial, tipoImpresionBonus, numeroBonus));
        }

        /// <summary>
        /// detalladoPorConcepto and mostrarGraficasRetribucionesMedias default to true, while
        /// incluirDetalleTrabajador defaults to false and dirigidoA to null. These defaults hold
        /// only for callers typed as this class, and all four values are always sent explicitly.
        /// </summary>
        public IList<RegistroRetributivoDto> GetRegistroRetributivo(DateTime periodoInicial, DateTime periodoFinal, 
            IList<EmpresaLaboralListadoDto> empresasLaboral, IList<TrabajadorListadoDto> trabajadores,
            TipoRetribucionEnum tipoListado, bool incluirPagaExtra, bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirAtrasoCalculado, bool incluirAtrasoDevengado, bool incluirDetalleTrabajador = false, bool detalladoPorConcepto = true, bool mostrarGraficasRetribucionesMedias = true, DirigidoAEnum? dirigidoA = null)
        {
            // tipoListado and five inclusion bools come before the four optional values. The bools
            // go incluirPagaExtra, then Bonus Calculado and Devengado, then Atraso Calculado and
            // Devengado, and swapping any two would still compile.
            return Invoke<IListadoService, IList<RegistroRetributivoDto>>(p => p.GetRegistroRetributivo(periodoInicial, periodoFinal, empresasLaboral, trabajadores, tipoListado, incluirPagaExtra, incluirBonusCalculado, incluirBonusDevengado, incluirAtrasoCalculado, incluirAtrasoDevengado, incluirDetalleTrabajador, detalladoPorConcepto, mostrarGraficasRetribucionesMedias, dirigidoA));
        }

        public IList<OpenBudgetDto> GetRegistrosOpenBudget(DateTime periodoInicial, DateTime periodoFinal, IList<EmpresaLaboralListadoDto> empresasLaboral, IList<TrabajadorListadoDto> trabajadores, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, bool incluirLiquidacionDevengado, bool incluirLiquidacionCalculado, bool incluirBonusCalculado, bool incluirBonusDevengado)
        {
            // Nine bools follow the dates and lists. Atraso goes Devengado then Calculado,
            // Liquidacion goes Devengado then Calculado, and Bonus goes Calculado then Devengado,
            // so each pair has to be matched to the interface by position.
            return Invoke<IListadoService, IList<OpenBudgetDto>>(p => p.GetRegistrosOpenBudget(periodoInicial, periodoFinal, empresasLaboral, trabajadores, incluirNomina, incluirPagaExtra, incluirFiniquito, incluirAtrasoDevengado, incluirAtrasoCalculado, incluirLiquidacionDevengado, incluirLiquidacionCalculado, incluirBonusCalculado, incluirBonusDevengado));
        }

        /// <summary>
        /// fichaId defaults to 0 on this class only, and 0 is sent like any other id. The nested
        /// list result is returned as Invoke gives it back. This method differs from the
        /// Encapsulado variant only in taking TrabajadorDto.
        /// </summary>
        public IList<IList<RegistroResumenHorasJornadaDto>> GetRegistrosResumenHorasJornada(IList<TrabajadorDto> trabajadores, DateTime periodo, int fichaId = 0)
        {
            return Invoke<IListadoService, IList<IList<RegistroResumenHorasJornadaDto>>>(p => p.GetRegistrosResumenHorasJornada(trabajadores, periodo, fichaId));
        }

        public IList<IList<RegistroResumenHorasJornadaDto>> GetRegistrosResumenHorasJornadaEncapsulado(IList<TrabajadorListadoDto> trabajadores, DateTime periodo)
        {
            // There is no fichaId argument and no default value here, and the workers are
            // TrabajadorListadoDto. The result has the same nested list type as
            // GetRegistrosResumenHorasJornada.
            return Invoke<IListadoService, IList<IList<RegistroResumenHorasJornadaDto>>>(p => p.GetRegistrosResumenHorasJornadaEncapsulado(trabajadores, periodo));
        }

        /// <summary>
        /// GetTrabajadores has many overloads. Each lambda's call is bound by the static types of
        /// its arguments, so changing a parameter type can silently route it to a different remote
        /// operation. This overload and the int ejercicio one differ only in the type of the second
        /// argument.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, DateTime periodo)
        {
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadores(centro, periodo));
        }

        /// <summary>
        /// visualizarTrabajadoresConFechaDeBaja defaults to false on this class only, and is always
        /// forwarded explicitly.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, DateTime periodo, bool visualizarTrabajadoresConFechaDeBaja = false)
        {
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadores(centros, periodo, visualizarTrabajadoresConFechaDeBaja));
        }

        public IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, DateTime periodoIni, DateTime periodoFin)
        {
            // A single centre with a date range. The IList-of-centres counterpart below adds two
            // optional bools that this one does not take.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadores(centro, periodoIni, periodoFin));
        }

        /// <summary>
        /// Both optional flags default to false on this class only. This is the overload a List
        /// argument with just two dates resolves to.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, DateTime periodoIni, DateTime periodoFin, bool contemplarQueTengaVariacionesEnPeriodo = false, bool incluirTrabajadoresTiempoParcialSinVariacionesEnPeriodo = false)
        {
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadores(centros, periodoIni, periodoFin, contemplarQueTengaVariacionesEnPeriodo, incluirTrabajadoresTiempoParcialSinVariacionesEnPeriodo));
        }

        /// <summary>
        /// Takes List rather than IList. The enum fourth argument is the only thing that separates
        /// it from the overload with two optional bools. A call with a List and just two dates
        /// therefore binds to that other overload, not this one.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadores(List<CentroListadoDto> centros, DateTime PeriodoInicial, DateTime PeriodoFinal,
            TipoMovimientoAfiliacionDescriptivoEnum tipoMovimientoAfiliacion)
        {
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadores(centros, PeriodoInicial, PeriodoFinal, tipoMovimientoAfiliacion));
        }

        public IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, int ejercicio)
        {
            // A year is sent instead of a date, and 0 or a negative year is not rejected here.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadores(centro, ejercicio));
        }

        public IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, int ejercicio)
        {
            // Centre-list form of the year overload. An empty list is forwarded rather than
            // answered locally.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadores(centros, ejercicio));
        }
        public IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, DateTime periodo, ConvenioListDto convenio)
        {
            // Adds a convenio to the single-centre, single-date query. A null convenio is sent as
            // null and does not fall back to the two-argument overload.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadores(centro, periodo, convenio));
        }

        public IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, DateTime periodo, ConvenioListDto convenio)
        {
            // Centre-list form of the convenio query. A null convenio and an empty centre list are
            // both forwarded unchanged.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadores(centros, periodo, convenio));
        }
        /// <summary>
        /// Unlike the other overloads, this one returns TrabajadorListDto rather than
        /// TrabajadorListadoDto and takes a single int, which is passed as given.
        /// </summary>
        public IList<TrabajadorListDto> GetTrabajadores(int idEmpresas, DateTime fechaInicio, DateTime fechaFin)
        {
            return Invoke<IListadoService, IList<TrabajadorListDto>>(p => p.GetTrabajadores(idEmpresas, fechaInicio, fechaFin));
        }
        public IList<TrabajadorListadoDto> GetTrabajadores(IList<int> idsCentros, int anyo, bool CCC, bool CCCDirectivos, bool CCCFormacion)
        {
            // idsCentros are ids rather than centre DTOs, and anyo is sent with no range check.
            // CCC, CCCDirectivos and CCCFormacion are positional bools, so swapping any two of
            // them compiles.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadores(idsCentros, anyo, CCC, CCCDirectivos, CCCFormacion));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConAnticipos(CentroListadoDto centro, DateTime periodo)
        {
            // Single-centre form. The list form below takes the same period argument.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConAnticipos(centro, periodo));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConAnticipos(IList<CentroListadoDto> centros, DateTime periodo)
        {
            // Centre-list form. An empty list is forwarded to the service rather than answered
            // locally.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConAnticipos(centros, periodo));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConAtraso(IList<CentroListadoDto> centros, DateTime periodo, int? revision, bool mostrarTrabajadoresEnBaja)
        {
            // revision may be null, and mostrarTrabajadoresEnBaja is sent as given. This query has
            // no single-centre overload.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConAtraso(centros, periodo, revision, mostrarTrabajadoresEnBaja));

        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConBonus(IList<CentroListadoDto> centros, DateTime periodo, int? numero, bool mostrarTrabajadoresEnBaja)
        {
            // Same shape as GetTrabajadoresConAtraso, with the nullable numero in the revision
            // slot.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConBonus(centros, periodo, numero, mostrarTrabajadoresEnBaja));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConCalculos(IList<CentroListadoDto> centros, DateTime fechaInicio, DateTime fechaFin)
        {
            // The range is fechaInicio then fechaFin, forwarded without checking their order.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConCalculos(centros, fechaInicio, fechaFin));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConFechaBaja(CentroListadoDto centro, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo)
        {
            // Single-centre form, with the notification-date type between the centre and the
            // period.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConFechaBaja(centro, tipoFechaNotificacion, periodo));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConFechaBaja(IList<CentroListadoDto> centros, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo)
        {
            // Centre-list counterpart of the overload above, with the same argument order.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConFechaBaja(centros, tipoFechaNotificacion, periodo));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConFechaVencimiento(CentroListadoDto centro, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo)
        {
            // Same argument order as GetTrabajadoresConFechaBaja. Only the member name in the
            // lambda differs, so a wrong name would compile and run the other query.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConFechaVencimiento(centro, tipoFechaNotificacion, periodo));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConFechaVencimiento(IList<CentroListadoDto> centros, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo)
        {
            // Centre-list counterpart. The notification-date type again sits between the centres
            // and the period.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConFechaVencimiento(centros, tipoFechaNotificacion, periodo));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConFiniquito(CentroListadoDto centro, DateTime periodo)
        {
            // Single-centre form that takes one period.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConFiniquito(centro, periodo));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConFiniquito(IList<CentroListadoDto> centros, DateTime periodo)
        {
            // Centre-list form. An empty list is forwarded as is.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConFiniquito(centros, periodo));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConNominas(IList<CentroListadoDto> centros, DateTime fechaInicio, DateTime fechaFin)
        {
            // Centres with a date range. Unlike GetEmpresasCentrosConNominas, this query has no
            // single-date overload.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConNominas(centros, fechaInicio, fechaFin));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConNuevaContratacion(IList<CentroListadoDto> centros, DateTime periodoIni, DateTime periodoFin)
        {
            // periodoIni and periodoFin are forwarded unchanged, with no check on their order.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConNuevaContratacion(centros, periodoIni, periodoFin));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConProrroga(IList<CentroListadoDto> centros, DateTime periodo)
        {
            // Only a centre list and one period are sent.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConProrroga(centros, periodo));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresNoActivos(CentroListadoDto centro, DateTime periodo, ConvenioListDto convenio)
        {
            // Same argument order as the convenio overload of GetTrabajadores. Only the member
            // name differs, so naming the wrong one would compile and call the other query.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresNoActivos(centro, periodo, convenio));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresNoActivos(IList<CentroListadoDto> centros, DateTime periodo, ConvenioListDto convenio)
        {
            // Centre-list counterpart. The null and empty-list cases are forwarded just as in the
            // single-centre form.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresNoActivos(centros, periodo, convenio));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresProfesionales(IList<EmpresaLaboralListadoDto> empresasLaborales, DateTime SelectedFechaInicio, DateTime SelectedFechaFin)
        {
            // The filter is by companies rather than centres. SelectedFechaInicio and
            // SelectedFechaFin are forwarded in that order, with no check.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresProfesionales(empresasLaborales, SelectedFechaInicio, SelectedFechaFin));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresSinFechaBaja(CentroListadoDto centro)
        {
            // The centre is the only argument, and no date is sent.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresSinFechaBaja(centro));
        }

        public TrabajadorListDto GetTrabajadorList(int idTrabajador)
        {
            // idTrabajador is sent unchanged. The result is a single TrabajadorListDto, the same
            // element type that the company-id GetTrabajadores overload returns in a list.
            return Invoke<IListadoService, TrabajadorListDto>(p => p.GetTrabajadorList(idTrabajador));
        }

        public IList<VariacionesListadoDto> GetVariaciones(IList<TrabajadorListadoDto> trabajadores, DateTime periodoIni, DateTime periodoFin)
        {
            // Workers plus a date range, the same argument shape as ObtenerListadoHorasExtra
            // below. The member name alone decides which query runs.
            return Invoke<IListadoService, IList<VariacionesListadoDto>>(p => p.GetVariaciones(trabajadores, periodoIni, periodoFin));
        }

        public ListadoHorasExtraDto ObtenerListadoHorasExtra(IList<TrabajadorListadoDto> trabajadores, DateTime periodoIni, DateTime periodoFin)
        {
            // A single ListadoHorasExtraDto is returned rather than a list, as Invoke's type
            // argument shows.
            return Invoke<IListadoService, ListadoHorasExtraDto>(p => p.ObtenerListadoHorasExtra(trabajadores, periodoIni, periodoFin));
        }

        /// <summary>
        /// Ordering is done by the service, not locally. Callers use the returned list, which is
        /// whatever Invoke gives back.
        /// </summary>
        public List<TrabajadorListadoDto> OrderByTipoSecuencia(List<TrabajadorListadoDto> list, TipoSecuencia1Enum selectedTipoSecuencia)
        {
            // Invoke's type argument is List rather than IList, to match the declared return type.
            return Invoke<IListadoService, List<TrabajadorListadoDto>>(p => p.OrderByTipoSecuencia(list, selectedTipoSecuencia));
        }

        public void RellenarCifRepresentante(IList<TrabajadorListadoDto> trabajadores)
        {
            // Void operation, so the Invoke overload with only the service type argument is used
            // and nothing is returned.
            Invoke<IListadoService>(p => p.RellenarCifRepresentante(trabajadores));
        }

        public IList<HRInfinityDto> GetHRInfinity()
        {
            // Takes no arguments and applies no filter here. The returned list is passed back
            // unchanged.
            return Invoke<IListadoService, IList<HRInfinityDto>>(p => p.GetHRInfinity());
        }

        public void SaveHRInfinity(IList<HRInfinityDto> selecteds)
        {
            // Void operation. The selected entries are sent as given, and an empty list is
            // forwarded, not skipped.
            Invoke<IListadoService>(p => p.SaveHRInfinity(selecteds));
        }

        public void DeleteHRInfinity(IList<HRInfinityDto> selecteds)
        {
            // Void operation, like the save call. An empty selection is still forwarded.
            Invoke<IListadoService>(p => p.DeleteHRInfinity(selecteds));
        }

        /// <summary>
        /// Both codes are sent as given strings. An empty code reaches the service unchanged.
        /// </summary>
        public string GetCodigoHR(string codigoEmpresa, string codigoCentroTrabajo)
        {
            return Invoke<IListadoService, string>(p => p.GetCodigoHR(codigoEmpresa, codigoCentroTrabajo));
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresConNominasSEPA(IList<CentroListadoDto> centros, DateTime periodo, bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool utilizarCuentaBancoCentroTrabajador, bool bonus, bool anticipos, bool visualizarTrabajadoresConFechaDeBaja)
        {
            // Ten positional bools follow periodo. visualizarTrabajadoresConFechaDeBaja comes last
            // and, unlike the GetTrabajadores overload with a flag of the same name, has no
            // default here.
            return Invoke<IListadoService, IList<TrabajadorListadoDto>>(p => p.GetTrabajadoresConNominasSEPA(centros, periodo, nominasDelPeriodo, pagasExtra, embargosJudiciales, finiquitosImportesNominas, finiquitosImportesLiquidacion, atrasos, utilizarCuentaBancoCentroTrabajador, bonus, anticipos, visualizarTrabajadoresConFechaDeBaja));
        }

        public IList<CuentaBancoDto> GetCuentasBancoEmpresa(EmpresaDto empresa)
        {
            // Takes an EmpresaDto rather than an EmpresaLaboralListadoDto and returns
            // CuentaBancoDto items, as received from Invoke.
            return Invoke<IListadoService, IList<CuentaBancoDto>>(p => p.GetCuentasBancoEmpresa(empresa));
        }

        public void GuardarHistoricoTransferenciasNorma34SEPA(DateTime fechaPago, DateTime periodo, IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos)
        {
            // fechaPago comes before periodo, and since both are DateTime a swap would compile.
            // The flags are those of GetTrabajadoresConNominasSEPA in the same relative order,
            // minus utilizarCuentaBancoCentroTrabajador and visualizarTrabajadoresConFechaDeBaja.
            Invoke<IListadoService>(p => p.GuardarHistoricoTransferenciasNorma34SEPA(fechaPago, periodo, transferencias, bancoOrigen, nominasDelPeriodo, pagasExtra, embargosJudiciales, finiquitosImportesNominas, finiquitosImportesLiquidacion, atrasos, bonus, anticipos));
        }

        public string GetRutaNorma34SEPA()
        {
            // No arguments are sent. The string comes back unchanged, with no check that it is
            // null or empty.
            return Invoke<IListadoService, string>(p => p.GetRutaNorma34SEPA());
        }

        public string GetXMLTransferenciasNorma34SEPA(DateTime fechaPago, IList<TrabajadorListadoDto> transferencias, CuentaBancoDto bancoOrigen, MetodoPagoNorma34SEPAEnum selectedMetodoPago, string conceptoTransferencia)
        {
            // fechaPago, the transfers and the source account are the same kinds of argument as in
            // GuardarHistoricoTransferenciasNorma34SEPA. The XML string is returned as received
            // and is not parsed or checked here.
            return Invoke<IListadoService, string>(p => p.GetXMLTransferenciasNorma34SEPA(fechaPago, transferencias, bancoOrigen, selectedMetodoPago, conceptoTransferencia));
        }

        public string GetBICFromCodigoEntidad(string codigoEntidad)
        {
            // codigoEntidad is sent as a raw string, with no format or length check.
            return Invoke<IListadoService, string>(p => p.GetBICFromCodigoEntidad(codigoEntidad));
        }

        public string CrearFicheroModeloFPHIB(EmpresaLaboralListadoDto empresa, DateTime fechaDesde, DateTime fechaHasta, decimal? tipoRecargo, bool incluirAtrasos, string rutaFPHIB)
        {
            // tipoRecargo is a nullable decimal that is sent as null when unset. rutaFPHIB is
            // forwarded unchanged, and the string result is passed back as is.
            return Invoke<IListadoService, string>(p => p.CrearFicheroModeloFPHIB(empresa, fechaDesde, fechaHasta, tipoRecargo, incluirAtrasos, rutaFPHIB));
        }

        public bool GenerarFicheroGestionDespacho(int ejercicio, string rutaFichero)
        {
            // The service's bool is returned as it is. With no try or catch here, an exception
            // from Invoke reaches the caller rather than turning into false.
            return Invoke<IListadoService, bool>(p => p.GenerarFicheroGestionDespacho(ejercicio, rutaFichero));
        }
    }
}
