/*
 * Responds to edits on the selected ficha of the current trabajador and handles switching to and
 * saving a ficha. Change handlers receive the edited object and update the ficha's contract, IRPF
 * and calculation-condition data, sometimes asking the user to confirm deletion of payrolls
 * already computed in the affected period through NominasService. ChangeSelectedFicha and Refresh
 * load a ficha through TrabajadorService and then call InitSelectedFicha. SyncFichaList copies the
 * ficha's values back into its entry in SelectedItem.Fichas. SaveFicha saves only after the
 * NoHaySolapeConIncidencias check passes, and clears change tracking after a successful save.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel,
        IHandle<DuplicateDtoMessage>,
        IHandle<ContextualMenuSelectedItemMessage>,
        IHandle<CrearSalariosTramitacionMessage>,
        IHandle<SelectedEmpresaChanged>,
        IHandle<DeudaFinalizadaMessage>,
        IHandle<Liquidacion>,
        IHandle<UpdateDtoMessage>
    {
        /// <summary>
        /// Gets the expiry date from TrabajadorService, moves it to end of day, and flags the IRPF
        /// data as under a year when the span from FechaAlta is under 12 blocks of 30 days.
        /// </summary>
        private void CalculateFechaPrimerVencimiento(object o)
        {
            // calculo la fecha primer vencimiento = fechaAlta + los dias o meses de la modalidad contrato
            DatosContratoDto datosContrato = o as DatosContratoDto;

            // Objects other than DatosContratoDto are ignored.
            if (datosContrato == null)
            {
                return;
            }

            var fechaPrimerVencimiento = TrabajadorService.CalculateFechaVencimientoContrato(datosContrato);
            // A null result from the service leaves the date null, so the flag step below is
            // skipped.
            datosContrato.FechaPrimerVencimientoContrato = fechaPrimerVencimiento?.EndOfDay();

            if (datosContrato.FechaPrimerVencimientoContrato.HasValue)
            {
                if (datosContrato.FechaAlta != null)
                {
                    // Days is the whole-day part of the TimeSpan, and integer division by 30
                    // approximates months. For example, 359 days gives 11 and sets the flag, while
                    // 360 gives 12 and does not.
                    int numMeses = (datosContrato.FechaPrimerVencimientoContrato.Value.Subtract(datosContrato.FechaAlta.Value).Days) / 30;

                    if (numMeses < 12)
                    {
                        // The flag is only ever set to true here. A later, longer contract does
                        // not clear it.
                        SelectedFicha.DatosIrpf.SituacionLaboralDuracionInferiorAnyo = true;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on new fichas. It copies FechaAlta into FechaAntiguedad unless the ficha is a
        /// RenovacionMismoContrato duplicate of a fijo discontinuo contract, in which case the
        /// seniority date is kept.
        /// </summary>
        private void SyncFechaAltaFechaAntiguedad(object changed)
        {
            var datosContrato = changed as DatosContratoDto;
            if (!SelectedFicha.IsNew || datosContrato == null || datosContrato.FechaAlta == null)
            {
                return;
            }
            if (SelectedFicha.RazonDuplicacion == null || SelectedFicha.RazonDuplicacion.Value != RazonDuplicacionEnum.RenovacionMismoContrato || !SelectedFicha.DatosContrato.IsFijoDiscontinuo)
            {
                datosContrato.FechaAntiguedad = datosContrato.FechaAlta;
            }
        }

        /// <summary>
        /// When a cause is marked applied, every other cause with a different CausaRegularizacion
        /// is unapplied, which keeps one cause type applied. Unapplying a cause changes nothing
        /// else.
        /// </summary>
        private void ListenerCausasIrpf(object obj)
        {
            var causa =  obj as Application.Dto.Trabajadores.Irpf.CausaRegularizacionImporteIrpfCalculadoDto;

            if (causa != null && causa.IsApplied)
            {
                foreach (var causasAAplicar in SelectedFicha.DatosIrpf.CausasAAplicar)
                {
                    if (causasAAplicar.CausaRegularizacion != causa.CausaRegularizacion)
                    {
                        causasAAplicar.IsApplied = false;
                    }
                }
            }
        }

        /// <summary>
        /// Checks for payrolls after a new FechaBaja and manages calculation condition "05". That
        /// condition is kept or offered for short temporary contracts and reset to null in other
        /// cases.
        /// </summary>
        private void FechaBajaChanged(object o)
        {
            var condicionCalculoDto = SelectedFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == "05");

            if (SelectedFicha.DatosContrato.FechaAlta != null)
            {
                if (SelectedFicha.DatosContrato.FechaBaja != null)
                {
                    if (!SelectedFicha.IsNew)
                    {
                        //Nominas
                        if (NominasService.ObtenerNominasDelPeriodo(SelectedFicha, SelectedFicha.DatosContrato.FechaBaja.Value.EndOfMonth().AddDays(1).StartOfDay(), SelectedFicha.DatosContrato.FechaBaja.Value.EndOfMonth().AddDays(1).EndOfYear()).ToList().Any())
                        {
                            if (DisplayMessagesHelper.ShowMessageConfirmation(string.Format(Labels.CalculosPosterioresFechaBajaBorrar, SelectedFicha.DatosContrato.FechaBaja.Value.ToString("dd/MM/yyyy"))))
                            {
                                NominasService.EliminarNominasPosteriores(SelectedFicha, SelectedFicha.DatosContrato.FechaBaja.Value.EndOfMonth().AddDays(1).StartOfDay(), SelectedFicha.DatosContrato.FechaBaja.Value.EndOfMonth().AddDays(1).EndOfYear());
                            }
                        }
                    }

                    // The number of natural days between alta and baja drives the short-contract
                    // rule below.
                    int dias = Domain.Business.Helpers.DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(SelectedFicha.DatosContrato.FechaAlta.Value, SelectedFicha.DatosContrato.FechaBaja.Value);
                    DateTime finDe2021 = new DateTime(2021, 12, 31);

                    // Applies only to temporary contracts, excluding contract codes 410 and 510.
                    if (SelectedFicha != null && SelectedFicha.DatosContrato != null && SelectedFicha.DatosContrato.Contrato != null && SelectedFicha.DatosContrato.Contrato.Tipo != null && SelectedFicha.DatosContrato.Contrato.Tipo.Value == TipoContratoEnum.Temporal && SelectedFicha.DatosContrato.Contrato.Codigo != 410 && SelectedFicha.DatosContrato.Contrato.Codigo != 510)
                    {
                        // && binds tighter than ||, so this holds when dias < 7, when dias < 6
                        // with an alta year of 2019 or later, or when dias < 30 with a baja day on
                        // or after finDe2021. For example, 20 days ending after finDe2021
                        // qualifies through the third clause.
                        if (dias < 7 || (dias < 6 && SelectedFicha.DatosContrato.FechaAlta.Value.Year >= 2019 || dias < 30 && SelectedFicha.DatosContrato.FechaBaja.Value.StartOfDay() >= finDe2021))
                        {
                            // The user is asked only when the condition is not already true.
                            // Declining leaves it unchanged.
                            if (condicionCalculoDto.IsApplied == null || condicionCalculoDto.IsApplied.Value != true)
                            {
                                if (DisplayMessagesHelper.ShowConfirmationBox(Dialogs.IndicadoresCalculo, Dialogs.ContratoInferiorSeisSieteDiasIncrementarCotizacion))
                                {
                                    condicionCalculoDto.IsApplied = true;
                                }
                            }
                            // Returning here keeps the condition as it is and skips the reset
                            // below.
                            return;
                        }
                    }
                    // A true condition is reset to null, not false. A false value is left
                    // untouched.
                    if (condicionCalculoDto.IsApplied != null && condicionCalculoDto.IsApplied.Value == true)
                    {
                        condicionCalculoDto.IsApplied = null;
                    }
                }
            }

            // Also reached when FechaAlta or FechaBaja is null, so an applied condition is cleared
            // in those cases too.
            if (condicionCalculoDto.IsApplied != null && condicionCalculoDto.IsApplied.Value == true)
            {
                condicionCalculoDto.IsApplied = null;
            }
        }

        /// <summary>
        /// For an existing ficha, the window runs from the start of FechaAlta's year to the end of
        /// its month. For example, an alta of 10 May covers 1 Jan to 31 May. Payrolls in that
        /// window are deleted only after the user confirms.
        /// </summary>
        private void FechaAltaChanged(object o)
        {
            if (!SelectedFicha.IsNew)
            {
                if (selectedFicha.DatosContrato.FechaAlta != null)
                {
                    //Nominas
                    if (NominasService.ObtenerNominasDelPeriodo(SelectedFicha, SelectedFicha.DatosContrato.FechaAlta.Value.StartOfYear(), SelectedFicha.DatosContrato.FechaAlta.Value.EndOfMonth()).ToList().Any())
                    {
                        if (DisplayMessagesHelper.ShowMessageConfirmation(string.Format(Labels.CalculosAnterioresFechaAltaABorrar, SelectedFicha.DatosContrato.FechaAlta.Value.ToString("dd/MM/yyyy"))))
                        {
                            NominasService.EliminarNominasPosteriores(SelectedFicha, SelectedFicha.DatosContrato.FechaAlta.Value.StartOfYear(), SelectedFicha.DatosContrato.FechaAlta.Value.EndOfMonth());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates the AFI notification with the Baja label.
        /// </summary>
        private void NotificarAfiBaja(object obj)
        {
            GenerarAfi(Labels.Baja);
        }

        /// <summary>
        /// Generates the AFI notification with the Alta label.
        /// </summary>
        private void NotificarAfiAlta(object obj)
        {
            GenerarAfi(Labels.Alta);
        }

        private void ChangeSelectedFicha(FichaListDto fichaListDto)
        {
            // Reselecting the ficha that is already loaded does nothing, so unsaved edits on it
            // are not lost.
            if (selectedFicha != null && selectedFicha.Id == fichaListDto.Id) { return; }

            if (fichaListDto.IsNew)
            {
                // comprobar si previamente se había empezado a crear una nueva ficha
                // en ese caso es crear de nuevo la ficha_listDto para que sea un nuevo item junto con el dto ficha

                if (this.SelectedItem.UltimaFichaDuplicada != null)
                {
                    SelectedFicha = SelectedItem.UltimaFichaDuplicada;
                }
                else
                {
                    SelectedFicha = TrabajadorService.NewFicha(this.SelectedItem);
                }

            }
            else
            {
                // Existing fichas are reloaded from the service by Id.
                SelectedFicha = TrabajadorService.GetFicha(fichaListDto.Id);
            }
            // Runs after every branch, so the ficha is initialised whichever way it was obtained.
            InitSelectedFicha();
        }

        protected override void Delete(BaseDto dto, bool security = false)
        {
            // The security argument is not passed on, so the base call uses its default.
            base.Delete(dto);

            // Publishes the deletion of SelectedItem on the UI thread so that other subscribers
            // can react.
            EventAggregator.PublishOnUIThread(new DeleteDtoMessage(SelectedItem));
        }

        public override void Refresh()
        {
            base.Refresh();
            // After the base refresh, the first entry of SelectedItem.Fichas is reloaded as the
            // selected ficha.
            SelectedFicha = TrabajadorService.GetFicha(SelectedItem.Fichas.FirstOrDefault().Id);
            InitSelectedFicha();
        }

        /// <summary>
        /// Returns true only when the ficha or its aggregates have changes and the user confirms.
        /// With no changes it returns false without prompting.
        /// </summary>
        private bool AskCanSelectedFichaHasChanges()
        {
            return SelectedFicha.HasChangesWithAggregates &&
                DisplayMessagesHelper.ShowMessageConfirmation(string.Format(Dialogs.SelectedFichaHasChangesBody, SelectedFicha),
                    string.Format(Dialogs.SelectedFichaHasChangesTitle, SelectedFicha));
        }

        private void GrupoTarifaChanged()
        {
            // Only existing fichas with contract data are checked. The service decides whether the
            // tariff group changed while payrolls were already calculated.
            if (SelectedFicha != null && !SelectedFicha.IsNew && SelectedFicha.DatosContrato != null && TrabajadorService.CambioDeGrupoDeTarifaConNominasCalculadas(SelectedFicha))
            {
                // This only warns the user and reverts nothing.
                DisplayMessagesHelper.ShowNotificationCustom(ResourceProviderFactory
                    .TranslateLabel("Atencion"),
                    ResourceProviderFactory.TranslateLabel("TarifaCambiadaConNominasCalculadas"));
            }
        }

        private void SyncFichaList()
        {
            if (selectedFicha == null) { return; }
            // Nothing happens when no list entry shares the ficha's Id.
            var fichaListDto = this.SelectedItem.Fichas.FirstOrDefault(x => x.Id == selectedFicha.Id);
            if (fichaListDto == null) { return; }
            int index = this.SelectedItem.Fichas.IndexOf(fichaListDto);
            // Projects the full ficha to its list form and copies its property values onto the
            // existing entry. Reassigning the entry at the same index shows the current values in
            // the list.
            var selectedFichaAsListDto = (FichaListDto)selectedFicha.ProjectedAs(typeof(FichaListDto));
            this.SelectedItem.Fichas[index] = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(this.SelectedItem.Fichas[index], selectedFichaAsListDto);
        }

        private bool SaveFichaBool()
        {
            // When the overlap check with incidencias fails, nothing is saved and false is
            // returned.
            if (NoHaySolapeConIncidencias())
            {
                bool guardado = InternalSaveFicha();

                if (guardado)
                {
                    // Change tracking is reset only after a successful save, and the notification
                    // shows the ficha's Numero.
                    ResetFichaChanges();
                    DisplayMessagesHelper.ShowNotificationCustom(string.Format(ResourceProviderFactory.
                    TranslateLabel("FichaGuardada"), SelectedFicha.Numero));
                }

                return guardado;
            }

            return false;
        }

        /// <summary>
        /// Public entry point that returns whether the ficha was saved.
        /// </summary>
        public bool SaveFicha()
        {
            return SaveFichaBool();
        }
    }
}
