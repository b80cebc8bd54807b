/*
 * Address DTO that adds an integer ZonaId to DomicilioDto and is tagged for mapping from
 * DomicilioRegimenMar.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

    [MapFrom(typeof(DomicilioRegimenMar))]
    public class DomicilioRegimenMarDto : DomicilioDto
    {
        public DomicilioRegimenMarDto()
        {
        }

        /// <summary>
        /// Defaults to 0 when unset; nothing here checks that it matches an existing zone.
        /// </summary>
        public int ZonaId
        {
            get;
            set;
        }
    }
}
