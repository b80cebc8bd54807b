/*
 * Edits a maritime social security configuration. Assigning a different SelectedItem reloads the
 * ZonasMaritimas list from the service, keyed by the item's RegimenLaboral Id. TiposEmbarcacion
 * exposes the translated values of T81Enum.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    public class EditConfiguracionSeguridadSocialMarViewModel : DXDockingScreen, IEditConfiguracionSeguridadSocialViewModel
    {
        ConfiguracionSeguridadSocialDto selectedItem;

        private IEmpresaLaboralService Service { get; set; }

        public EditConfiguracionSeguridadSocialMarViewModel(IEmpresaLaboralService service, 
                                                            ConfiguracionSeguridadSocialMarDto currentItem)
        {
            // Service has to be set before SelectedItem, because the setter calls it.
            Service = service;

            SelectedItem = currentItem;
        }

        public ConfiguracionSeguridadSocialDto SelectedItem  
        { 
            get => selectedItem;
            set
            {
                // Assigning the same instance does nothing, so the zones are not reloaded.
                // Assigning null while nothing is selected also does nothing.
                if (SelectedItem != value)
                {
                    selectedItem = value;
                    NotifyOfPropertyChange(nameof(SelectedItem));
                    // Null is passed as the Id when the new value is null.
                    ZonasMaritimas = 
                        new ObservableCollection<ZonaMaritimaDto>(Service.GetZonasMaritimas(value?.RegimenLaboral.Id));
                }
            }
        }

        /// <summary>
        /// A new dictionary is built on every read.
        /// </summary>
        public Dictionary<T81Enum, string> TiposEmbarcacion =>
            EnumExtensions.GetTrasnlatedValuesWithValueAtributte<T81Enum>(true, true);

        private ObservableCollection<ZonaMaritimaDto> zonasMaritimas;

        public ObservableCollection<ZonaMaritimaDto> ZonasMaritimas
        {
            get => zonasMaritimas;
            set
            {
                zonasMaritimas = value;
                NotifyOfPropertyChange(nameof(ZonasMaritimas));
            }
        }

    }
}
