/*
 * Builds the editor for agrarian-regime tariff groups on top of EditGrupoTarifaViewModel. The
 * public constructor records whether the incoming item had no limits before the base constructor
 * runs, because the base constructor may already fill Limites. The base constructor receives the
 * "Agrario" discriminator, which its GetRegimen maps to General. The private constructor then
 * reloads saved items from the service, or clears any limits the base added for a new item.
 * Finally, the local FillLimites refills an empty list with the agrarian defaults from
 * GrupoTarifaFactory.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    public class EditGrupoTarifaRegimenAgrarioViewModel : EditGrupoTarifaViewModel
    {
        /// <summary>
        /// The sinLimites flag is computed here, before the base constructor runs, so it reflects
        /// the caller's item rather than the list the base may have filled. A null currentItem
        /// gives false.
        /// </summary>
        public EditGrupoTarifaRegimenAgrarioViewModel(IGruposTarifaService<GrupoTarifaDto> service, IEventAggregator eventAggregator, GrupoTarifaDto currentItem, EditGrupoTarifaHeaderViewModel parentView)
            : this(service, eventAggregator, currentItem, parentView, currentItem != null && (currentItem.Limites == null || currentItem.Limites.Count == 0))
        {
        }

        private EditGrupoTarifaRegimenAgrarioViewModel(IGruposTarifaService<GrupoTarifaDto> service, IEventAggregator eventAggregator, GrupoTarifaDto currentItem, EditGrupoTarifaHeaderViewModel parentView, bool sinLimites)
            : base(service, eventAggregator, currentItem, parentView, RegimenEnum.Agrario.ToString())
        {
            // An item that is not new is replaced by a fresh copy from the service by Id, so its
            // stored limits are used. In that case FillLimites only adds defaults if the stored
            // list comes back empty.
            if (SelectedItem != null && !SelectedItem.IsNew)
            {
                SelectedItem = this.Service.GetById(SelectedItem.Id);
            }
            else if (sinLimites && SelectedItem != null && SelectedItem.Limites != null)
            {
                // Removes the General-regimen defaults the base constructor may have added, so the
                // FillLimites call below repopulates with agrarian limits instead.
                SelectedItem.Limites.Clear();
            }

            FillLimites();
        }

        private void FillLimites()
        {
            if (SelectedItem != null)
            {
                if (SelectedItem.Limites == null || SelectedItem.Limites.Count == 0)
                {
                    // Unlike the base version, an existing empty collection is kept and filled in
                    // place; a new one is created only when Limites is null.
                    if (SelectedItem.Limites == null)
                    {
                        SelectedItem.Limites = new ObservableCollection<LimiteGrupoTarifaDto>();
                    }
                    IList<LimiteGrupoTarifa> limites = GrupoTarifaFactory.CreateLimites(RegimenEnum.Agrario);
                    for (int i = 0; i < limites.Count; i++)
                    {
                        SelectedItem.Limites.Add(new LimiteGrupoTarifaDto
                        {
                            GrupoCotizacion = limites[i].GrupoCotizacion,
                            Descripcion = limites[i].Descripcion
                        });
                    }
                }
            }
            // Raised even when SelectedItem is null.
            NotifyOfPropertyChange(() => SelectedItem.Limites);
        }
    }
}
