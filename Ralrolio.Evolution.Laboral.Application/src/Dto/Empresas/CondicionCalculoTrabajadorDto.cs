/*
 * Holds a worker calculation-condition type with two applied flags, one three-state and one for
 * the work centre, as a bindable DTO. Every setter ignores unchanged values and notifies only on a
 * real change.
 */
using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof(CondicionCalculoTrabajador))]
    public class CondicionCalculoTrabajadorDto : BaseDto
    {
        private TipoCondicionCalculoTrabajadorDto condicionCalculo;
        private bool isAppliedInCentro;
        /// <summary>
        /// Nullable, so this flag can be true, false or not set, unlike the company flag.
        /// </summary>
        private bool? isApplied;

        public TipoCondicionCalculoTrabajadorDto CondicionCalculo
        {
            get { return condicionCalculo; }
            set
            {
                if (Equals(value, condicionCalculo)) return;
                condicionCalculo = value;
                NotifyOfPropertyChange(() => CondicionCalculo);
            }
        }

        public bool? IsApplied
        {
            get { return isApplied; }
            set
            {
                // Lifted nullable equality: null to null returns early, while null to false counts
                // as a change and notifies.
                if (value == isApplied) return;
                isApplied = value;
                NotifyOfPropertyChange(() => IsApplied);
            }
        }

        public bool IsAppliedInCentro
        {
            get { return isAppliedInCentro; }
            set
            {
                // A plain bool, so it has no unset state and starts false.
                if (value == isAppliedInCentro) return;
                isAppliedInCentro = value;
                NotifyOfPropertyChange(() => IsAppliedInCentro);
            }
        }
    }
}
