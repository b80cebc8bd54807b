/*
 * Carries one contribution group's limit for the sea regime: the group number, a description and a
 * monthly contribution amount, with MapFrom pointing at LimiteGrupoRegimenMar. Only
 * GrupoCotizacion is marked IsRequired; Descripcion and CotizacionMensual have no validation
 * attribute. Each setter notifies only when the new value differs from the stored one. Instances
 * of this type are the items of ZonaGrupoRegimenMarDto.LimitesGrupoRegimenMar.
 */
using System;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Representa el Limite por Grupo de Cotización del Regimen del Mar
    /// </summary>
    [MapFrom(typeof(LimiteGrupoRegimenMar))]
    public class LimiteGrupoRegimenMarDto : BaseDto
    {
        private int grupoCotizacion;
        private string descripcion;
        private decimal cotizacionMensual;

        /// <summary>
        /// Código
        /// </summary>
        [IsRequired]
        public int GrupoCotizacion
        {
            get
            {
                return this.grupoCotizacion;
            }
            set
            {
                if (value != this.grupoCotizacion)
                {
                    this.grupoCotizacion = value;
                    this.NotifyOfPropertyChange(() => this.GrupoCotizacion);
                }
            }
        }

        /// <summary>
        /// Descripcion.
        /// </summary>
        public String Descripcion
        {
            get { return this.descripcion; }
            set
            {
                if (value != this.descripcion)
                {
                    this.descripcion = value;
                    this.NotifyOfPropertyChange(() => this.Descripcion);
                }
            }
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
                // Decimal equality ignores scale. With 1.0 stored, assigning 1.00 counts as equal,
                // so the field keeps 1.0 and no notification is raised.
                if (value != this.cotizacionMensual)
                {
                    this.cotizacionMensual = value;
                    this.NotifyOfPropertyChange(() => this.CotizacionMensual);
                }
            }
        }
    }
}
