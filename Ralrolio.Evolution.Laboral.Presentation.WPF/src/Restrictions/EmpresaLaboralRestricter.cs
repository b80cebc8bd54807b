/*
 * Decides whether a screen tied to a company may open, based on the current user's selected
 * company having a labor counterpart. CanOpen reads the selection from the user provider and asks
 * the labor service for its concrete id, allowing opening only when both exist. ShowWarning shows
 * a translated message box asking for a labor company to be selected.
 */
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Presentation.Restrictions;
using DevExpress.Xpf.Core;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions
{
    public class EmpresaLaboralRestricter : BaseRestricter<IEmpresaRestriction>, IWarningRestricter
    {
        public EmpresaLaboralRestricter(
            IRalrolioAuthenticationProvider authenticationProvider,
            IEmpresaLaboralService empresaLaboralService
        )
        {
            AuthenticationProvider = authenticationProvider;
            EmpresaLaboralService = empresaLaboralService;
        }
        private IRalrolioAuthenticationProvider AuthenticationProvider { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        protected override RestricterResult CanOpen(IEmpresaRestriction restriction)
        {
            // The selection is read on every call, so the result follows whatever company the user
            // has currently chosen.
            var empresa = RalrolioUserProvider.GetCurrentUser().SelectedEmpresa;
            if (empresa == null)
            {
                return new RestricterResult(false, false);
            }
            // A concrete id of 0 means the selected company has no labor record, giving the same
            // refusal as having no selection.
            if (EmpresaLaboralService.GetConcreteEmpresaId(empresa.Id) == 0)
            {
                return new RestricterResult(false, false);
            }
            return RestricterResult.SuccessResult;
        }

        public void ShowWarning()
        {
            // Both texts are dialog resource keys translated at display time.
            DXMessageBox.Show(
                ResourceProviderFactory.TranslateDialogLabel("SelectedEmpresaLaboralRequired", null), 
                ResourceProviderFactory.TranslateDialogLabel("CreateEmpresaLaboral", null), 
                MessageBoxButton.OK, 
                MessageBoxImage.Asterisk);
        }
    }
}
