/*
 * Extends a tariff group DTO, mapped from the household-employee regime entity, with a collection
 * of retribution limit brackets. The constructor creates the collection so it is not null from the
 * start. Change detection combines the base group's aggregate state with the state of every
 * bracket.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(GrupoTarifaRegimenEmpleadosHogar))]
    public class GrupoTarifaRegimenEmpleadosHogarDto : GrupoTarifaDto
    {
        private ObservableCollection<LimiteRegimenEmpleadosHogarDto> limitesEmpleadosHogar;

        public GrupoTarifaRegimenEmpleadosHogarDto() : base(){
            this.LimitesEmpleadosHogar = new ObservableCollection<LimiteRegimenEmpleadosHogarDto>();
        }

        public ObservableCollection<LimiteRegimenEmpleadosHogarDto> LimitesEmpleadosHogar
        {
            get { return limitesEmpleadosHogar; }
            set
            {
                // Raises a notification only when a different collection instance is assigned.
                // Items added to or removed from the existing collection are not reported through
                // this setter.
                if (value != limitesEmpleadosHogar)
                {
                    limitesEmpleadosHogar = value;
                    NotifyOfPropertyChange("LimitesEmpleadosHogar");
                }
            }
        }

        /// <summary>
        /// Loads brackets only when the collection is empty, writing to the field directly with no
        /// property notification. Once items exist, later calls are ignored, and the given
        /// instances are added as they are.
        /// </summary>
        public void SetLimitesEmpleadosHogar(IList<LimiteRegimenEmpleadosHogarDto> limites)
        {
            if (this.limitesEmpleadosHogar == null)
                this.limitesEmpleadosHogar = new ObservableCollection<LimiteRegimenEmpleadosHogarDto>();
            if (this.limitesEmpleadosHogar.Count == 0)
                foreach (var limite in limites)
                    this.limitesEmpleadosHogar.Add(limite);
        }

        public override bool AggregatesHasChanges
        {
            get
            {
                // Reports a change if the base reports one or if any single bracket reports
                // HasChangesWithAggregates.
                return base.AggregatesHasChanges || LimitesEmpleadosHogar.Any(x => x.HasChangesWithAggregates);
            }
        }
    }
}
