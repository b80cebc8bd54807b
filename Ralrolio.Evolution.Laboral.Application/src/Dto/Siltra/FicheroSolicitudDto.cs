/*
 * Common fields inherited by each SILTRA request class: the authorised sender, the period bounds
 * and the liquidation type, each marked IsRequired.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
    using System;

    /// <summary>
    /// Informción genérica de una <see cref="FicheroDto">solicitud</see> SILTRA
    /// </summary>
    public class FicheroSolicitudDto : BaseDto
    {
        [IsRequired]
        public AutorizadoSistemaRed Autorizado { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unassigned bound holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        [IsRequired]
        public DateTime PeriodoDesde { get; set; }
        [IsRequired]
        public DateTime PeriodoHasta { get; set; }
        [IsRequired]
        public TipoLiquidacionEnum TipoLiquidacion { get; set; }
    }
}
