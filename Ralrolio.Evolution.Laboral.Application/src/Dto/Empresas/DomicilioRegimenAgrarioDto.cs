/*
 * Address DTO that adds two free-text names to DomicilioDto and is tagged by MapFrom for mapping
 * from the DomicilioRegimenAgrario entity.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

    [MapFrom(typeof(DomicilioRegimenAgrario))]
    public class DomicilioRegimenAgrarioDto : DomicilioDto
    {
        public DomicilioRegimenAgrarioDto()
        {
        }

        /// <summary>
        /// Stays null until assigned; no length or emptiness rule is enforced here.
        /// </summary>
        public string NombreExplotacionAgraria

        {
            get;
            set;
        }

        public string NombreLocalActuacion
        {
            get;
            set;
        }
    }
}
