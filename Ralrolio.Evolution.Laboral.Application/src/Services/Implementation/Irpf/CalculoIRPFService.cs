/*
 * Computes IRPF withholding percentages for a worker's fichas and keeps a per-ficha, per-month
 * history of each calculation. There are two entry points: the automatic run for one period and
 * the listing run over a worker's fichas for a month. Both gather payroll figures from
 * INominasService, choose the regularization causes to apply, and hand everything to the decimal
 * CalculateIRPF overload. That overload builds a year-specific calculator, loads it with the
 * worker, the ficha, an optional foral rate and the previous history record, and returns its TIPO,
 * optionally replacing the stored history for the month. Callers then set the applied rate on
 * DatosIRPF, respecting a forced rate and an agreed minimum, and persist it; centers whose payroll
 * calculation is locked are skipped.
 */
#region Using Directives

using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Delegates.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Services.Description;
using System.Windows;
using EAgenciaTributariaPresentacionIrpf = Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf;

#endregion Using Directives

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Irpf
{
    /// <summary>
    /// Service over DatosCalculoIRPF history records, mapped to and from DatosCalculoIRPFDto
    /// through the base service; EntityFromDto, BeforeDelete and NewDto adapt the base behaviour to
    /// the record's causes, ascendientes and descendientes.
    /// </summary>
    public class CalculoIRPFService
        : BaseService<DatosCalculoIRPF, DatosCalculoIRPFDto>, ICalculoIRPFService
    {
        /// <summary>
        /// Single backing delegate for OnIRPFCalculado, which combines and removes subscribers on
        /// it; it is null while nobody is subscribed, which is why CalculateIRPFAutomatico checks
        /// it before invoking.
        /// </summary>
        private NominasServiceDelegates.IRPFCalculado _getIRPFCalculadoAutomatico;
        public event NominasServiceDelegates.IRPFCalculado OnIRPFCalculado
        {
            add
            {
                _getIRPFCalculadoAutomatico += value;
            }
            remove
            {
                _getIRPFCalculadoAutomatico -= value;
            }
        }

        /// <summary>
        /// Keeps the payroll and process-lock services used by the calculation entry points; the
        /// repository, adapter, authorization manager and duplicate checker go to the base service.
        /// </summary>
        public CalculoIRPFService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker, INominasService nominasService, IBloqueoDeProcesosService bloqueoDeProcesosService,
            IAcumuladoIRPFService acumuladoIRPFService)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            NominasService = nominasService;
            BloqueoDeProcesosService = bloqueoDeProcesosService;
        }

        /// <summary>
        /// Recalculates and stores the applied IRPF rate of the worker's latest ficha for the month
        /// of periodo. When calculoFiniquito is given, the calculation runs even if the center has
        /// automatic calculation off and none is pending, and the applied rate is also written to
        /// the finiquito's ficha. recalculoPagas is only forwarded to GetDatosCalculoIRPF.
        /// </summary>
        public void CalculateIRPFAutomatico(BaseDto trabajador, DateTime periodo, CalculoFiniquitos calculoFiniquito = null, Boolean recalculoPagas = false)
        {
            // Payroll figures are requested from the first instant of the period's month.
            var primerDiaMes = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
            var ultimoDiaMes = primerDiaMes.AddMonths(1).AddDays(-1).EndOfDay();

            var trab = RepositoryFactory.GetById<Trabajador>(trabajador.Id);
            var propertyTrabajador = trab.ProjectedAs<TrabajadorDto>(TypeAdapter);

            var ficha = trab.UltimaFicha().ProjectedAs<FichaDto>(TypeAdapter);

            // Proceeds only with a latest ficha, and only when the center calculates
            // automatically, a calculation is still needed for the year, or a finiquito is being
            // calculated; a center locked for payroll calculation in the period always stops it.
            if (ficha != null &&
                (!(!GetSiCalculoAutomaticoIRPF(ficha.DatosIdentificacion.CentroTrabajo) && !EsNecesarioCalcularIRPF(periodo, trabajador.Id, ficha.Id))
                || calculoFiniquito != null) && !BloqueoDeProcesosService.EstaProcesoCalculoNominaBloqueado(ficha.DatosIdentificacion.CentroTrabajo.Id, periodo))
            {

                // Decides whether regularization causes are used. It starts true and turns false
                // for a contract still active at the start of the current month that has no
                // history record this year; these checks use DateTime.Now, not periodo.
                var tieneAlgunCalculo = true;

                if (!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja.Value > new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
                {
                    // Latest history record this year, found through GetDatosCalculoIRPFAnterior
                    // with month 12; a record of another year counts as none.
                    var datosIrpfAnterior = GetDatosCalculoIRPFAnterior(12, DateTime.Now.Year, trabajador.Id, ficha.Id);
                    if (datosIrpfAnterior == null || datosIrpfAnterior.ANYO != DateTime.Now.Year)
                    {
                        tieneAlgunCalculo = false;
                    }
                }

                // For example, an active worker with no history but with acumulados in earlier
                // months of the year still counts as having a calculation.
                tieneAlgunCalculo = tieneAlgunCalculo || TieneRetribucionesAnteriores(DateTime.Now.Month, DateTime.Now.Year, trabajador.Id);

                // Stays empty when tieneAlgunCalculo is false, so the calculator then receives no
                // causes.
                var causasAAplicar = new ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto>();

                if (tieneAlgunCalculo)
                {
                    // If no cause of the ficha is marked applied, one default is marked: Causa1
                    // when the period's previous history record had PRESVIV set and MINOPAGO above
                    // zero, otherwise Causa11. The flag is set on the ficha DTO's own collection,
                    // which then becomes the causes to apply.
                    if (ficha.DatosIrpf.CausasAAplicar.Where(c => c.IsApplied == true).Count() == 0)
                    {
                        var datoCalculo = GetDatosCalculoIRPFAnterior(periodo.Month, periodo.Year, trabajador.Id, ficha.Id);
                        var presViv = datoCalculo != null && datoCalculo.PRESVIV && datoCalculo.MINOPAGO > 0;
                        var causa = default(CausaRegularizacionImporteIrpfCalculadoDto);
                        if (presViv)
                            causa = ficha.DatosIrpf.CausasAAplicar.Where(c => c.CausaRegularizacion == CausaRegularizacion.Causa1).FirstOrDefault();
                        else
                            causa = ficha.DatosIrpf.CausasAAplicar.Where(c => c.CausaRegularizacion == CausaRegularizacion.Causa11).FirstOrDefault();

                        if (causa != null)
                            causa.IsApplied = true;
                    }
                    causasAAplicar = ficha.DatosIrpf.CausasAAplicar;
                }

                // Payroll figures from the start of the month, with the finiquito and
                // recalculoPagas passed through.
                var datosParaCalculoIRPF = NominasService.GetDatosCalculoIRPF(propertyTrabajador, primerDiaMes,
                        false, calculoFiniquito, true, recalculoPagas, false);

                // With no retributions nothing is calculated or saved, though the progress event
                // below still fires.
                if (datosParaCalculoIRPF.Retribuciones > 0)
                {
                    datosParaCalculoIRPF.PrestamoViviendaHabitual = ficha.DatosIrpf.DestinaPagosAdquisicionRehabilitacionVivienda;

                    var porcentajeAplicadoAnterior = ficha.DatosIrpf.PorcentajeAplicado;
                    // The DatosIRPF entity is loaded so the new rates are persisted on it rather
                    // than on the DTO.
                    var irpf = RepositoryFactory.GetById<DatosIRPF>(ficha.DatosIrpf.Id);
                    // guardarHistorico is true here, so the ficha's history record for this month
                    // is replaced.
                    var porcentajeIRPF = CalculateIRPF(propertyTrabajador, ficha, periodo.Month, periodo.Year,
                        datosParaCalculoIRPF, true, causasAAplicar);

                    // A forced rate is never overwritten, but UltimoPorcentajeCalculado is always
                    // updated. The agreed minimum acts as a floor. For example, with a minimum of
                    // 15 and a calculated 12.5, 15 is applied. The finiquito's ficha receives
                    // the applied rate.
                    if (!ficha.DatosIrpf.PorcentajeIrpfForzado)
                    {
                        if (irpf.PorcentajeMinimoPactado.HasValue
                            && irpf.PorcentajeMinimoPactado.Value > porcentajeIRPF)
                        {
                            irpf.PorcentajeAplicado = irpf.PorcentajeMinimoPactado.Value;

                            if (calculoFiniquito != null)
                                calculoFiniquito.CalculoNomina.Ficha.DatosIrpf.PorcentajeAplicado = irpf.PorcentajeMinimoPactado.Value;
                        }
                        else
                        {
                            irpf.PorcentajeAplicado = porcentajeIRPF;

                            if (calculoFiniquito != null)
                                calculoFiniquito.CalculoNomina.Ficha.DatosIrpf.PorcentajeAplicado = porcentajeIRPF;
                        }
                    }
                    irpf.UltimoPorcentajeCalculado = porcentajeIRPF;

                    // The entity is saved once, after both rates are set.
                    RepositoryFactory.SaveOrUpdate(irpf);

                }

                // Notifies subscribers with a message naming the worker, whenever the guarded
                // block ran, including when no retributions were found.
                if (_getIRPFCalculadoAutomatico != null)
                {
                    _getIRPFCalculadoAutomatico(string.Format("Calculando % de IRPF de {0}", trab.NombreCompleto), true);
                }
            }
        }

        /// <summary>
        /// True when the year has no earlier history record for the ficha, as found by
        /// GetDatosCalculoIRPFAnterior for month 12, or when, in the one year tested below and from
        /// month 7 on, the ficha has no history record for that month or a later one.
        /// </summary>
        private bool EsNecesarioCalcularIRPF(DateTime periodo, int trabajadorId, int fichaId)
        {
            var esNecesario = false;

            if (GetDatosCalculoIRPFAnterior(12, periodo.Year, trabajadorId, fichaId) == null)
                esNecesario = true;

            // The second test only runs when the first did not already decide.
            if (!esNecesario && periodo.Year == 2018 && periodo.Month >= 7
                && !TieneDatosCalculoIRPFConCambioLegislacion(periodo.Month, periodo.Year, trabajadorId, fichaId))
                esNecesario = true;

            return esNecesario;
        }

        #region Propiedades

        /// <summary>
        /// Gets the nominas service.
        /// </summary>
        /// <value>The nominas service.</value>
        private INominasService NominasService { get; set; }

        /// <summary>
        /// Public and settable, unlike NominasService; both calculation entry points ask it whether
        /// the center's payroll calculation is locked before calculating.
        /// </summary>
        public IBloqueoDeProcesosService BloqueoDeProcesosService { get; set; }

        #endregion Propiedades

        #region Métodos

        /// <summary>
        /// Calculates the IRPF of every ficha of the trabajador in the given period.
        /// </summary>
        /// <param name="trabajadorListDto">The trabajador list dto.</param>
        /// <returns>TrabajadorListadoDto.</returns>
        public TrabajadorListadoDto CalculateIRPF(TrabajadorListadoDto trabajadorListDto, DateTime periodo,
            bool actualizarNuevoIRPFCalculado, bool calculoIRPFConRegularizacion, ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasAAplicar)
        {
            var observaciones = string.Empty;
            // The month bounds select the fichas of the period; inside the loop they are narrowed
            // to each contract's alta and baja.
            var primerDiaMes = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
            var ultimoDiaMes = primerDiaMes.AddMonths(1).AddDays(-1).EndOfDay();

            var trab = RepositoryFactory.GetById<Trabajador>(trabajadorListDto.Id);
            var propertyTrabajador = trab.ProjectedAs<TrabajadorDto>();
            var fichas = trab.GetFichasDelPeriodo(primerDiaMes, ultimoDiaMes).Select(f => f.ProjectedAs<FichaDto>(TypeAdapter)).ToList();

            // Fichas are processed by ascending Numero. Each ficha overwrites IRPFAnterior,
            // IRPFCalculado and IRPFAplicado on the listing DTO, so the last ficha with
            // retributions decides them, while observations accumulate.
            foreach (var ficha in fichas.OrderBy(item => item.Numero))
            {
                // A failure in one ficha is appended to the observations with the ficha number,
                // and the loop goes on with the next ficha.
                try
                {
                    // A baja before month end moves the end bound to the end of that day; an alta
                    // after the start moves the start bound to the alta.
                    if (ficha.DatosContrato.FechaBaja != null && ficha.DatosContrato.FechaBaja < ultimoDiaMes)
                        ultimoDiaMes = ficha.DatosContrato.FechaBaja.Value.EndOfDay();

                    if (ficha.DatosContrato.FechaAlta != null && ficha.DatosContrato.FechaAlta > primerDiaMes)
                        primerDiaMes = ficha.DatosContrato.FechaAlta.Value;

                    // A locked center skips the ficha with an observation instead of calculating.
                    var bloqueadoNomina = BloqueoDeProcesosService.EstaProcesoCalculoNominaBloqueado(ficha.DatosIdentificacion.CentroTrabajo.Id, periodo);
                    if (!bloqueadoNomina)
                    {
                        var causasAAplicarCopia = new List<CausaRegularizacionImporteIrpfCalculadoDto>();

                        // Cause selections for this ficha are made on the list built from Clone,
                        // not on causasAAplicar itself.
                        causasAAplicarCopia = causasAAplicar.Clone().ToList();

                        // With regularization, causes the caller lists but the ficha lacks are
                        // added to the ficha DTO and to the stored DatosIRPF, keeping the caller's
                        // IsApplied; causes the ficha already has are left unchanged.
                        if (calculoIRPFConRegularizacion)
                        {
                            var isDatosCalculoIRPFActualizado = false;

                            var causasAAgregar = new List<CausaRegularizacionImporteIrpfCalculado>();
                            foreach (var causa in causasAAplicar)
                            {
                                if (!ficha.DatosIrpf.CausasAAplicar.Any(c => c.CausaRegularizacion == causa.CausaRegularizacion))
                                {
                                    var causaAgragar = new CausaRegularizacionImporteIrpfCalculado()
                                    {
                                        CausaRegularizacion = causa.CausaRegularizacion,
                                        IsApplied = causa.IsApplied
                                    };
                                    ficha.DatosIrpf.CausasAAplicar.Add(causaAgragar.ProjectedAs<CausaRegularizacionImporteIrpfCalculadoDto>(TypeAdapter));
                                    causasAAgregar.Add(causaAgragar);
                                    isDatosCalculoIRPFActualizado = true;
                                }
                            }

                            // The DatosIRPF entity is loaded and saved only when at least one
                            // cause was added.
                            if (isDatosCalculoIRPFActualizado)
                            {
                                var irpf = RepositoryFactory.GetById<DatosIRPF>(ficha.DatosIrpf.Id);
                                foreach (var causaAAgregar in causasAAgregar)
                                    irpf.CausasAAplicar.Add(causaAAgregar);

                                RepositoryFactory.SaveOrUpdate(irpf);
                            }

                            // When the caller marked no cause as applied, the ficha's own causes
                            // are used if any of them is applied; otherwise the default of the
                            // automatic run is marked on the copy: Causa1 if the previous history
                            // record shows PRESVIV with MINOPAGO above zero, else Causa11.
                            if (!causasAAplicarCopia.Any(x => x.IsApplied))
                            {
                                if (ficha.DatosIrpf.CausasAAplicar.Any(x => x.IsApplied))
                                {
                                    causasAAplicarCopia = ficha.DatosIrpf.CausasAAplicar.Clone().ToList();
                                }
                                else
                                {
                                    var datoCalculo = GetDatosCalculoIRPFAnterior(periodo.Month, periodo.Year, trab.Id, ficha.Id);
                                    var presViv = datoCalculo != null && datoCalculo.PRESVIV && datoCalculo.MINOPAGO > 0;
                                    var causa = default(CausaRegularizacionImporteIrpfCalculadoDto);
                                    if (presViv)
                                        causa = causasAAplicarCopia.Where(c => c.CausaRegularizacion == CausaRegularizacion.Causa1).FirstOrDefault();
                                    else
                                        causa = causasAAplicarCopia.Where(c => c.CausaRegularizacion == CausaRegularizacion.Causa11).FirstOrDefault();

                                    if (causa != null)
                                        causa.IsApplied = true;
                                }
                            }
                        }

                        // Unlike the automatic run, no finiquito is passed, and the comparison
                        // with the previous year's total salaries comes from the listing DTO.
                        var datosParaCalculoIRPF = NominasService.GetDatosCalculoIRPF(propertyTrabajador, primerDiaMes, trabajadorListDto.ComparacionConSalariosTotalesDelEjercicioAnterior,
                                null, true, false, false);

                        if (datosParaCalculoIRPF.Retribuciones > 0)
                        {
                            datosParaCalculoIRPF.PrestamoViviendaHabitual = ficha.DatosIrpf.DestinaPagosAdquisicionRehabilitacionVivienda;

                            var porcentajeAplicadoAnterior = ficha.DatosIrpf.PorcentajeAplicado;
                            var irpf = RepositoryFactory.GetById<DatosIRPF>(ficha.DatosIrpf.Id);

                            // History is saved only when actualizarNuevoIRPFCalculado is set, the
                            // same flag that lets the rates below be stored.
                            var porcentajeIRPF = CalculateIRPF(propertyTrabajador, ficha, periodo.Month, periodo.Year,
                                datosParaCalculoIRPF, actualizarNuevoIRPFCalculado, new ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto>(causasAAplicarCopia));


                            // An unforced rate is applied, with the agreed minimum as a floor,
                            // only when updating. A forced rate is kept, reported in the
                            // observations with two decimals, and flagged on the listing DTO.
                            if (!ficha.DatosIrpf.PorcentajeIrpfForzado)
                            {
                                if (actualizarNuevoIRPFCalculado)
                                {
                                    if (irpf.PorcentajeMinimoPactado.HasValue && irpf.PorcentajeMinimoPactado.Value > porcentajeIRPF)
                                        irpf.PorcentajeAplicado = irpf.PorcentajeMinimoPactado.Value;
                                    else
                                        irpf.PorcentajeAplicado = porcentajeIRPF;
                                }
                            }
                            else
                            {
                                trabajadorListDto.ObservacionesCalculoIRPF +=
                                    string.Format(ResourceProviderFactory.TranslateLabel("CalculateIRPFForzado"), ficha.Numero, ficha.DatosIrpf.PorcentajeAplicado.ToString("##0.00"));
                                trabajadorListDto.IRPFCalculadoForzado = true;
                            }

                            if (actualizarNuevoIRPFCalculado)
                            {
                                irpf.UltimoPorcentajeCalculado = porcentajeIRPF;
                                RepositoryFactory.SaveOrUpdate(irpf);
                            }

                            // IRPFAplicado is read from the entity, so when not updating it shows
                            // the stored applied rate rather than the new result.
                            trabajadorListDto.IRPFAnterior = porcentajeAplicadoAnterior;
                            trabajadorListDto.IRPFCalculado = porcentajeIRPF;
                            trabajadorListDto.IRPFAplicado = irpf.PorcentajeAplicado;
                        }
                        else
                        {
                            // Reached when the payroll figures show no retributions for the ficha.
                            trabajadorListDto.ObservacionesCalculoIRPF += "No se ha podido calcular el porcentaje de IRPF";
                        }

                    }
                    else
                    {
                        trabajadorListDto.ObservacionesCalculoIRPF += "No se ha podido calcular el porcentaje IRPF debido a que el centro tiene bloqueado el cálculo de nóminas";
                    }
                }
                catch (Exception e)
                {
                    trabajadorListDto.ObservacionesCalculoIRPF += string.Format("{0} {1} {2}: {3}", ResourceProviderFactory.TranslateLabel("Errores"), ResourceProviderFactory.TranslateLabel("Ficha"), ficha.Numero, e.Message);
                }
            }

            // With fichas, trailing spaces and hyphens are trimmed off the accumulated
            // observations; a worker with no fichas in the period gets the NoFichaActiva label
            // instead.
            if (fichas.Count() > 0)
            {
                trabajadorListDto.ObservacionesCalculoIRPF = trabajadorListDto.ObservacionesCalculoIRPF.Safe().TrimEnd(' ', ' ', ' ', '-', '-', '-', ' ', ' ', ' ');
            }
            else
            {
                trabajadorListDto.ObservacionesCalculoIRPF += ResourceProviderFactory.TranslateLabel("NoFichaActiva");
            }

            return trabajadorListDto;
        }

        /// <summary>
        /// Loads only the ficha's id, DatosIrpf and DatosContrato; other FichaDto members keep
        /// their defaults. Returns null when the id is not found.
        /// </summary>
        public FichaDto GetFicha(int idFicha)
        {
            var ficha = RepositoryFactory.GetAll<Ficha>().Where(f => f.Id == idFicha).Select(f =>
                    new
                    {
                        Id = f.Id,
                        DatosIrpf = f.DatosIrpf,
                        DatosContrato = f.DatosContrato,
                    }
                ).FirstOrDefault();

            if (ficha == null)
                return null;

            var fichaDto = new FichaDto
            {
                Id = ficha.Id,
                DatosIrpf = ficha.DatosIrpf.ProjectedAs<DatosIRPFDto>(TypeAdapter),
                DatosContrato = ficha.DatosContrato.ProjectedAs<DatosContratoDto>(TypeAdapter)
            };

            return fichaDto;
        }

        /// <summary>
        /// Follows the worker's Empresa to its Empresa and maps it; null when the worker or the
        /// company is not found.
        /// </summary>
        public EmpresaDto GetEmpresaDeTrabajador(int idTrabajador)
        {
            var empresa = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Id == idTrabajador).Select(
                t => t.Empresa.Empresa).FirstOrDefault();

            return empresa == null ? null : empresa.ProjectedAs<EmpresaDto>(TypeAdapter);
        }

        /// <summary>
        /// Calculates the IRPF.
        /// </summary>
        /// <param name="trabajador">The trabajador.</param>
        /// <param name="ficha">The ficha.</param>
        /// <param name="mes">The mes.</param>
        /// <param name="anyo">The anyo.</param>
        /// <param name="datosParaCalculoIRPF">The nomina.</param>
        /// <param name="guardarHistorico">if set to <c>true</c> [guardar historico].</param>
        /// <returns>System.Decimal.</returns>
        public decimal CalculateIRPF(TrabajadorDto trabajador, FichaDto ficha, int mes,
           int anyo, DatosParaCalculoIRPF datosParaCalculoIRPF, Boolean guardarHistorico = false,
           ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasAAplicar = null)
        {
            // The empty history entity for the year and month is what GetCalculador projects into
            // the calculator, so the calculator starts from the entity's defaults.
            var historicoDCI = DatosCalculoIRPFFactory.CreateDatosCalculoIRPF(anyo, mes);
            // Null when the center has no tax agency configured; the calculator then receives no
            // foral rate.
            var porcentajeIRPFForal = GetPorcentajeIRPFForalPorAgenciaTributaria(ficha, anyo);
            var datosCalculador = GetCalculador(ficha, mes, anyo, historicoDCI);
            var datosCalculoIRPFAnterior = GetDatosCalculoIRPFAnterior(mes, anyo, trabajador.Id, ficha.Id);
            // The housing-loan flag is taken from the ficha here, whatever the caller set.
            datosParaCalculoIRPF.PrestamoViviendaHabitual = ficha.DatosIrpf.DestinaPagosAdquisicionRehabilitacionVivienda;
            datosCalculador.CargaTrabajador(trabajador, ficha, datosParaCalculoIRPF, porcentajeIRPFForal, datosCalculoIRPFAnterior, causasAAplicar);

            // Calculates on the data loaded just above; TIPO, the cause values and the notes are
            // read only after this call.
            datosCalculador.GenerarCalculos();

            // When the ficha's subclave reduction percentage equals the calculated TIPO, a note
            // records the clave and subclave codes.
            if (ficha.DatosIrpf.SubClavePercepcionIrpf != null && ficha.DatosIrpf.SubClavePercepcionIrpf.PorcentajeReduccion == datosCalculador.GetTIPO)
                datosCalculador.SetNotas(string.Format("Clave {0}, subclave {1}", ficha.DatosIrpf.ClavePercepcionIrpf.Codigo, ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo));

            historicoDCI = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<DatosCalculoIRPF, IDatosCalculoIRPFDto>(historicoDCI, datosCalculador, false);
            // GetValorCausas is read by position: Causa1 takes causas[0], Causa2 causas[1], and so
            // on up to Causa11 with causas[10]. A cause of any other kind keeps its flag.
            var causas = datosCalculador.GetValorCausas();

            foreach (var causa in datosCalculador.GetCausasRegularizacion())
            {
                if(causa.CausaRegularizacion == CausaRegularizacion.Causa1)
                {
                    causa.IsApplied = causas[0];
                }else if (causa.CausaRegularizacion == CausaRegularizacion.Causa2)
                {
                    causa.IsApplied = causas[1];
                }else if (causa.CausaRegularizacion == CausaRegularizacion.Causa3)
                {
                    causa.IsApplied = causas[2];
                }else if (causa.CausaRegularizacion == CausaRegularizacion.Causa4)
                {
                    causa.IsApplied = causas[3];
                }
                else if (causa.CausaRegularizacion == CausaRegularizacion.Causa5)
                {
                    causa.IsApplied = causas[4];
                }
                else if (causa.CausaRegularizacion == CausaRegularizacion.Causa6)
                {
                    causa.IsApplied = causas[5];
                }
                else if (causa.CausaRegularizacion == CausaRegularizacion.Causa7)
                {
                    causa.IsApplied = causas[6];
                }
                else if (causa.CausaRegularizacion == CausaRegularizacion.Causa8)
                {
                    causa.IsApplied = causas[7];
                }
                else if (causa.CausaRegularizacion == CausaRegularizacion.Causa9)
                {
                    causa.IsApplied = causas[8];
                }
                else if (causa.CausaRegularizacion == CausaRegularizacion.Causa10)
                {
                    causa.IsApplied = causas[9];
                }
                else if (causa.CausaRegularizacion == CausaRegularizacion.Causa11)
                {
                    causa.IsApplied = causas[10];
                }
            }

            // Year and month are set on the calculator before it can be saved as history.
            datosCalculador.SetANYO(anyo);
            datosCalculador.SetMes(mes);

            // Any history record of this ficha for the same year and month is deleted first, so
            // this path leaves a single record for the month.
            if (guardarHistorico)
            {
                var dcis = RepositoryFactory.GetAll<DatosCalculoIRPF>().Where(x => x.ANYO == anyo && x.Mes == mes && x.IdFicha == ficha.Id);
                Delete(dcis);

                // The calculator is saved as the base DatosCalculoIRPFDto, with the twelve monthly
                // salaries from the payroll figures copied onto it.
                var dcit = datosCalculador as DatosCalculoIRPFDto;
                dcit.SalarioEnero = datosParaCalculoIRPF.SalarioEnero;
                dcit.SalarioFebrero = datosParaCalculoIRPF.SalarioFebrero;
                dcit.SalarioMarzo = datosParaCalculoIRPF.SalarioMarzo;
                dcit.SalarioAbril = datosParaCalculoIRPF.SalarioAbril;
                dcit.SalarioMayo = datosParaCalculoIRPF.SalarioMayo;
                dcit.SalarioJunio = datosParaCalculoIRPF.SalarioJunio;
                dcit.SalarioJulio = datosParaCalculoIRPF.SalarioJulio;
                dcit.SalarioAgosto = datosParaCalculoIRPF.SalarioAgosto;
                dcit.SalarioSeptiembre = datosParaCalculoIRPF.SalarioSeptiembre;
                dcit.SalarioOctubre = datosParaCalculoIRPF.SalarioOctubre;
                dcit.SalarioNoviembre = datosParaCalculoIRPF.SalarioNoviembre;
                dcit.SalarioDiciembre = datosParaCalculoIRPF.SalarioDiciembre;

                SaveOrUpdate(dcit);
            }

            // The returned rate is the calculator's TIPO, before any forced rate or agreed minimum
            // that callers apply.
            return datosCalculador.GetTIPO;
        }

        /// <summary>
        /// Gets the calculador.
        /// </summary>
        /// <param name="ficha">The ficha.</param>
        /// <param name="mes">The mes.</param>
        /// <param name="anyo">The anyo.</param>
        /// <param name="historicoDCI">The historico DCI.</param>
        /// <returns>IDatosCalculoIRPFDto.</returns>
        /// <exception cref="System.Exception">Sin cálculo IRPF para el año indicado</exception>
        private IDatosCalculoIRPFDto GetCalculador(FichaDto ficha, int mes, int anyo, DatosCalculoIRPF historicoDCI)
        {
            IDatosCalculoIRPFDto datosCalculador = null;
            // Each supported year projects the empty history entity into the DTO carrying that
            // year's rules. Two years are split: one at month 7, where a contract ended on or
            // before a fixed day of that month keeps the earlier rules, and one at month 11, so
            // month 10 there uses the earlier DTO. Any other year throws with the
            // SinCalculoIRPFParaElAnyoIndicado label, which every calculation path then meets.
            switch (anyo)
            {
                case 2014:
                case 2015:
                case 2016:
                case 2017:
                    datosCalculador = historicoDCI.ProjectedAs<DatosCalculoIRPFDto>(TypeAdapter);
                    break;

                case 2018:
                    if (mes < 7)
                        datosCalculador = historicoDCI.ProjectedAs<DatosCalculoIRPF20180101Dto>(TypeAdapter);
                    else if (ficha.DatosContrato.FechaBaja.HasValue && ficha.DatosContrato.FechaBaja.Value.StartOfDay() <= new DateTime(2018, 07, 04))
                        datosCalculador = historicoDCI.ProjectedAs<DatosCalculoIRPF20180101Dto>(TypeAdapter);
                    else
                        datosCalculador = historicoDCI.ProjectedAs<DatosCalculoIRPF20180705Dto>(TypeAdapter);
                    break;

                case 2019:
                case 2020:
                    datosCalculador = historicoDCI.ProjectedAs<DatosCalculoIRPF20190101Dto>(TypeAdapter);
                    break;

                case 2021:
                    if (mes < 11)
                        datosCalculador = historicoDCI.ProjectedAs<DatosCalculoIRPF20210101Dto>(TypeAdapter);
                    else
                        datosCalculador = historicoDCI.ProjectedAs<DatosCalculoIRPF20211021Dto>(TypeAdapter);
                    break;

                default:
                    throw new Exception(ResourceProviderFactory.TranslateLabel("SinCalculoIRPFParaElAnyoIndicado"));
            }
            return datosCalculador;
        }

        /// <summary>
        /// Gets an indicador de calculo automatico del IRPF en centro o no.
        /// </summary>
        /// <param name="centro">El centro del trabajador.</param>
        /// <returns>Boolean.</returns>
        public Boolean GetSiCalculoAutomaticoIRPF(TrabajadorCentroDto centro)
        {
            // Reads the center's automatic-calculation flag; a center that is not found yields
            // false through FirstOrDefault.
            var siCalculoAutomaticoIRPF = RepositoryFactory.GetAll<Centro>()
                .Where(c => c.Id == centro.Id)
                .Select(c => c.ConfiguracionIrpf.CalculoAutomatico);

            return siCalculoAutomaticoIRPF.FirstOrDefault();
        }

        /// <summary>
        /// Gets the datos calculo IRPF anterior.
        /// </summary>
        /// <param name="mes">The mes.</param>
        /// <param name="anyo">The anyo.</param>
        /// <param name="trabajadorId">The trabajador id.</param>
        /// <param name="fichaId">The ficha id.</param>
        /// <returns>DatosCalculoIRPFDto.</returns>
        public DatosCalculoIRPFDto GetDatosCalculoIRPFAnterior(int mes, int anyo, int trabajadorId, int fichaId)
        {
            // Finds the history record a calculation starts from, or null when the worker or a
            // record is missing. Candidates are records of the year, with Mes up to mes, for the
            // worker's fichas active in that month.
            var fechaInicio = new DateTime(anyo, mes, 1);
            var fechaFinal = fechaInicio.EndOfMonth();

            var trabajador = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Id == trabajadorId).FirstOrDefault();

            if (trabajador == null)
            {
                return null;
            }

            // Fichas come from the month of mes, so fichaId only decides which records are
            // excluded below.
            var idsFichas = trabajador.GetFichasDelPeriodo(fechaInicio, fechaFinal).Select(x => x.Id).ToList();

            var hcidList = RepositoryFactory.GetAll<DatosCalculoIRPF>().Where(d =>
                            idsFichas.Contains(d.IdFicha) && d.ANYO == anyo && d.Mes <= mes).OrderByDescending(x => x.IdFicha).ThenByDescending(d => d.Mes).ToList();
            var hcid = default(DatosCalculoIRPF);
            if (hcidList != null && hcidList.Count > 0)
            {
                // With several fichas in the month, a record of another ficha wins, highest
                // IdFicha first, then highest month and id, and it may be from the current month.
                // With one ficha, only earlier months count: records for months 3 and 5 with mes 5
                // give month 3.
                if (idsFichas.Count > 1)
                    hcid = hcidList.Where(x => x.IdFicha != fichaId).OrderByDescending(x => x.IdFicha).ThenByDescending(d => d.Mes).ThenByDescending(x => x.Id).FirstOrDefault();
                else
                    hcid = hcidList.Where(x => x.Mes < mes).OrderByDescending(x => x.Mes).ThenByDescending(x => x.Id).FirstOrDefault();
            }

            return hcid != null ? hcid.ProjectedAs<DatosCalculoIRPFDto>(TypeAdapter) : null;
        }

        /// <summary>
        /// True when the ficha has a history record for exactly that year and month.
        /// </summary>
        public Boolean TieneDatosCalculoIRPFMesActual(int mes, int anyo, int trabajadorId, int fichaId)
        {
            var datosAnterior = RepositoryFactory.GetAll<DatosCalculoIRPF>().Where(d => d.IdFicha == fichaId && d.ANYO == anyo && d.Mes == mes).Count();
            return datosAnterior > 0;
        }

        /// <summary>
        /// True when the ficha has a history record for that year at month mes or later.
        /// </summary>
        public Boolean TieneDatosCalculoIRPFConCambioLegislacion(int mes, int anyo, int trabajadorId, int fichaId)
        {
            var datosAnterior = RepositoryFactory.GetAll<DatosCalculoIRPF>().Where(d => d.IdFicha == fichaId && d.ANYO == anyo && d.Mes >= mes).Count();
            return datosAnterior > 0;
        }

        /// <summary>
        /// Sums six nullable amounts, null counted as zero, over the worker's acumulados of the
        /// year in months before mes that have an IdOriginal. For example, one acumulado with
        /// Retribuciones 1000 and the rest null gives 1000, so true; amounts netting to zero or
        /// less give false.
        /// </summary>
        public Boolean TieneRetribucionesAnteriores(int mes, int ejercicio, int trabajadorId)
        {
            var tieneRetribuciones = false;
            var acumulados = RepositoryFactory
                .GetAll<AcumuladoIRPF>()
                .Where(ac => (ac.Anyo == ejercicio & ac.Mes < mes && ac.IdTrabajador == trabajadorId && ac.IdOriginal != null));

            decimal retribuciones = 0;
            if (acumulados != null && acumulados.Count() > 0)
            {
                foreach (var acum in acumulados)
                {
                    retribuciones = retribuciones + (acum.Retribuciones != null ? acum.Retribuciones.Value : 0) + (acum.PagasExtraPercepcionesDinerarias != null ? acum.PagasExtraPercepcionesDinerarias.Value : 0) + (acum.ILTPercepcionesDinerarias != null ? acum.ILTPercepcionesDinerarias.Value : 0) + (acum.ValoracionEnEspecie != null ? acum.ValoracionEnEspecie.Value : 0) + (acum.ILTValoracionPercepcionesEnEspecie != null ? acum.ILTValoracionPercepcionesEnEspecie.Value : 0) + (acum.AtrasosActualPercepcionesDinerarias != null ? acum.AtrasosActualPercepcionesDinerarias.Value : 0);
                }
            }

            tieneRetribuciones = retribuciones > 0;

            return tieneRetribuciones;
        }

        /// <summary>
        /// Same test as TieneDatosCalculoIRPFMesActual, keyed only by ficha, year and month.
        /// </summary>
        public Boolean ImporteIrpfYaCalculado(int mes, int anyo, int fichaId)
        {
            var datosCalculoImporte = RepositoryFactory.GetAll<DatosCalculoIRPF>().Where(d => d.IdFicha == fichaId && d.ANYO == anyo && d.Mes == mes).Count();
            return datosCalculoImporte > 0;
        }

        /// <summary>
        /// Gets the porcentaje IRPF foral por el código postal del domicilio social.
        /// </summary>
        /// <param name="ficha">The ficha.</param>
        /// <param name="anyo">The anyo.</param>
        /// <returns>PorcentajeIRPF.</returns>
        private PorcentajeIRPF GetPorcentajeIRPFForalPorCodigoPostalDeDomicilioSocial(FichaDto ficha, int anyo)
        {
            // Takes the postal code of the center's domicile whose DomicilioSocial id is SOC and
            // matches its first two characters against four prefixes, each tied to a
            // DiputacionEnum value. The first rate row of that diputación for the year is
            // returned; null when no prefix matches or no row exists.
            var codigoPostalDomicilioSocial =
                        (from c in RepositoryFactory.GetAll<Centro>()
                         where c.Id == ficha.DatosIdentificacion.CentroTrabajo.Id
                         from d in c.Domicilios.Where(d => d.DomicilioSocial.Id == "SOC")
                         select d.CodigoPostal).FirstOrDefault();

            var porcentajeIRPFFORAL = default(PorcentajeIRPF);
            if (codigoPostalDomicilioSocial.StartsWith("01"))
                porcentajeIRPFFORAL = RepositoryFactory.GetAll<PorcentajeIRPF>().Where(p => p.Anyo == anyo
                    && p.Diputacion == DiputacionEnum.VI).FirstOrDefault();
            else if (codigoPostalDomicilioSocial.StartsWith("20"))
                porcentajeIRPFFORAL = RepositoryFactory.GetAll<PorcentajeIRPF>().Where(p => p.Anyo == anyo
                    && p.Diputacion == DiputacionEnum.Gipuzkoa).FirstOrDefault();
            else if (codigoPostalDomicilioSocial.StartsWith("48"))
                porcentajeIRPFFORAL = RepositoryFactory.GetAll<PorcentajeIRPF>().Where(p => p.Anyo == anyo
                    && p.Diputacion == DiputacionEnum.Bizkaia).FirstOrDefault();
            else if (codigoPostalDomicilioSocial.StartsWith("31"))
                porcentajeIRPFFORAL = RepositoryFactory.GetAll<PorcentajeIRPF>().Where(p => p.Anyo == anyo
                    && p.Diputacion == DiputacionEnum.NA).FirstOrDefault();

            return porcentajeIRPFFORAL;
        }

        private PorcentajeIRPF GetPorcentajeIRPFForalPorAgenciaTributaria(FichaDto ficha, int anyo)
        {
            // The center is loaded into memory before its ConfiguracionIrpf is read.
            var configuracionIrpf = RepositoryFactory.GetAll<Centro>()
                    .Where(c => c.Id == ficha.DatosIdentificacion.CentroTrabajo.Id).ToList()
                    .Select(c => c.ConfiguracionIrpf).FirstOrDefault();

            var agenciaTributaria = configuracionIrpf == null ? null : configuracionIrpf.AgenciaTributariaPresentacionIrpf;

            // No configuration, no agency, or the None agency means no foral rate, and the null
            // return is what the calculator receives.
            if (configuracionIrpf == null || agenciaTributaria == null || agenciaTributaria.Value == EAgenciaTributariaPresentacionIrpf.None)
                return null;

            // Each of four agency values maps to one DiputacionEnum, and the first rate row of
            // that diputación for the year is used; any other agency value also returns null.
            var porcentajeIRPFFORAL = default(PorcentajeIRPF);
            if (agenciaTributaria.Value == EAgenciaTributariaPresentacionIrpf.Alava)
                porcentajeIRPFFORAL = RepositoryFactory.GetAll<PorcentajeIRPF>().Where(p => p.Anyo == anyo
                    && p.Diputacion == DiputacionEnum.VI).FirstOrDefault();
            else if (agenciaTributaria.Value == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                porcentajeIRPFFORAL = RepositoryFactory.GetAll<PorcentajeIRPF>().Where(p => p.Anyo == anyo
                    && p.Diputacion == DiputacionEnum.Gipuzkoa).FirstOrDefault();
            else if (agenciaTributaria.Value == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                porcentajeIRPFFORAL = RepositoryFactory.GetAll<PorcentajeIRPF>().Where(p => p.Anyo == anyo
                    && p.Diputacion == DiputacionEnum.Bizkaia).FirstOrDefault();
            else if (agenciaTributaria.Value == EAgenciaTributariaPresentacionIrpf.Navarra)
                porcentajeIRPFFORAL = RepositoryFactory.GetAll<PorcentajeIRPF>().Where(p => p.Anyo == anyo
                    && p.Diputacion == DiputacionEnum.NA).FirstOrDefault();

            return porcentajeIRPFFORAL;
        }

        /// <summary>
        /// A null or empty query does nothing.
        /// </summary>
        public void Delete(IQueryable<DatosCalculoIRPF> datosCalculoIrpfs)
        {
            if (datosCalculoIrpfs != null && datosCalculoIrpfs.Count() > 0)
            {
                // Ids are gathered into a list before any deletion, so the query is not being
                // enumerated while its rows are removed one by one through Delete(id).
                var listOfIds = datosCalculoIrpfs.Select(d => d.Id).ToList();

                foreach (var id in listOfIds)
                {
                    Delete(id);
                }
            }
        }

        /// <summary>
        /// Deletes the record's descendientes, ascendientes and regularization cause rows, all
        /// reached from the entity loaded by GetEntityById.
        /// </summary>
        public override void BeforeDelete(int entityId)
        {
            var dci = GetEntityById(entityId);

            RepositoryFactory.DeleteRange(dci.DESCENDIENTES);
            RepositoryFactory.DeleteRange(dci.ASCENDIENTES);
            RepositoryFactory.DeleteRange(dci.CausasRegularizacion);
        }
        #endregion Métodos

        public override DatosCalculoIRPF EntityFromDto(DatosCalculoIRPFDto dto)
        {
            // Starts from a new factory record for the DTO's year and month 1, then copies the
            // DTO's values over it.
            var entity = DatosCalculoIRPFFactory.CreateDatosCalculoIRPF(dto.ANYO, 1);
            entity = entity.CopyPropertyValuesFromDto(dto);
            // The cause list is rebuilt, not merged: one entry each for Causa1 to Causa11, its
            // IsApplied taken from the matching CAUSA flag copied from the DTO.
            entity.CausasRegularizacion = new List<CausaRegularizacionImporteIrpfCalculado>();
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa1,
                IsApplied = entity.CAUSA1
            });
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa2,
                IsApplied = entity.CAUSA2
            });
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa3,
                IsApplied = entity.CAUSA3
            });
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa4,
                IsApplied = entity.CAUSA4
            });
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa5,
                IsApplied = entity.CAUSA5
            });
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa6,
                IsApplied = entity.CAUSA6
            });
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa7,
                IsApplied = entity.CAUSA7
            });
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa8,
                IsApplied = entity.CAUSA8
            });
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa9,
                IsApplied = entity.CAUSA9
            });
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa10,
                IsApplied = entity.CAUSA10
            });
            entity.CausasRegularizacion.Add(new CausaRegularizacionImporteIrpfCalculado()
            {
                CausaRegularizacion = CausaRegularizacion.Causa11,
                IsApplied = entity.CAUSA11
            });

            // Ascendientes and descendientes are mapped only when the DTO carries them, through
            // the factory creators and the entity's add methods.
            if (dto.ASCENDIENTES != null)
                EntitiesFromDtos(entity.ASCENDIENTES, dto.ASCENDIENTES, DatosCalculoIRPFFactory.CreateAscendiente, entity.AddAscendiente, false);
            if (dto.DESCENDIENTES != null)
                EntitiesFromDtos(entity.DESCENDIENTES, dto.DESCENDIENTES, DatosCalculoIRPFFactory.CreateDescendiente, entity.AddDescendiente, false);
            return entity;
        }

        public override DatosCalculoIRPFDto NewDto()
        {
            // A new default record from the factory, projected as the DTO.
            return DatosCalculoIRPFFactory.CreateDatosCalculoIRPF().ProjectedAs<DatosCalculoIRPFDto>();
        }
    }
}
