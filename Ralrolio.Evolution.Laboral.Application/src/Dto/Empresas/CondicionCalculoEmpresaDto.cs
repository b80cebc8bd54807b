/*
 * Holds a company calculation-condition type and a flag saying whether it applies, as a bindable
 * DTO. Each setter returns early when the incoming value equals the stored one, and otherwise
 * stores it and raises a change notification for that property.
 */
using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof(CondicionCalculoEmpresa))]
    public class CondicionCalculoEmpresaDto : BaseDto
    {
        private bool isApplied;
        private TipoCondicionCalculoEmpresaDto condicionCalculo;

        public TipoCondicionCalculoEmpresaDto CondicionCalculo
        {
            get { return condicionCalculo; }
            set
            {
                // The static Equals accepts null on either side, so clearing an already-null
                // condition triggers no notification.
                if (Equals(value, condicionCalculo)) return;
                condicionCalculo = value;
                NotifyOfPropertyChange(() => CondicionCalculo);
            }
        }

        public bool IsApplied
        {
            get { return isApplied; }
            set
            {
                if (value == isApplied) return;
                isApplied = value;
                NotifyOfPropertyChange(() => IsApplied);
            }
        }  
    }
}
