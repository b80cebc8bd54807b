/*
 * Partial part of the worker edit view model that calculates, simulates and re-lists a worker's
 * payroll records (fichas), and edits a worker's loans and garnishments in a popup. Calculation
 * and simulation follow the same steps: get the current ficha saved, ask for a month, check the
 * licence and the centre calendar, then clamp that month to the contract's start and leave dates.
 * Calculation also checks the centre lock and the settlement block, clears later or existing
 * payrolls and IRPF accumulations, and runs the IRPF recalculation. It then creates the payroll,
 * writes its file in the background and opens it in a window. Both paths end by calling
 * RecargarFichas and InitSelectedFicha, so SelectedItem.Fichas and SelectedFicha match the stored
 * data.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Deudas;
using Unity;
using Unity.Resolution;
using static Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel
    {
        /// <summary>
        /// Opens the loans and garnishments dialog and saves the edited debts only when the dialog
        /// returns true. A null or false result does nothing. When saving throws a
        /// ValidationException, the error is shown and the same model is reopened by recursion, so
        /// the user's edits are kept. This repeats until a save succeeds or the dialog is
        /// cancelled. The success notification appears only after a save that did not throw.
        /// </summary>
        private void MostrarPopupPrestamosYEmbargos(IPopupPrestamosYEmbargos model)
        {
            model.DisplayName = ResourceProviderFactory.TranslateLabel("PrestamosYEmbargos");

            var result = WindowManager.ShowDialog(model);

            if (result.HasValue && result.Value)
            {
                try
                {
                    TrabajadorService.SaveDeudas(model.Trabajador);
                }
                catch (ValidationException validationException)
                {
                    ErrorHandler.HandleError(string.Format(CultureInfo.CurrentCulture, validationException.Message.ToString()), validationException, true);
                    // The return stops this outer call from showing a second notification after
                    // the inner call has already handled the save.
                    MostrarPopupPrestamosYEmbargos(model);
                    return;
                }

                DisplayMessagesHelper.ShowNotificationCustom(ResourceProviderFactory.TranslateDialogLabel("PrestamosEmbargosGuardados"));
            }
        }

        /// <summary>
        /// Runs the full payroll calculation for SelectedFicha over one chosen month;
        /// recalcularPagas is passed on to the IRPF recalculation, the settlement step and payroll
        /// creation. Each guard that fails ends the method with a message or silently. Domain
        /// exceptions listed in the catch blocks become localized warnings; any other exception
        /// propagates to the caller.
        /// </summary>
        private void CalcularNomina(bool recalcularPagas = true)
        {
            try
            {
                // && binds tighter than ||, so a ficha that is already stored and unchanged goes
                // ahead without a prompt. A new or changed ficha goes ahead only if the user
                // confirms saving.
                var continuarProceso = !SelectedFicha.IsNew && !SelectedFicha.HayCambios() || DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Resources.Labels.DeseaGuardarAntesDeCalcularNomina);

                if (!continuarProceso)
                {
                    return;
                }

                // Recorded before SaveFicha and used again in the IRPF condition below, which
                // treats a modified ficha as a reason to recalculate.
                var modificado = SelectedFicha.HayCambios();
                if (modificado)
                {
                    SaveFicha();
                }

                var periodoViewModel = SelectDateRange(ResourceProviderFactory.TranslateDialogLabel("FechasCalculoNomina"));
                // A null period result or a failed licence check for the chosen year ends the
                // calculation without any message.
                if (periodoViewModel == null || !GestionLicenciaHelper.ComprobarLicencia(periodoViewModel.Periodo.Year, ModuloEnum.Laboral))
                {
                    return;
                }

                DateTime periodo = periodoViewModel.Periodo;

                // When the contract blocks settlement calculation and the leave date falls inside
                // the chosen month, that month cannot be calculated. Other months of the same
                // ficha are still allowed.
                if (SelectedFicha.DatosContrato.DatosBaja.BloquearCalculoFiniquito)
                {
                    if (SelectedFicha.DatosContrato.FechaBaja.HasValue)
                    {
                        if (SelectedFicha.DatosContrato.FechaBaja.Value.Between(periodo.StartOfMonth(), periodo.EndOfMonth()))
                        {
                            ErrorHandler.HandleError(Resources.Labels.FichaFiniquitoBloqueado, null, true);
                            return;
                        }
                    }
                }

                // The lock is checked per work centre and period; a locked centre goes to the else
                // branch at the end with its own error.
                if (!BloqueoDeProcesosService.EstaProcesoCalculoNominaBloqueado(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id, periodo))
                {
                    if (!EmpresaLaboralService.CentroDeFichaTieneCalendarioDelEjercicio(SelectedFicha.Id, periodo.Year))
                    {
                        ErrorHandler.HandleError(string.Format(Resources.Labels.CentroSinCalendarioDelEjercicio, periodo.Year), null, true);
                        return;
                    }

                    // Example: for a 30-day month, fechaInicio is day 1 at start of day and
                    // fechaFin is day 30 at end of day. The start and leave dates below can then
                    // narrow that range.
                    DateTime fechaInicio = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
                    DateTime fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();

                    // A contract that starts after day 1 moves the start to the start date, e.g. a
                    // start on the 10th gives a range beginning on the 10th.
                    if (SelectedFicha.DatosContrato.FechaAlta.HasValue)
                    {
                        if (SelectedFicha.DatosContrato.FechaAlta.Value > fechaInicio)
                        {
                            fechaInicio = SelectedFicha.DatosContrato.FechaAlta.Value;
                        }
                    }

                    // A leave before the month's end moves fechaFin to the leave date, so a
                    // mid-month leave shortens the range.
                    if (SelectedFicha.DatosContrato.FechaBaja.HasValue)
                    {
                        if (SelectedFicha.DatosContrato.FechaBaja.Value < fechaFin)
                        {
                            fechaFin = SelectedFicha.DatosContrato.FechaBaja.Value;
                        }
                    }

                    if (SelectedFicha.DatosContrato.FechaBaja.HasValue)
                    {
                        // True when the leave date lies inside the clamped range, i.e. the worker
                        // leaves during the chosen month.
                        if (fechaInicio <= SelectedFicha.DatosContrato.FechaBaja.Value && fechaFin >= SelectedFicha.DatosContrato.FechaBaja.Value)
                        {
                            // The search runs from the first day of the month after fechaFin to
                            // the end of that year; e.g. a leave on the 15th of month 3 checks
                            // from the 1st of month 4 to year end. Later payrolls are removed only
                            // if the user confirms; declining keeps them and the calculation goes
                            // on.
                            if (NominasService.ObtenerNominasDelPeriodo(SelectedFicha, fechaFin.EndOfMonth().AddDays(1).StartOfDay(), fechaFin.EndOfYear()).ToList().Any())
                            {
                                if (DisplayMessagesHelper.ShowMessageConfirmation(string.Format(Resources.Labels.CalculosPosterioresFechaBajaBorrar, SelectedFicha.DatosContrato.FechaBaja.Value.ToString("dd/MM/yyyy"))))
                                {
                                    NominasService.EliminarNominasPosteriores(SelectedFicha, fechaFin.EndOfMonth().AddDays(1).StartOfDay(), fechaFin.EndOfYear());
                                }
                            }
                        }
                    }

                    // Existing payrolls in the clamped range decide whether the user must confirm
                    // a replacement.
                    List<NominaDto> nominasPeriodo = NominasService.ObtenerNominasDelPeriodo(SelectedFicha, fechaInicio, fechaFin).ToList();

                    bool continuar = true;
                    bool mantenerPorcentajeIRPFCalculado = false;

                    bool hayNominasEnElPeriodo = nominasPeriodo.Any();
                    if (hayNominasEnElPeriodo)
                    {
                        // Returns whether to go on, and may set mantenerPorcentajeIRPFCalculado
                        // through ref. That flag is later passed to the settlement step and
                        // payroll creation.
                        continuar = ConfirmaReemplazarNomina(nominasPeriodo, ref mantenerPorcentajeIRPFCalculado);
                    }

                    // IRPF is recalculated in four cases. The first is when no payroll exists in
                    // the range. The others need automatic IRPF on the centre and one of these:
                    // existing payrolls with extra-pay receipts and an unmodified ficha, a chosen
                    // month number different from the current one (the year is not compared), or a
                    // modified ficha. This step comes before the continuar check, so it runs even
                    // when the user declined the replacement.
                    if (!hayNominasEnElPeriodo
                        || hayNominasEnElPeriodo && (nominasPeriodo.Any(x => x.HasRecibosPagaExtra) && !modificado && CalculoIRPFService.GetSiCalculoAutomaticoIRPF(selectedFicha.DatosIdentificacion.CentroTrabajo))
                        || (periodoViewModel.Periodo.Month != DateTime.Now.Month && CalculoIRPFService.GetSiCalculoAutomaticoIRPF(selectedFicha.DatosIdentificacion.CentroTrabajo))
                        || (modificado && CalculoIRPFService.GetSiCalculoAutomaticoIRPF(selectedFicha.DatosIdentificacion.CentroTrabajo)))
                    {
                        CalcularIRPF(Resources.Labels.ConceptoSalarialModificadoRecalcularIRPF, periodoViewModel.Periodo, recalculoPagas: recalcularPagas);
                    }

                    // When going on, IRPF accumulations from fechaInicio are removed. If some of
                    // them were edited by hand, the user must confirm first, and declining keeps
                    // them. When not going on, nothing is removed.
                    if (continuar && AcumuladoIRPFService.HayAcumuladosIRPFModificados(SelectedFicha, fechaInicio))
                    {
                        if (DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Resources.Labels.DeseaSobreescribirLasModificacionesDeAcumuladosIRPF))
                        {
                            AcumuladoIRPFService.EliminarAcumuladosIRPF(SelectedFicha, fechaInicio);
                        }
                    }
                    else if (continuar)
                    {
                        AcumuladoIRPFService.EliminarAcumuladosIRPF(SelectedFicha, fechaInicio);
                    }


                    if (!continuar)
                    {
                        return;
                    }

                    // The settlement step can cancel the calculation by setting continuar to false
                    // through ref. The settlement it returns is passed to CrearNomina.
                    CalculoFiniquitos calculoFiniquito = MostrarModificacionFiniquito(fechaInicio, fechaFin, ref continuar, mantenerPorcentajeIRPFCalculado, recalcularPagas);

                    if (!continuar)
                    {
                        return;
                    }

                    // Payroll creation runs through RunWithLoading, and its result is used for the
                    // file, the window and the message below.
                    var nomina = RunWithLoading(() => NominasService.CrearNomina(SelectedItem, fechaInicio, fechaFin, calculoFiniquito, true, true, recalcularPagas, mantenerPorcentajeIRPFCalculado));

                    // File creation is started on the thread pool and not awaited, so the payroll
                    // window opens without waiting for the file.
                    Task.Run(() => CrearFicheroNomina(nomina));

                    // Unity's ParameterOverride fills the constructor parameter named "nomina" of
                    // the resolved INominaViewModel, so that name must match the constructor
                    // parameter.
                    var modificarSalariosViewModel = Container.Resolve<INominaViewModel>(new ParameterOverride("nomina", nomina));

                    WindowManager.ShowWindow(modificarSalariosViewModel);
                    SendCalculoNominaMessage(nomina);
                    // Reloading the fichas before InitSelectedFicha makes the list and
                    // SelectedFicha reflect whatever CrearNomina stored.
                    RecargarFichas();
                    InitSelectedFicha();
                }
                else
                {
                    ErrorHandler.HandleError(Resources.Labels.CentroBloqueadoParaRealizarCalculoNomina, null, true);
                }
            }
            catch (NoHayDiasAltaException noHayDiasAltaException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.NoHayDiasAlta, Resources.Dialogs.Warning, noHayDiasAltaException, true);
            }
            catch (CentroSinRegimenLaboralException centroSinRegimenLaboralException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.CentroSinRegimenLaboral, Resources.Dialogs.Warning, centroSinRegimenLaboralException, true);
            }
            catch (CentroSinCnaeException centroSinCnaeException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.CentroSinCnae, Resources.Dialogs.Warning, centroSinCnaeException, true);
            }
            catch (CnaeSinPorcentajeException cnaeSinPorcentajeException)
            {
                // This warning gets the year and CNAE code from the exception as format arguments.
                ErrorHandler.HandleError(Resources.Dialogs.CnaeSinPorcentaje, Resources.Dialogs.Warning, new object[] { cnaeSinPorcentajeException.Anyo, cnaeSinPorcentajeException.CodigoCnae }, cnaeSinPorcentajeException, true);
            }
            catch (TrabajadorSinConceptosSalarialesException trabajadorSinConceptosSalarialesException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.TrabajadorSinConceptosSalariales, Resources.Dialogs.Warning, trabajadorSinConceptosSalarialesException, true);
            }
            catch (DatosContratoSinTarifaException datosContratoSinTarifaException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.DatosContratoSinTarifa, Resources.Dialogs.Warning, datosContratoSinTarifaException, true);
            }
            catch (FichaSinDatosContratoException fichaSinDatosContratoException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.FichaSinDatosContrato, Resources.Dialogs.Warning, fichaSinDatosContratoException, true);
            }
            catch (TrabajadorNoTieneFichaActivaException trabajadorNoTieneFichaActivaException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.TrabajadorNoTieneFichaActiva, Resources.Dialogs.Warning, trabajadorNoTieneFichaActivaException, true);
            }
            catch (TrabajadorTieneMasDeUnaFichaActivaException trabajadorNoTieneFichaActivaException)
            {
                // The exception's own message is shown here instead of a resource text.
                ErrorHandler.HandleError(trabajadorNoTieneFichaActivaException.Message, Resources.Dialogs.Warning, trabajadorNoTieneFichaActivaException, true);
            }
            catch (FichaSinContratoException fichaSinContratoException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.FichaSinContrato, Resources.Dialogs.Warning, fichaSinContratoException, true);
            }

        }

        /// <summary>
        /// Builds the payroll receipt file in the background for CalcularNomina. It uses the
        /// company's preferences and a report culture. The culture comes from three languages,
        /// passed in this order: the company's main centre, the payroll's centre and the worker.
        /// The service is cast to IConcreteEmpresaService to reach GetEmpresa.
        /// </summary>
        private void CrearFicheroNomina(NominaDto nomina)
        {
            PreferenciaDto preferenciaDto = NominasService.GetPreferenciaEmpresa(nomina.IdEmpresa);

            string cultureCode = ResourceProviderFactory.GetCultureCodeReport(
                ((IConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto>)EmpresaLaboralService).GetEmpresa(nomina.IdEmpresa).MainCentro.Idioma,
                EmpresaLaboralService.GetCentro(nomina.IdCentro, nomina.IdEmpresa).Idioma,
                Service.GetById(nomina.IdTrabajador).Idioma);

            var reciboNominaHelper = new ReciboNominaHelper();
            reciboNominaHelper.CrearFichero(NominasService, nomina, preferenciaDto, cultureCode);
        }

        /// <summary>
        /// Simulates one month's payroll and shows all its receipts in CultureCode without keeping
        /// a calculated payroll. It shares the save prompt, licence, calendar and date clamping
        /// steps with CalcularNomina. It skips the centre lock, the settlement block, later-payroll
        /// removal, replacement confirmation and IRPF handling. The same domain exceptions are
        /// turned into the same warnings.
        /// </summary>
        private void SimularNomina()
        {
            try
            {
                // Same rule as in CalcularNomina: only a new or changed ficha needs the save
                // confirmation, and declining it ends the simulation.
                if ((SelectedFicha.IsNew || SelectedFicha.HayCambios())
                    && !DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Resources.Labels.DeseaGuardarAntesDeCalcularNomina))
                {
                    return;
                }

                if (SelectedFicha.HayCambios())
                {
                    SaveFicha();
                }

                var periodoViewModel =
                    SelectDateRange(ResourceProviderFactory.TranslateDialogLabel("FechasCalculoNomina"));

                if (periodoViewModel == null ||
                    !GestionLicenciaHelper.ComprobarLicencia(periodoViewModel.Periodo.Year, ModuloEnum.Laboral))
                {
                    return;
                }

                DateTime periodo = periodoViewModel.Periodo;

                if (!EmpresaLaboralService.CentroDeFichaTieneCalendarioDelEjercicio(SelectedFicha.Id, periodo.Year))
                {
                    ErrorHandler.HandleError(string.Format(Resources.Labels.CentroSinCalendarioDelEjercicio, periodo.Year),
                        null, true);
                    return;
                }

                DateTime fechaInicio = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
                // The month range is built and clamped to the contract's start and leave dates
                // exactly as in CalcularNomina.
                DateTime fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();

                if (SelectedFicha.DatosContrato.FechaAlta.HasValue)
                {
                    if (SelectedFicha.DatosContrato.FechaAlta.Value > fechaInicio)
                    {
                        fechaInicio = SelectedFicha.DatosContrato.FechaAlta.Value;
                    }
                }

                if (SelectedFicha.DatosContrato.FechaBaja.HasValue)
                {
                    if (SelectedFicha.DatosContrato.FechaBaja.Value < fechaFin)
                    {
                        fechaFin = SelectedFicha.DatosContrato.FechaBaja.Value;
                    }
                }

                // SimularNomina takes the worker id rather than the worker DTO used by
                // CrearNomina.
                var nomina = RunWithLoading(() => NominasService.SimularNomina(SelectedItem.Id, fechaInicio, fechaFin, true));

                ReciboNominaHelper reciboNomina = new ReciboNominaHelper();

                reciboNomina.VerTodosLosRecibos(nomina, true, CultureCode);

                // The ficha may have been saved above, so the list and selection are refreshed
                // here as well.
                RecargarFichas();
                InitSelectedFicha();
            }
            catch (NoHayDiasAltaException noHayDiasAltaException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.NoHayDiasAlta, Resources.Dialogs.Warning, noHayDiasAltaException, true);
            }
            catch (CentroSinRegimenLaboralException centroSinRegimenLaboralException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.CentroSinRegimenLaboral, Resources.Dialogs.Warning, centroSinRegimenLaboralException, true);
            }
            catch (CentroSinCnaeException centroSinCnaeException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.CentroSinCnae, Resources.Dialogs.Warning, centroSinCnaeException, true);
            }
            catch (CnaeSinPorcentajeException cnaeSinPorcentajeException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.CnaeSinPorcentaje, Resources.Dialogs.Warning, new object[] { cnaeSinPorcentajeException.Anyo, cnaeSinPorcentajeException.CodigoCnae }, cnaeSinPorcentajeException, true);
            }
            catch (TrabajadorSinConceptosSalarialesException trabajadorSinConceptosSalarialesException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.TrabajadorSinConceptosSalariales, Resources.Dialogs.Warning, trabajadorSinConceptosSalarialesException, true);
            }
            catch (DatosContratoSinTarifaException datosContratoSinTarifaException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.DatosContratoSinTarifa, Resources.Dialogs.Warning, datosContratoSinTarifaException, true);
            }
            catch (FichaSinDatosContratoException fichaSinDatosContratoException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.FichaSinDatosContrato, Resources.Dialogs.Warning, fichaSinDatosContratoException, true);
            }
            catch (TrabajadorNoTieneFichaActivaException trabajadorNoTieneFichaActivaException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.TrabajadorNoTieneFichaActiva, Resources.Dialogs.Warning, trabajadorNoTieneFichaActivaException, true);
            }
            catch (TrabajadorTieneMasDeUnaFichaActivaException trabajadorNoTieneFichaActivaException)
            {
                ErrorHandler.HandleError(trabajadorNoTieneFichaActivaException.Message, Resources.Dialogs.Warning, trabajadorNoTieneFichaActivaException, true);
            }
            catch (FichaSinContratoException fichaSinContratoException)
            {
                ErrorHandler.HandleError(Resources.Dialogs.FichaSinContrato, Resources.Dialogs.Warning, fichaSinContratoException, true);
            }
        }

        /// <summary>
        /// Reloads the stored ficha with the current ficha's number and replaces its entry in
        /// SelectedItem.Fichas, then makes it the selected ficha. The entry removed is the first
        /// one whose Id matches the stored ficha or is 0, the placeholder for an unsaved ficha.
        /// Only that single entry is removed before the new list DTO is added.
        /// </summary>
        private void RecargarFichas()
        {
            var ficha = TrabajadorService.GetFichaByTrabajador(SelectedItem, SelectedFicha.Numero);

            var fichaListDto =
                this.SelectedItem.Fichas
                    .Where(f => f.Id == ficha.Id || f.Id == 0)
                    .FirstOrDefault();

            //si la ficha actual es nueva voy a borrar la última ficha guardada (con id 0)
            if (fichaListDto != null && this.SelectedItem.Fichas.Contains(fichaListDto))
            {
                this.SelectedItem.Fichas.Remove(fichaListDto);
            }

            this.SelectedItem.Fichas.Add(TrabajadorService.FichaListDtoFromFichaDto(ficha));

            // The backing field is set directly, so the SelectedFichaList setter is skipped, and
            // the change notification is raised by hand on the next line.
            selectedFichaList = SelectedItem.Fichas.FirstOrDefault(x => x.Numero == ficha.Numero);

            NotifyOfPropertyChange(() => SelectedFichaList);

            // SelectedFicha is assigned last, after the list entry it belongs to has been replaced
            // and selected.
            this.SelectedFicha = ficha;
        }

        private bool CalculandoIRPF { get; set; } = false;
    }
}
