/*
 * Extends DomicilioDto with a single extra RepresentanteComercialDto reference and no logic.
 * Nothing here requires that reference, so it stays null until assigned.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Clientes; 

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
   [MapFrom(typeof(DomicilioTercero))]
    public class DomicilioTerceroDto : DomicilioDto
    {
        public DomicilioTerceroDto()
        {
        }
        #region Propiedades
        private RepresentanteComercialDto representanteComercial;
        public RepresentanteComercialDto RepresentanteComercial
        {
            get { return representanteComercial; }
            set { representanteComercial = value; }

        }

        #endregion
    }
}
