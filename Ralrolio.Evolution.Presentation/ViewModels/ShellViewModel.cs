using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Unity;

namespace Ralrolio.Evolution.Presentation.ViewModels
{
    /// <summary>
    /// The main window: the application menu and the open screens as document tabs, one active.
    /// </summary>
    public class ShellViewModel : DevExpressConductorOneActive<IScreen>
    {
        private readonly IMenuProvider menuProvider;
        private readonly IAuthorizationManager authorizationManager;
        private readonly IEmpresaService empresaService;
        private readonly IRalrolioAuthenticationProvider authenticationProvider;
        private IList<MenuOptionDto> menuOptions;
        private IList<EmpresaSelectableDto> empresas;

        public ShellViewModel(IMenuProvider menuProvider, IAuthorizationManager authorizationManager, IEmpresaService empresaService,
                              IRalrolioAuthenticationProvider authenticationProvider)
        {
            this.menuProvider = menuProvider;
            this.authorizationManager = authorizationManager;
            this.empresaService = empresaService;
            this.authenticationProvider = authenticationProvider;
            DisplayName = "Ralrolio Evolution";
        }

        public IList<MenuOptionDto> MenuOptions
        {
            get => menuOptions;
            private set
            {
                menuOptions = value;
                NotifyOfPropertyChange(nameof(MenuOptions));
            }
        }

        /// <summary>
        /// The companies the signed-in user may open.
        /// </summary>
        public IList<EmpresaSelectableDto> Empresas
        {
            get => empresas;
            private set
            {
                empresas = value;
                NotifyOfPropertyChange(nameof(Empresas));
            }
        }

        /// <summary>
        /// The company the user works on: the screens read it from the signed-in user.
        /// </summary>
        public EmpresaSelectableDto SelectedEmpresa
        {
            get => authenticationProvider.GetCurrentUser()?.SelectedEmpresa;
            set
            {
                authenticationProvider.SetCurrentUserSelectedEmpresa(value);
                NotifyOfPropertyChange(nameof(SelectedEmpresa));
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            MenuOptions = menuProvider.GetMenuOptionsWithChildrens();
            EnableByPermission(MenuOptions);
            Empresas = empresaService.GetAllEmpresas();
        }

        /// <summary>
        /// An entry is open to the user who holds its access permission; one without it is open
        /// to all.
        /// </summary>
        private void EnableByPermission(IEnumerable<MenuOptionDto> options)
        {
            foreach (MenuOptionDto option in options ?? Enumerable.Empty<MenuOptionDto>())
            {
                option.IsEnabled = string.IsNullOrEmpty(option.AccesoPermission) || authorizationManager.HasPermission(option.AccesoPermission);
                EnableByPermission(option.Childrens);
            }
        }

        /// <summary>
        /// Shows the screen registered under the entry's Action: the open tab of that screen, or a
        /// new one when the restricters let it open. Entries that name no screen open nothing.
        /// </summary>
        public void OpenMenuOption(MenuOptionDto option)
        {
            if (option == null || !option.IsEnabled || !ContainerBootstrapper.Container.IsRegistered<DXDockingScreen>(option.Action))
                return;
            // The video-tutorial entries share one screen: each entry has its own tab, whose title
            // (the entry's name) picks the video.
            string entryKey = option.Action + "/" + option.Name;
            IScreen screen = GetScreenByKey(entryKey) ?? GetScreenByKey(option.Action);
            if (screen is DXDockingScreen open && open.IsVideoTutorialViewModel && open.ScreenKey != entryKey)
                screen = null;
            if (screen == null)
            {
                var newScreen = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(option.Action);
                if (!CanOpen(newScreen))
                    return;
                if (newScreen.IsVideoTutorialViewModel)
                {
                    newScreen.ScreenKey = entryKey;
                    newScreen.DisplayName = option.Name;
                }
                newScreen.SetCloseAction(CloseAction);
                screen = newScreen;
            }
            ActivateItem(screen);
        }

        /// <summary>
        /// The restricters' verdict; one that can't be reached (the licence server with nothing
        /// listening, no licence in the preferences) refuses.
        /// </summary>
        private static bool CanOpen(DXDockingScreen screen)
        {
            try
            {
                return ContainerBootstrapper.Resolve<IRestrictersChecker>().CheckRestrictions(screen, true).CanOpenViewModel;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The window closes when every open screen lets its tab close.
        /// </summary>
        public override void CanClose(Action<bool> callback)
        {
            callback(Items.OfType<DXDockingScreen>().All(screen => screen.CanCloseTab(true)));
        }
    }
}
