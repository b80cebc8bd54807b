/*
 * Opens a worker's full record for editing inside a docking conductor. OpenTrabajador loads the
 * complete DTO by id, then either reuses an edit screen already registered under its key
 * (activating it and swapping its item) or resolves a new one from the Unity container with the
 * DTO injected. The conductor and close action given to the constructor are used by both paths.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;
using System;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class PantallaTrabajadorHelper
    {
        #region ----------------- Propiedades ---------------------

        private DevExpressConductorOneActive<IScreen> MyConductor { get; set; }
        private Action<IScreen> MyCloseAction { get; set; }

        #endregion

        public PantallaTrabajadorHelper(DevExpressConductorOneActive<IScreen> conductor, Action<IScreen> closeAction)
        {
            MyConductor = conductor;
            MyCloseAction = closeAction;
        }

        public void OpenTrabajador(ITrabajadorService TrabajadorService, TrabajadorListadoDto SelectedTrabajador)
        {
            // With no selection nothing happens, and the service is not called.
            if (SelectedTrabajador == null) { return; }

            //Recoger el item completo
            TrabajadorDto detailDto = TrabajadorService.GetById(SelectedTrabajador.Id);

            // Looking up by key lets an open edit screen be reused instead of adding a second one.
            IScreen dxScreen = MyConductor.GetScreenByKey("EditTrabajadorViewModel");
            if (dxScreen != null)
            {
                ChangeSelectedItem(dxScreen, detailDto);

            }
            else
            {
                OpenEditViewModel(detailDto);
            }
        }

        private void ChangeSelectedItem(IScreen dxScreen, TrabajadorDto detailDto)
        {
            //Cambiar la entidad del EditTrabajadorViewModel por el item seleccionado
            EditTrabajadorViewModel screen = dxScreen as EditTrabajadorViewModel;
            if (screen == null)
            {
                // A screen stored under this key must be an EditTrabajadorViewModel; anything else
                // throws with a translated message.
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }

            MyConductor.ActivateItem(screen);

            // The screen is activated before the prompt. If its current item has unsaved changes,
            // including aggregates, and the user declines to cancel them, the old item is kept.
            if (screen.SelectedItem != null && screen.SelectedItem.HasChangesWithAggregates && !screen.AskCancelChanges())
            {
                return;
            }

            screen.SelectedItem = detailDto;
        }

        private void OpenEditViewModel(TrabajadorDto detailDto)
        {
            //Si no existe abrir nueva pantalla
            EditTrabajadorViewModel screen = ResolveEditViewModel(detailDto);
            // The close action is attached before activation.
            screen.SetCloseAction(MyCloseAction);
            MyConductor.ActivateItem(screen);
        }

        protected EditTrabajadorViewModel ResolveEditViewModel(TrabajadorDto detailDto)
        {
            // The name "currentItem" must match the constructor parameter of the registered type
            // to override it.
            var param = new ParameterOverride("currentItem", detailDto);

            // Resolved through a named registration keyed by the view model's type name.
            DXDockingScreen localDockingScreen =
                ContainerBootstrapper.Container.Resolve<DXDockingScreen>
                (
                    typeof(EditTrabajadorViewModel).Name,
                    param
                );

            EditTrabajadorViewModel editScreen = localDockingScreen as EditTrabajadorViewModel;

            return editScreen;
        }
    }
}
