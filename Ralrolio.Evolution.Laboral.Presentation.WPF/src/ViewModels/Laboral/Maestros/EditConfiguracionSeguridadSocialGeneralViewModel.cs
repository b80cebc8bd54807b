/*
 * Holds one social security configuration DTO for an editing screen, raising a change notification
 * whenever it is replaced, and exposes the AyuntamientosReducciones enum values paired with
 * strings.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    #region using

    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
    using Ralrolio.Core.Presentation;
    using Ralrolio.Core.Infraestructure.Utils;
    using System.Collections.Generic;

    #endregion

    public class EditConfiguracionSeguridadSocialGeneralViewModel : DXDockingScreen, IEditConfiguracionSeguridadSocialViewModel
    {
        private ConfiguracionSeguridadSocialDto selectedItem;

        public EditConfiguracionSeguridadSocialGeneralViewModel(ConfiguracionSeguridadSocialDto currentItem)
        {
            // Assigning through the property rather than the field also raises the SelectedItem
            // notification.
            this.SelectedItem = currentItem;
        }

        public ConfiguracionSeguridadSocialDto SelectedItem
        {
            get
            {
                return this.selectedItem;
            }

            set
            {
                this.selectedItem = value;
                // No equality check comes first, so assigning the same instance notifies again.
                this.NotifyOfPropertyChange("SelectedItem");
            }
        }

        public Dictionary<AyuntamientosReducciones, string> AyuntamientosReducciones
        {
            get
            {
                // A new dictionary is built on every read.
                return EnumExtensions.GetTranslatedValues<AyuntamientosReducciones>(false);
            }
        }
    }
}
