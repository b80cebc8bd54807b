/*
 * Handles the ficha and prórroga operations of the worker edit screen: creating, deleting and
 * duplicating fichas of SelectedItem, and adding, deleting and duplicating prórrogas in the
 * HistoricoDeProrrogas of the selected ficha. Each operation hands creation or persistence to
 * TrabajadorService, then updates SelectedItem.Fichas, SelectedFichaList, SelectedFicha or
 * SelectedProrrogaContrato and raises property-change notifications so the bound view refreshes.
 * NewFicha and DuplicateFicha refuse to go on while any ficha still has an empty FechaBaja. Both
 * ficha deletions publish a DtoUpdatedMessage once the local list has changed.
 */
using System;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel, 
        Caliburn.Micro.IHandle<DuplicateDtoMessage>,
        Caliburn.Micro.IHandle<UpdateDtoMessage>, 
        Caliburn.Micro.IHandle<ContextualMenuSelectedItemMessage>,
        Caliburn.Micro.IHandle<SelectedEmpresaChanged>,
        Caliburn.Micro.IHandle<CrearSalariosTramitacionMessage>,
        Caliburn.Micro.IHandle<DeudaFinalizadaMessage>,
        Caliburn.Micro.IHandle<Liquidacion>
    {
        public void NewFicha()
        {
            // When Fichas is null the open-ficha check is skipped and a new ficha is created
            // directly.
            if (SelectedItem.Fichas != null)
            {
                // Any ficha whose FechaBaja is null or empty blocks creation, and the exception
                // message names the Numero of the first such ficha.
                if (SelectedItem.Fichas.Where(f => string.IsNullOrEmpty(f.FechaBaja)).Count() > 0)
                {
                    throw new InvalidOperationException(String.Format(Labels.FichaSinFechaBaja,
                        SelectedItem.Fichas.Where(f => string.IsNullOrEmpty(f.FechaBaja)).FirstOrDefault().Numero));
                }
            }
            // OnCreateNewFicha adds the service-built ficha to the list only if the selection
            // change is accepted.
            OnCreateNewFicha(TrabajadorService.NewFicha(SelectedItem));
        }

        public void DeleteFicha(FichaListDto ficha)
        {
            // Returns with nothing changed if the user declines the confirmation.
            if (!DisplayMessagesHelper.ShowDeleteMessageConfirmationSecurity(ficha)) return;

            ResetFichaChanges();

            // A new ficha has no stored counterpart, so the service delete runs only for stored
            // fichas; the local list entry is removed in both cases.
            if (!ficha.IsNew)
            {
                RunWithLoading(() => TrabajadorService.DeleteFicha(SelectedItem, ficha), SplashScreenLock.Full);
            }

            // The list entry is matched by Numero rather than by reference; if none matches, the
            // list stays as it is.
            var fichaSelected = SelectedItem.Fichas.Where(f => f.Numero == ficha.Numero).FirstOrDefault();
            if (fichaSelected != null)
            {
                SelectedItem.Fichas.Remove(fichaSelected);
            }

            // Writes the backing field and notifies by hand instead of using the SelectedFichaList
            // setter, then loads that entry through ChangeSelectedFicha; if no fichas remain, the
            // selection becomes null.
            selectedFichaList = SelectedItem.Fichas.FirstOrDefault();
            NotifyOfPropertyChange(() => SelectedFichaList);
            ChangeSelectedFicha(SelectedFichaList);
            NotifyOfPropertyChange(() => SelectedItem.Fichas);
            NotifyOfPropertyChange(() => SelectedFicha);
            SelectedItem.Ficha = SelectedFicha;
            EventAggregator.PublishOnUIThread(new DtoUpdatedMessage<TrabajadorDto>());
            DisplayMessagesHelper.ShowNotificationCustom("Ficha eliminada");
        }
        //Eliminar Ficha para los procesos de estado SalariosTramitacion
        private void DeleteFichaSalariosTramitacion(FichaListDto ficha)
        {
            // Unlike DeleteFicha, this uses a plain confirmation box with the Labels text, sets
            // the selection through the SelectedFichaList setter and leaves SelectedItem.Ficha
            // untouched.
            if (DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Labels.DeleteFichaSalariosTramitacion))
            {
                ResetFichaChanges();

                if (!ficha.IsNew)
                {
                    RunWithLoading(() => TrabajadorService.DeleteFicha(SelectedItem, ficha), SplashScreenLock.Full);
                }

                var fichaSelected = SelectedItem.Fichas.Where(f => f.Numero == ficha.Numero).FirstOrDefault();
                if (fichaSelected != null)
                {
                    SelectedItem.Fichas.Remove(fichaSelected);
                }

                SelectedFichaList = SelectedItem.Fichas.FirstOrDefault();
                NotifyOfPropertyChange(() => SelectedItem.Fichas);
                NotifyOfPropertyChange(() => SelectedFicha);
                EventAggregator.PublishOnUIThread(new DtoUpdatedMessage<TrabajadorDto>());

                DisplayMessagesHelper.ShowNotificationCustom("Ficha eliminada");
            }
        }

        /// <summary>
        /// Guardad los cambios del trabajador seleccionado y crea una ficha a partir de la ficha seleccionada.
        /// </summary>
        private void DuplicateFicha()
        {
            // Same open-FechaBaja check as NewFicha, but the user sees a message box and nothing
            // is thrown; Fichas is not checked for null here.
            if (SelectedItem.Fichas.Where(f => string.IsNullOrEmpty(f.FechaBaja)).Count() > 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Labels.FichaSinFechaBaja, SelectedItem.Fichas.Where(f => string.IsNullOrEmpty(f.FechaBaja)).FirstOrDefault().Numero), MessageBoxImage.Exclamation);
                return;
            }

            // The dialog is modal, so its Aceptado, NuevaContratacion and
            // VariacionCondicionesContrato flags are read only after it closes.
            var EditDuplicarFichaViewModel = (EditDuplicarFichaViewModel)ContainerBootstrapper.Container.Resolve<IEditDuplicarFichaViewModel>();
            ContainerBootstrapper.Resolve<IWindowManager>().ShowDialog(EditDuplicarFichaViewModel);

            if (EditDuplicarFichaViewModel.Aceptado)
            {
                // Keeps the source ficha, because OnDuplicateAndCreateFicha replaces SelectedFicha
                // with the copy.
                FichaDto fichaOriginal = SelectedFicha;
                if (SelectedFicha != null && SelectedFicha.HayCambios())
                {
                    // Unsaved edits to the source are saved first; if SaveFicha fails, no
                    // duplicate is made.
                    if (!SaveFicha())
                        return;
                }

                OnDuplicateAndCreateFicha(TrabajadorService.DuplicateFicha(SelectedItem));
                // For a new hiring the copy loses its FechaAlta and contract registration data;
                // FechaAntiguedad is copied from FechaAlta after FechaAlta is cleared, so it ends
                // up null as well.
                if (EditDuplicarFichaViewModel.NuevaContratacion)
                {
                    SelectedFicha.RazonDuplicacion = RazonDuplicacionEnum.NuevaContratacion;
                    SelectedFicha.DatosContrato.FechaAlta = null;
                    SelectedFicha.DatosContrato.DatosContratoAfiliacion.FechaRegistroContrato = null;
                    SelectedFicha.DatosContrato.DatosContratoAfiliacion.ClaveContratacion = null;
                    SelectedFicha.DatosContrato.DatosContratoAfiliacion.NumeroRegistroContrato = null;
                    SelectedFicha.DatosContrato.FechaAntiguedad = SelectedFicha.DatosContrato.FechaAlta;
                }
                else if (EditDuplicarFichaViewModel.VariacionCondicionesContrato)
                {
                    SelectedFicha.RazonDuplicacion = RazonDuplicacionEnum.VariacionCondicionesContrato;
                    // The copy starts the day after the source ends: a FechaBaja on day N gives a
                    // FechaAlta on day N+1.
                    SelectedFicha.DatosContrato.FechaAlta = fichaOriginal.DatosContrato.FechaBaja.Value.AddDays(1);
                    SelectedFicha.DatosContrato.FechaAntiguedad = fichaOriginal.DatosContrato.FechaAntiguedad;
                    SelectedFicha.DatosContrato.FechaPrimerVencimientoContrato = fichaOriginal.DatosContrato.FechaPrimerVencimientoContrato;
                    // Each prórroga is cloned into a fresh ProrrogaContratoDto, so the copy's
                    // history holds its own objects and not those of the source.
                    foreach (var prorroga in fichaOriginal.DatosContrato.HistoricoDeProrrogas)
                    {
                        ProrrogaContratoDto cloneProrroga = new ProrrogaContratoDto();
                        cloneProrroga.Clone(prorroga);
                        selectedFicha.DatosContrato.HistoricoDeProrrogas.Add(cloneProrroga);
                    }
                }

                NotifyOfPropertyChange(() => SelectedFicha);
            }

        }

        /// <summary>
        /// The SelectedFichaList setter can refuse the change; when the selection does not take,
        /// the new ficha is dropped without being added to the list.
        /// </summary>
        private void OnCreateNewFicha(FichaDto newFicha)
        {
            var newFichaList = (FichaListDto)newFicha.ProjectedAs(typeof(FichaListDto));
            SelectedFichaList = newFichaList;

            if (SelectedFichaList != newFichaList)
                return;

            this.SelectedItem.Fichas.Add(newFichaList);
            SelectedFicha = newFicha;

            InitSelectedFicha();
        }

        /// <summary>
        /// Same flow as OnCreateNewFicha, but the backing field is written directly and the
        /// notification is raised by hand.
        /// </summary>
        private void OnDuplicateAndCreateFicha(FichaDto newFicha)
        {
            var newFichaList = (FichaListDto)newFicha.ProjectedAs(typeof(FichaListDto));
            selectedFichaList = newFichaList;
            NotifyOfPropertyChange(() => SelectedFichaList);

            if (SelectedFichaList != newFichaList)
                return;

            this.SelectedItem.Fichas.Add(newFichaList);
            SelectedFicha = newFicha;
            InitSelectedFicha();
        }

        /// <summary>
        /// Returns false only when a ficha is selected, no save is in progress, the worker or the
        /// ficha has unsaved changes, and AskCanSelectedFichaHasChanges answers false.
        /// </summary>
        bool CanChangeSelectedFicha()
        {
            if (SelectedFicha != null && !IntentandoGuardar)
            {
                if (((SelectedItem.HasChanges || (SelectedFicha != null && SelectedFicha.HayCambios())) &&
                    !this.AskCanSelectedFichaHasChanges()))
                {
                    return false;
                }
            }
            return true;
        }

        /**Rescata los procedimientos de la ficha para añadir uno nuevo a la lista**/
        public void NewProrroga()
        {
            // The service creates the prórroga; its number and start date are filled in here.
            SelectedProrrogaContrato = TrabajadorService.NewProrroga(SelectedFicha);

             // The latest prórroga is found by ordering on the string value of Prorroga; entries
             // with an empty Prorroga are ignored.
             var prorrogaActual = selectedFicha.DatosContrato.HistoricoDeProrrogas.Where(p => !string.IsNullOrEmpty(p.Prorroga)).OrderByDescending(p => p.Prorroga).FirstOrDefault();
             if(prorrogaActual == null)
             {
                // The first prórroga is numbered "1" and starts the day after
                // FechaPrimerVencimientoContrato, or has no start if that date is null.
                SelectedProrrogaContrato.Prorroga = "1";
                SelectedProrrogaContrato.Inicio = SelectedFicha.DatosContrato.FechaPrimerVencimientoContrato == null ? (DateTime?)null : SelectedFicha.DatosContrato.FechaPrimerVencimientoContrato.Value.AddDays(1);
              
             }
             else
             {
                // If the latest is "2" and its Vencimiento is day N, the new one is "3" and starts
                // on day N+1; int.Parse throws if Prorroga is not an integer.
                SelectedProrrogaContrato.Prorroga = ((int.Parse(prorrogaActual.Prorroga)) + 1).ToString();
                SelectedProrrogaContrato.Inicio = prorrogaActual.Vencimiento == null ? (DateTime?)null : prorrogaActual.Vencimiento.Value.AddDays(1);
               
             }

            this.NotifyOfPropertyChange(() => SelectedProrrogaContrato);
        }

        public void DeleteProrroga(ProrrogaContratoDto prorroga)
        {
            // The service returns the prórroga that becomes selected after the deletion.
            SelectedProrrogaContrato = TrabajadorService.DeleteProrroga(SelectedFicha, prorroga);
            this.NotifyOfPropertyChange(() => SelectedProrrogaContrato);
        }

        /***Duplica a partir de la prorroga seleccionada***/
        public void DuplicateProrroga(ProrrogaContratoDto prorroga)
        {
            SelectedProrrogaContrato = TrabajadorService.DuplicateProrroga(SelectedFicha, prorroga);
            // Numbering and start date follow the latest prórroga as in NewProrroga, but entries
            // with an empty Prorroga are not excluded here.
            var prorrogaActual = selectedFicha.DatosContrato.HistoricoDeProrrogas.OrderByDescending(p => p.Prorroga).FirstOrDefault();

            SelectedProrrogaContrato.Prorroga = ((int.Parse(prorrogaActual.Prorroga)) + 1).ToString();
            SelectedProrrogaContrato.Inicio = prorrogaActual.Vencimiento == null ? (DateTime?)null : prorrogaActual.Vencimiento.Value.AddDays(1);

            this.NotifyOfPropertyChange(() => SelectedProrrogaContrato);
        }

        public void SelectedProrrogaContratoChanged(object changed)
        {

        }

        public override void New()
        {
            // Creating a new worker stops if the current tab cannot be closed.
            if (!CanCloseTab(false))
                return;

            // The new worker is built for the empresa currently selected by the logged-in user.
            EmpresaSelectableDto empresa = RalrolioUserProvider.GetCurrentUser().SelectedEmpresa;
            SelectedItem = TrabajadorService.NewTrabajadorDto(empresa);
        }

        public override bool Save()
        {
           return InternalSave(true);
        }
    }
}
