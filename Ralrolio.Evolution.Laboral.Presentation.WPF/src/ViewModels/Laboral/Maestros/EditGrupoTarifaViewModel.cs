/*
 * Edits a tariff group and seeds its per-contribution-group limits from GrupoTarifaFactory
 * according to a regimen discriminator string. The constructor derives the bullfighting flag and
 * the daily-maximum column title from the discriminator, then fills limits only when the item has
 * none. Any discriminator other than the Taurinos name resolves to the General regimen. Subclasses
 * such as the agrarian editor run their own constructor logic after this.
 */
using Ralrolio.Core.Presentation.Restricters;
using Caliburn.Micro;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using System;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// Shared editor for tariff groups. EsRegimenTaurino and TituloMaximoDia are fixed at
    /// construction and do not raise change notifications.
    /// </summary>
    [EditPermissionRestriction("CrudGruposTarifa")]
    public class EditGrupoTarifaViewModel : BaseEditGrupoTarifaViewModel<GrupoTarifaDto>, IEditGrupoTarifaViewModel, IEditPermissionRestriction
    {
        public EditGrupoTarifaViewModel(IGruposTarifaService<GrupoTarifaDto> service, IEventAggregator eventAggregator,
                                        GrupoTarifaDto currentItem, EditGrupoTarifaHeaderViewModel parentView, String discriminator)
            : base(service, eventAggregator, currentItem, parentView)
        {
            // The comparison is an ordinal match against the enum member's name, so only the exact
            // text "Taurinos" sets the flag.
            EsRegimenTaurino = discriminator == RegimenEnum.Taurinos.ToString();

            // For the bullfighting regimen the column is labelled as an amount on account per day;
            // otherwise it is labelled as a daily maximum.
            TituloMaximoDia = EsRegimenTaurino ? ResourceProviderFactory.TranslateLabel("ACuentaDia") : ResourceProviderFactory.TranslateLabel("MaximoDia");

            FillLimites(discriminator);
        }

        public bool EsRegimenTaurino { get; set; }

        public string TituloMaximoDia { get; set; }

        private void FillLimites(String discriminator)
        {
            RegimenEnum regimen = GetRegimen(discriminator);
            if (SelectedItem != null)
            {
                // Existing non-empty limits are left untouched. A null or empty list is replaced
                // by a new collection, so an empty instance passed in is discarded.
                if (SelectedItem.Limites == null || SelectedItem.Limites.Count == 0)
                {
                    SelectedItem.Limites = new ObservableCollection<LimiteGrupoTarifaDto>();
                    // Each factory limit contributes only GrupoCotizacion and Descripcion; the
                    // other DTO fields keep their defaults.
                    IList<LimiteGrupoTarifa> limites = GrupoTarifaFactory.CreateLimites(regimen);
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
            NotifyOfPropertyChange(() => SelectedItem.Limites);
        }

        /// <summary>
        /// Maps a discriminator to a regimen. For example, "Taurinos" gives Taurinos, while
        /// "General", "Agrario", null or any other text all give General.
        /// </summary>
        private RegimenEnum GetRegimen(String discriminator)
        {
            if (discriminator == RegimenEnum.Taurinos.ToString())
            {
                return RegimenEnum.Taurinos;
            }
            else if (discriminator == RegimenEnum.General.ToString())
            {
                return RegimenEnum.General;
            }
            return RegimenEnum.General;
        }

        /// <summary>
        /// The explicit interface member forwards to the base class flag, so the permission
        /// restricter reads and writes the same value.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions { get => base.EditDisabledByPermissions; set => base.EditDisabledByPermissions = value; }
    }
}
