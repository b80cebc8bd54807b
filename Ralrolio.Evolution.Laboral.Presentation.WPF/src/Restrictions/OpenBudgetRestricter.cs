/*
 * Decides whether the budget feature may open. The CanOpen override lets every request through
 * during test runs. Otherwise it asks the injected licence service whether the budget module is
 * activated under the labour product licence, and fails when it is not. ShowWarning separately
 * shows a message box with the access and activation labels.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions
{
    public class OpenBudgetRestricter : BaseRestricter<IOpenBudgetRestriction>, IWarningRestricter
    {
        public OpenBudgetRestricter(ILicenciaService licenciaService)
        {
            LicenciaService = licenciaService;
        }

        private ILicenciaService LicenciaService { get; set; }

        protected override RestricterResult CanOpen(IOpenBudgetRestriction restriction)
        {
            // Test runs return success before the licence service is queried, so activation state
            // is irrelevant there.
            if (ConfigManager.IsTesting())
            {
                return RestricterResult.SuccessResult;
            }
            if (!LicenciaService.HasActivatedModulo(Core.Application.ModuloEnum.EvolutionLaboral_Presupuesto, Core.Domain.VariablesAccesibles.LicenciaProductoLaboral))
            {
                // Unactivated module yields a result with both flags false rather than the shared
                // success instance.
                return new RestricterResult(false, false);
            }
            return RestricterResult.SuccessResult;
        }

        public void ShowWarning()
        {
            DisplayMessagesHelper.ShowMessageBox(Labels.Acceso, Labels.ActivacionMensaje);
        }
    }
}
