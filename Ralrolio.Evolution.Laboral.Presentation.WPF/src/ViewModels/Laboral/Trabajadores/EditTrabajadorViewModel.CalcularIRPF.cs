/*
 * Works out whether the selected ficha needs its IRPF percentage recalculated, and runs that
 * recalculation either from a pending-change message or at the user's request.
 * EsNecesarioCalcularIRPF returns a label, which is empty when nothing needs recalculating. The
 * CalcularIRPF(string, ...) overload takes that label and either runs automatically or asks for
 * confirmation. The parameterless CalcularIRPF asks the user to save and to pick a period. Both
 * then delegate to CalcularIRPF(DateTime, bool, ...), which waits out any save, adjusts the
 * regularisation causes, calculates, saves and resets changes. The CalculandoIRPF flag is the
 * shared reentrancy guard, and the guardando flag is polled so data is not read while a save is
 * running.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Modales;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Views.Controls;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>,
        IEditTrabajadorViewModel,
        IEditPermissionRestriction,
        IHandle<DuplicateDtoMessage>,
        IHandle<ContextualMenuSelectedItemMessage>,
        IHandle<CrearSalariosTramitacionMessage>,
        IHandle<SelectedEmpresaChanged>,
        IHandle<DeudaFinalizadaMessage>,
        IHandle<Liquidacion>,
        IHandle<UpdateDtoMessage>
        
    {
        #region Métodos privados

        /// <summary>
        /// Comprueba si hay que calcular el IRPF
        /// </summary>
        private String EsNecesarioCalcularIRPF()
        {
            // An empty message means no recalculation is needed. Each later check runs only while
            // the message is still empty, so the first reason found wins and the January check
            // takes precedence.
            string message = string.Empty;
            // The checks run only when there is no termination date or the termination falls in a
            // later month than today. Example: today 15 March with FechaBaja 10 April gives 1
            // March < 1 April, so the checks run; with FechaBaja 20 March, 1 March < 1 March is
            // false and an empty string is returned.
            if (SelectedFicha.DatosContrato.FechaBaja == null ||
                (SelectedFicha.DatosContrato.FechaBaja != null &&
                new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) <
                 SelectedFicha.DatosContrato.FechaBaja.Value.StartOfMonth()))
            {
                // A forced percentage skips every check below, so this method never asks to
                // recalculate a forced IRPF.
                if (!SelectedFicha.DatosIrpf.PorcentajeIrpfForzado)
                {
                    #region Cálculo IRPF Enero


                    if ((SelectedFicha.DatosContrato.FechaBaja == null || SelectedFicha.DatosContrato.FechaBaja > new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)))
                    {
                        // The previous calculation data is looked up with the constant 12 and the
                        // current year. A missing result, or one whose ANYO is another year,
                        // produces the January message.
                        var calculoIRPF = CalculoIRPFService.GetDatosCalculoIRPFAnterior(12, DateTime.Now.Year, SelectedItem.Id, SelectedFicha.Id);

                        if (calculoIRPF == null || calculoIRPF.ANYO != DateTime.Now.Year)
                        {
                            // CalcularIRPF(string, ...) compares against this exact label to start
                            // with calculadoConAnterior set to false, so returning a different
                            // label here changes how the calculation is run.
                            message = Labels.ConceptoSalarialModificadoRecalcularIRPFEnero;
                        }
                    }

                    #endregion

                    #region Cálculo IRPF anual


                    // Each following block checks one section of the ficha for pending edits, via
                    // HasChanges or HasChangesWithAggregates. A null section is simply skipped.
                    if (string.IsNullOrEmpty(message))
                    {
                        if (SelectedFicha.DatosConceptosSalariales != null)
                        {
                            if (SelectedFicha.DatosConceptosSalariales.HasChanges || SelectedFicha.DatosConceptosSalariales.HasChangesWithAggregates)
                            {
                                message = Labels.ConceptoSalarialModificadoRecalcularIRPF;
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(message))
                    {
                        if (SelectedFicha.Variaciones != null)
                        {
                            // A pending change on any single variation entry is enough.
                            if (SelectedFicha.Variaciones.Any(x => x.HasChanges || x.HasChangesWithAggregates))
                            {
                                message = Labels.ConceptoSalarialModificadoRecalcularIRPF;
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(message))
                    {
                        if (SelectedFicha.DatosContrato != null)
                        {
                            // Edits to the contract data and edits to the IRPF data both lead to
                            // the same message.
                            if (SelectedFicha.DatosContrato.HasChanges || SelectedFicha.DatosContrato.HasChangesWithAggregates || SelectedFicha.DatosIrpf.HasChanges || SelectedFicha.DatosIrpf.HasChangesWithAggregates)
                            {
                                message = Labels.ConceptoSalarialModificadoRecalcularIRPF;
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(message))
                    {
                        if (SelectedFicha.PagasExtra != null)
                        {
                            // For extra pays only HasChangesWithAggregates is examined, not
                            // HasChanges.
                            if (SelectedFicha.PagasExtra.Any(x => x.HasChangesWithAggregates))
                            {
                                message = Labels.ConceptoSalarialModificadoRecalcularIRPF;
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(message))
                    {
                        // This is a hard-coded set of year and month windows, and one of them also
                        // requires both the Ceuta/Melilla residence flag and the La Palma income
                        // flag. Inside a window, the message is set only when the service reports
                        // no calculation for the current month and year that accounts for the
                        // legislative change.
                        if ((DateTime.Now.Year == 2018 && DateTime.Now.Month >= 7) || (DateTime.Now.Year == 2021 && DateTime.Now.Month >= 11) || (DateTime.Now.Year == 2023 && DateTime.Now.Month >= 2) || (DateTime.Now.Year == 2024 && DateTime.Now.Month >= 2) || (DateTime.Now.Year == 2024 && DateTime.Now.Month >= 7) || (DateTime.Now.Year == 2025 && (DateTime.Now.Month == 12 && SelectedFicha.DatosIrpf.ResidenciaHabitualCeutaMelilla && SelectedFicha.DatosIrpf.RendimientosLaPalma)))
                        {
                            if (!CalculoIRPFService.TieneDatosCalculoIRPFConCambioLegislacion(DateTime.Now.Month, DateTime.Now.Year, SelectedItem.Id, SelectedFicha.Id))
                            {
                                message = Labels.CalculoIRPFModificadoRecalcularIRPF;
                            }
                        }
                    }

                    #endregion
                }
            }

            // Returns either an empty string or one of three labels: the January one, the
            // concept-changed one, or the legislation-changed one.
            return message;

        }

        /// <summary>
        /// Abre la ventana de cálculo del IRPF
        /// </summary>
        /// <param name="mensaje"></param>
        private void CalcularIRPF(string mensaje, DateTime? periodo = null,bool recalculoPagas = false)
        {
            try
            {
                // When a calculation is already running, this call does nothing at all.
                if (CalculandoIRPF)
                    return;

                //Valor para saber si se calculó el IRPF la vez anterior
                bool calculadoConAnterior = true;
                // The January label means no calculation exists for this year, so the calculation
                // starts out without the previous-data regularisation.
                if (mensaje == Labels.ConceptoSalarialModificadoRecalcularIRPFEnero)
                {
                    calculadoConAnterior = false;
                }

                // An empty message, which is what EsNecesarioCalcularIRPF returns when nothing
                // changed, ends the call here.
                if (!String.IsNullOrEmpty(mensaje))
                {
                    // For work centres with automatic calculation, the confirmation box is never
                    // shown because of short-circuit evaluation. Otherwise the user must accept
                    // the message before anything runs.
                    if (CalculoIRPFService.GetSiCalculoAutomaticoIRPF(selectedFicha.DatosIdentificacion.CentroTrabajo) || DisplayMessagesHelper.ShowConfirmationBox(string.Empty, mensaje))
                    {
                        CalculandoIRPF = true;
                        try
                        {
                            //La primera vez que se calcula el IRPF esta variable vale falso
                            //Por lo que se calcula con la regularización de diferencias
                            //anteriores para la ficha, en el caso de que esos cálculos estén asignados a la ficha
                            calculadoConAnterior = calculadoConAnterior || CalculoIRPFService.TieneRetribucionesAnteriores(DateTime.Now.Month, DateTime.Now.Year, SelectedItem.Id);

                            // The period defaults to now, and mostrarResultado stays false. The
                            // result window therefore appears only for centres without automatic
                            // calculation.
                            CalcularIRPF(!periodo.HasValue ? DateTime.Now : periodo.Value, calculadoConAnterior, recalculoPagas: recalculoPagas);
                        }
                        catch (FichaSinContratoException ex)
                        {
                            // A ficha without a contract is reported as a warning. The finally
                            // block clears the flag in every case.
                            ErrorHandler.HandleError(Dialogs.FichaSinContrato, Dialogs.Warning, ex, true);
                        }
                        finally
                        {
                            CalculandoIRPF = false;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception ends the call with the flag cleared and no message shown.
                CalculandoIRPF = false;
            }
        }

        /// <summary>
        /// Abre la ventana de cálculo del IRPF
        /// </summary>
        private void CalcularIRPF()
        {
            // The flag is set before any dialog opens, so message-driven calls are ignored
            // meanwhile. Every early return below clears it again.
            CalculandoIRPF = true;
            //Si no hay ninguna ficha seleccionada no debe hacer el cálculo de IRPF
            if (SelectedFicha == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.DebeSeleccionarUnaFicha, MessageBoxImage.Stop);
                CalculandoIRPF = false;
                return;
            }

            bool calcular = true;

            // Pending edits on the worker or the ficha lead to a prompt to save first. Declining
            // cancels the whole calculation.
            if (SelectedItem.HasChanges || SelectedFicha.HayCambios())
            {
                calcular = DisplayMessagesHelper.ShowConfirmationBox(string.Empty,
                    Labels.DeseaGuardarAntesDeCalcularIRPF);

                if (calcular)
                {

                    // The core overload also polls guardando before reading data, so the save
                    // started here finishes before the calculation reads anything.
                    SaveFicha();
                }
            }

            if (!calcular)
            {
                CalculandoIRPF = false;
                return;
            }

            //Seleccionamos el periodo
            var periodo = SelectDateRange(null);

            // A cancelled period dialog or a failed licence check for the chosen year ends the
            // call silently.
            if (periodo == null || !GestionLicenciaHelper.ComprobarLicencia(periodo.Periodo.Year, ModuloEnum.LOPD))
            {
                CalculandoIRPF = false;
                return;
            }


            // From here on, the chosen period is used both for the block check and for the
            // calculation.
            DateTime periodoNominaBloqueo = periodo.Periodo;

            try
            {

            //Comprobaremos el procesoBloqueado que este centro puede estar más adelante
            if (BloqueoDeProcesosService.EstaProcesoCalculoNominaBloqueado(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id, periodoNominaBloqueo))
            {
                // A centre blocked for the chosen period gets a warning, and no calculation is
                // made.
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.CentroBloqueadoParaRealizarCalculoIRPF, MessageBoxImage.Warning);
                CalculandoIRPF = false;
                return;
            }


            bool calculadoConAnterior = true;
            // This is the same first-calculation-of-the-year test as in EsNecesarioCalcularIRPF,
            // but it uses the chosen period instead of today. Example: period May of year Y with
            // no stored data for Y gives false here. TieneRetribucionesAnteriores can still turn
            // it back to true.
            if (!SelectedFicha.DatosContrato.FechaBaja.HasValue || SelectedFicha.DatosContrato.FechaBaja.Value > new DateTime(periodoNominaBloqueo.Year, periodoNominaBloqueo.Month, 1))
            {
                var calculoIRPF = CalculoIRPFService.GetDatosCalculoIRPFAnterior(12, periodoNominaBloqueo.Year, SelectedItem.Id, SelectedFicha.Id);

                if (calculoIRPF == null || calculoIRPF.ANYO != periodoNominaBloqueo.Year)
                {
                    calculadoConAnterior = false;
                }
            }

            //La primera vez que se calcula el IRPF esta variable vale falso
            //Por lo que se calcula con la regularización de diferencias
            //anteriores para la ficha, en el caso de que esos cálculos estén asignados a la ficha
            calculadoConAnterior = calculadoConAnterior || CalculoIRPFService.TieneRetribucionesAnteriores(periodoNominaBloqueo.Month, periodoNominaBloqueo.Year, SelectedItem.Id);

                // mostrarResultado is true here, so a user-requested calculation always shows the
                // result window, even for centres with automatic calculation.
                CalcularIRPF(periodoNominaBloqueo, calculadoConAnterior, true);
            }
            catch (FichaSinContratoException ex)
            {
                ErrorHandler.HandleError(Dialogs.FichaSinContrato, Dialogs.Warning, ex, true);
            }

            CalculandoIRPF = false;
        }

        /// <summary>
        /// Abre la ventana de cálculo de IRPF y ejecuta el proceso de cálculo
        /// </summary>
        private decimal CalcularIRPF(DateTime periodo, bool incluirCausas, bool mostrarResultado = false, bool recalculoPagas = false)
        {
            //Comprobamos que se está guardando.
            while (guardando)
            {
                // Sleep(0) gives up the time slice while polling, until the save in progress
                // clears guardando.
                Thread.Sleep(0);
            }

            bool calculadoCorrectamente = false;
            decimal result = 0;

            //Comprobaremos el procesoBloqueado que este centro puede estar más adelante
            bool calculoAutomaticoIRPF = CalculoIRPFService.GetSiCalculoAutomaticoIRPF(SelectedFicha.DatosIdentificacion.CentroTrabajo);
            // The automatic flag and the block state are read once. After the early return below,
            // the calculation branch is entered only when the period is not blocked.
            bool bloqueado = BloqueoDeProcesosService.EstaProcesoCalculoNominaBloqueado(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id, periodo);
            if (calculoAutomaticoIRPF && bloqueado)
                return 0;

            // The start date is the later of the contract start and the period. Example: FechaAlta
            // 10 March with period 1 March gives 10 March.
            DateTime fechaInicio = SelectedFicha.DatosContrato.FechaAlta.Value > periodo ? SelectedFicha.DatosContrato.FechaAlta.Value : periodo;
            var datos = NominasService.GetDatosCalculoIRPF(SelectedItem, fechaInicio, SelectedFicha.ComparacionConSalariosTotalesDelEjercicioAnterior, recalculoPagas: recalculoPagas);
            // Zero or negative earnings skip the calculation entirely. Nothing is then saved, and
            // 0 is returned.
            if (datos.Retribuciones > 0 && (calculoAutomaticoIRPF || !bloqueado))
            {
                //Actualizamos si hay o no prestamo de vivienda
                datos.PrestamoViviendaHabitual = SelectedFicha.DatosIrpf.DestinaPagosAdquisicionRehabilitacionVivienda;

                // This starts as an empty collection, so when incluirCausas is false no causes are
                // passed to CalculateIRPF.
                ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasExaminadas = new ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto>();

                if (incluirCausas)
                {
                    // When no cause is applied, a default is proposed. Causa1 is used if
                    // the earlier calculation had a housing loan and a positive MINOPAGO;
                    // otherwise Causa11 is used. The message names
                    // the cause that will be chosen.
                    if (SelectedFicha.DatosIrpf.CausasAAplicar.Where(c => c.IsApplied).Count() == 0)
                    {
                        var calculoIRPF = CalculoIRPFService.GetDatosCalculoIRPFAnterior(periodo.Month, periodo.Year, SelectedItem.Id, SelectedFicha.Id);

                        bool ligadaAPagosPorCompraOViviendaHabitual = calculoIRPF != null && calculoIRPF.PRESVIV && calculoIRPF.MINOPAGO > 0;

                        string msg = string.Format(Labels.RecalculoIRPFSinCausaRegularizacion, ligadaAPagosPorCompraOViviendaHabitual ? Labels.Causa1 : Labels.Causa11);

                        // Automatic centres apply the proposed cause without asking. If the user
                        // declines, no cause is ticked but the calculation still goes ahead.
                        if (calculoAutomaticoIRPF || DisplayMessagesHelper.ShowConfirmationBox(String.Empty, msg))
                        {
                            //Comprobamos que la causa que hay por defecto sea o no prestamo
                            //y seleccionamos la que coresponda
                            if (ligadaAPagosPorCompraOViviendaHabitual)
                            {
                                // If the proposed cause is not in the list, nothing gets ticked.
                                CausaRegularizacionImporteIrpfCalculadoDto causaPorCompraVivienda = SelectedFicha.DatosIrpf.CausasAAplicar.Where(c => c.CausaRegularizacion == CausaRegularizacion.Causa1).FirstOrDefault();
                                if (causaPorCompraVivienda != null)
                                {
                                    causaPorCompraVivienda.IsApplied = true;
                                }
                            }
                            else
                            {
                                CausaRegularizacionImporteIrpfCalculadoDto otrosConceptos = SelectedFicha.DatosIrpf.CausasAAplicar.Where(c => c.CausaRegularizacion == CausaRegularizacion.Causa11).FirstOrDefault();
                                if (otrosConceptos != null)
                                {
                                    otrosConceptos.IsApplied = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        var calculoIRPF = CalculoIRPFService.GetDatosCalculoIRPFAnterior(periodo.Month, periodo.Year, SelectedItem.Id, SelectedFicha.Id);
                        // The last cause in the list is treated as the one to replace. It is
                        // unticked only if Causa1 exists to take its place.
                        CausaRegularizacionImporteIrpfCalculadoDto saltoDerechosHistorico = (SelectedFicha.DatosIrpf.CausasAAplicar != null) ? SelectedFicha.DatosIrpf.CausasAAplicar.LastOrDefault() : null;

                        // Besides PRESVIV and a positive MINOPAGO, the last cause must also be
                        // applied for the swap to happen.
                        bool ligadaAPagosPorCompraOViviendaHabitual = calculoIRPF != null && calculoIRPF.PRESVIV && calculoIRPF.MINOPAGO > 0 && saltoDerechosHistorico != null && saltoDerechosHistorico.IsApplied;

                        if (ligadaAPagosPorCompraOViviendaHabitual)
                        {

                            CausaRegularizacionImporteIrpfCalculadoDto causaPorCompraVivienda = SelectedFicha.DatosIrpf.CausasAAplicar.Where(c => c.CausaRegularizacion == CausaRegularizacion.Causa1).FirstOrDefault();
                            if (causaPorCompraVivienda != null)
                            {
                                causaPorCompraVivienda.IsApplied = true;
                                // The last cause is unticked only inside this branch, so it is
                                // never left unticked without Causa1 taking its place.
                                saltoDerechosHistorico.IsApplied = false;
                            }
                        }
                    }
                    // From here on, the causes passed to the calculation are the ficha's
                    // CausasAAplicar, including any ticks just set above.
                    causasExaminadas = SelectedFicha.DatosIrpf.CausasAAplicar;
                }


                //Si las retribuciones anteriores son 0 (periodo en curso 2014 y no tiene cálculo de IRPF en 2013)
                //Se desmarcan las causas de regularización
                if (datos.RetribucionesAnteriores == 0)
                {
                    foreach (CausaRegularizacionImporteIrpfCalculadoDto item in SelectedFicha.DatosIrpf.CausasAAplicar)
                    {
                        item.IsApplied = false;
                    }

                    foreach (CausaRegularizacionImporteIrpfCalculadoDto item in causasExaminadas)
                    {
                        item.IsApplied = false;
                    }
                }

                try
                {
                    // The start and end timestamps are passed only to the result window.
                    var start = DateTime.Now;
                    // The returned decimal is used below as the IRPF percentage.
                    result = CalculoIRPFService.CalculateIRPF(SelectedItem, SelectedFicha, periodo.Month, periodo.Year, datos, true, causasExaminadas);
                    var end = DateTime.Now;

                    // A forced percentage keeps its PorcentajeAplicado, but
                    // UltimoPorcentajeCalculado is still updated with the new result.
                    if (!SelectedFicha.DatosIrpf.PorcentajeIrpfForzado)
                    {
                        //Si el IRPF es menor que el pactado, se aplica el irpf pactado
                        if (SelectedFicha.DatosIrpf.PorcentajeMinimoPactado != null)
                        {
                            // The applied value is the larger of the two. Example: agreed minimum
                            // 15 and result 12.5 gives 15; result 18 gives 18.
                            if (SelectedFicha.DatosIrpf.PorcentajeMinimoPactado.Value > result)
                            {
                                SelectedFicha.DatosIrpf.PorcentajeAplicado = SelectedFicha.DatosIrpf.PorcentajeMinimoPactado.Value;
                            }
                            else
                            {
                                SelectedFicha.DatosIrpf.PorcentajeAplicado = result;
                            }
                        }
                        else
                        {
                            SelectedFicha.DatosIrpf.PorcentajeAplicado = result;
                        }
                    }

                    SelectedFicha.DatosIrpf.UltimoPorcentajeCalculado = result;

                    // Only this flag triggers the save further down. A calculation that fails
                    // before reaching this point saves nothing.
                    calculadoCorrectamente = true;

                    //Si es un cálculo manual o esta mostrarResultado esta a true
                    if (!calculoAutomaticoIRPF || mostrarResultado)
                    {
                        //Se abre la ventana
                        ResultadoCalculoIRPFModalViewModel resultadoCalculoIRPFModalViewModel = new ResultadoCalculoIRPFModalViewModel(result, TrabajadorService, start, end, periodo.Year, SelectedFicha, SelectedItem);
                        ContainerBootstrapper.Resolve<IWindowManager>().ShowDialog(resultadoCalculoIRPFModalViewModel);
                    }
                }
                catch (Exception ex)
                {
                    // An exception with exactly this message is ignored silently, and any other
                    // message is shown to the user. The finally block clears the calculation flag.
                    if (ex.Message != "Las retribuciones totales son iguales a las percibidas.")
                        DisplayMessagesHelper.ShowMessageBox(string.Empty, ex.Message);
                }
                finally
                {
                    CalculandoIRPF = false;
                }
            }

            //Si es un cálculo manual o se debe mostrar el resultado y el proceso está bloqueado, no se calcula y se avisa.
            if ((!calculoAutomaticoIRPF || mostrarResultado) && BloqueoDeProcesosService.EstaProcesoCalculoNominaBloqueado(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id, periodo))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.CentroBloqueadoParaRealizarCalculoIRPF);
            }

            if (calculadoCorrectamente)
            {
                // The worker and the ficha are saved under a full splash lock. After that,
                // guardando is polled until the save is done, and only then is ResetFichaChanges
                // called.
                RunWithLoading(() =>
                {
                    return SaveFichaSelectedItemSelectedFicha();
                }, DevExpress.Xpf.Core.SplashScreenLock.Full);


                while (guardando)
                {
                    Thread.Sleep(0);
                }

                ResetFichaChanges();
            }

            // Returns 0 when nothing was calculated, otherwise the computed percentage, which may
            // differ from the applied one if the agreed minimum took over.
            CalculandoIRPF = false;
            return result;
        }

        /// <summary>
        /// Ventana de seleccion de mes y año
        /// </summary>
        private ISelectDateRangeViewModel SelectDateRange(string displayName)
        {
            // With a null or empty displayName, the dialog keeps its own default title.
            ISelectDateRangeViewModel viewModel = ContainerBootstrapper.Resolve<ISelectDateRangeViewModel>();
            
            if (!string.IsNullOrEmpty(displayName))
            {
                viewModel.DisplayName = displayName;
            }
            
            DateTime now = DateTime.UtcNow;
            // The default period is the first day of the current month, taken from UTC time.
            viewModel.Periodo = new DateTime(now.Year, now.Month, 1);

            if(displayName == Labels.DuplicadosTA2)
            {
                // For the TA2 duplicates title, a full date is edited instead, defaulting to the
                // termination date if there is one and to the contract start otherwise.
                viewModel.TypeDateTime = DateTimeEditType.Date;
                if (SelectedFicha.DatosContrato.FechaBaja.HasValue)
                {
                    viewModel.Periodo = SelectedFicha.DatosContrato.FechaBaja.Value;
                }
                else
                {
                    viewModel.Periodo = SelectedFicha.DatosContrato.FechaAlta.Value;
                }
            }

            // ShowDialog returns a nullable bool, and only an explicit true counts as accepted.
            // False or null makes the method return null.
            bool abrePeriodo = WindowManager.ShowDialog(viewModel) == true;

            if (!abrePeriodo)
            {
                return null;
            }

            return viewModel;
        }

        #endregion


    }
}
