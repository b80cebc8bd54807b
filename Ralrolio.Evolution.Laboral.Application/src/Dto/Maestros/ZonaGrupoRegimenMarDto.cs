/*
 * Groups the contribution-group limits of the sea regime under one zone, holding a ZonaEnum value,
 * a ZonaMaritimaDto and a collection of LimiteGrupoRegimenMarDto, mapped through MapFrom to
 * ZonaGrupoRegimenMar. The constructor creates the limits collection empty. AggregatesHasChanges
 * looks into those limits, so a change in any child marks this object as having aggregate changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Representa el Grupo de Cotización del Regimen del Mar por zona.
    /// </summary>
    [MapFrom(typeof(ZonaGrupoRegimenMar))]
    public class ZonaGrupoRegimenMarDto : BaseDto
    {
        private ZonaEnum zona;
        private ZonaMaritimaDto zonaMaritima;        
        private ObservableCollection<LimiteGrupoRegimenMarDto> limitesGrupoRegimenMar;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ZonaGrupoRegimenMarDto()
        {
            this.LimitesGrupoRegimenMar = new ObservableCollection<LimiteGrupoRegimenMarDto>();
        }

        /// <summary>
        /// Zona
        /// </summary>
        public ZonaEnum Zona
        {
            get
            {
                return this.zona;
            }
            set
            {
                // Zona is stored separately from ZonaMaritima, and setting one does not update the
                // other.
                if (value != this.zona)
                {
                    this.zona = value;
                    this.NotifyOfPropertyChange(() => this.Zona);
                }
            }
        }

        /// <summary>
        /// Zona Maritima
        /// </summary>
        public ZonaMaritimaDto ZonaMaritima
        {
            get
            {
                return this.zonaMaritima;
            }
            set
            {
                if (value != this.zonaMaritima)
                {
                    this.zonaMaritima = value;                    
                    this.NotifyOfPropertyChange(() => this.ZonaMaritima);
                }
            }
        }

        /// <summary>
        /// Limites por Grupo de Cotización.
        /// </summary>
        public ObservableCollection<LimiteGrupoRegimenMarDto> LimitesGrupoRegimenMar
        {
            get { return this.limitesGrupoRegimenMar; }
            // This setter neither compares nor notifies, so replacing the collection is silent.
            // AggregatesHasChanges reads whichever collection is current.
            set { this.limitesGrupoRegimenMar = value; }
        }

        /// <summary>
        /// Indica si hubo o no cambios en la entidad DTO Principal.
        /// </summary>
        public override bool AggregatesHasChanges
        {
            get
            {
                // Returns false when the collection is null or empty. Otherwise it returns true as
                // soon as one limit reports HasChangesWithAggregates; for example, three limits
                // with only the second changed give true.
                return this.LimitesGrupoRegimenMar != null && this.LimitesGrupoRegimenMar.Any(x => x.HasChangesWithAggregates);
            }
        }
    }
}
