/*
 * Pairs a monthly contribution amount with a ZonaMaritimaDto, and its MapFrom also names
 * LimiteGrupoRegimenMar. Both setters store the value and notify only when it differs from the one
 * held.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Representa el Limite por Grupo de Cotización del Regimen del Mar
    /// </summary>
    [MapFrom(typeof(LimiteGrupoRegimenMar))]
    public class LimiteRegimenMarDto : BaseDto
    {
        /// <summary>
        /// A new instance holds 0 here and a null zone, because the constructor sets neither value.
        /// </summary>
        private decimal cotizacionMensual;

        /// <summary>
        /// Constructor
        /// </summary>
        public LimiteRegimenMarDto()
        {
        }

        /// <summary>
        /// Cotizacion Mensual
        /// </summary>
        public decimal CotizacionMensual
        {
            get
            {
                return this.cotizacionMensual;
            }
            set
            {
                if (value != this.cotizacionMensual)
                {
                    this.cotizacionMensual = value;
                    this.NotifyOfPropertyChange(() => this.CotizacionMensual);
                }
            }
        }

        private ZonaMaritimaDto zonaMaritima;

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
                // Only assigning a different zone object raises ZonaMaritima. Edits to the fields
                // of the zone already held are not reported by this property.
                if (value != this.zonaMaritima)
                {
                    this.zonaMaritima = value;
                    this.NotifyOfPropertyChange(() => this.ZonaMaritima);
                }
            }
        }
    }
}
