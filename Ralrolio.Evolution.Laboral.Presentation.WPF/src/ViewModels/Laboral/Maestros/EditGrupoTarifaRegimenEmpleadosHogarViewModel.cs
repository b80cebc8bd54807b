/*
 * Edits a grupo tarifa for the empleados hogar regime. The constructor loads the empleados hogar
 * limits for the item from the service. When the item has no Limites, it adds default ones and, if
 * needed, placeholder empleados hogar limits. Change tracking on the item is enabled only after
 * that, so the defaults are in place before tracking starts.
 */
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    class EditGrupoTarifaRegimenEmpleadosHogarViewModel : BaseEditGrupoTarifaViewModel<GrupoTarifaRegimenEmpleadosHogarDto>, IEditGrupoTarifaViewModel
    {


        public EditGrupoTarifaRegimenEmpleadosHogarViewModel(IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto> service, 
                                       IEventAggregator eventAggregator,
                                       GrupoTarifaRegimenEmpleadosHogarDto currentItem, 
                                       EditGrupoTarifaHeaderViewModel parentView) 
                                    : base(service, eventAggregator, currentItem, parentView)
        {

            // The limits are looked up by the current item's Id and stored on the item before
            // FillLimites checks them.
            currentItem.SetLimitesEmpleadosHogar(service.GetLimitesEmpleadosHogar(currentItem.Id));

            FillLimites();
            // This runs after FillLimites, so any default entries were added before tracking
            // began.
            SelectedItem.EnableTrackChanges();
        }

        private void FillLimites()
        {
            if (SelectedItem != null)
            {
                // Defaults are added only when Limites is null or empty. An item that already has
                // limits keeps them unchanged.
                if (SelectedItem.Limites == null || SelectedItem.Limites.Count == 0)
                {
                    if (SelectedItem.Limites == null)
                    {
                        SelectedItem.Limites = new ObservableCollection<LimiteGrupoTarifaDto>();
                    }
                    // Each factory entry becomes one LimiteGrupoTarifaDto, copying only
                    // GrupoCotizacion and Descripcion.
                    var limites = GrupoTarifaFactory.CreateLimites(RegimenEnum.EmpleadosHogar);
                    for (int i = 0; i < limites.Count; i++)
                    {
                        SelectedItem.Limites.Add(new LimiteGrupoTarifaDto
                        {
                            GrupoCotizacion = limites[i].GrupoCotizacion,
                            Descripcion = limites[i].Descripcion
                        });
                    }

                    // Limits already loaded through SetLimitesEmpleadosHogar are kept. Only a null
                    // collection is replaced by eight empty entries.
                    if (SelectedItem.LimitesEmpleadosHogar == null)
                    {
                        SelectedItem.LimitesEmpleadosHogar = new ObservableCollection<LimiteRegimenEmpleadosHogarDto>();

                        for (int i = 0; i < 8; i++)
                        {
                            SelectedItem.LimitesEmpleadosHogar.Add(new LimiteRegimenEmpleadosHogarDto());
                        }
                    }
                    NotifyOfPropertyChange(() => SelectedItem.LimitesEmpleadosHogar);
                }
            }
            // Notification for Limites is raised even when nothing was added.
            NotifyOfPropertyChange(() => SelectedItem.Limites);
        }
    }
}
