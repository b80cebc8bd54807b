/*
 * Decides whether the RRO feature may open, mirroring the budget restricter but for the RRO
 * module. The CanOpen override returns success in test runs. Otherwise it returns a failing result
 * when the injected licence service reports the RRO module as not activated for the labour product
 * licence. ShowWarning displays a message box with the access and activation labels.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions
{
    public class RegistroRetributivoRestricter : BaseRestricter<IRegistroRetributivoRestriction>, IWarningRestricter
    {
        public RegistroRetributivoRestricter(ILicenciaService licenciaService)
        {
            LicenciaService = licenciaService;
        }

        private ILicenciaService LicenciaService { get; set; }

        protected override RestricterResult CanOpen(IRegistroRetributivoRestriction restriction)
        {
            // Checked first, so tests never depend on the licence service or an activated licence.
            if (ConfigManager.IsTesting())
            {
                return RestricterResult.SuccessResult;
            }
            if (!LicenciaService.HasActivatedModulo(Core.Application.ModuloEnum.EvolutionLaboral_RRO, Core.Domain.VariablesAccesibles.LicenciaProductoLaboral))
            {
                // Both flags false marks the denial; what each flag means is defined by
                // RestricterResult.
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
