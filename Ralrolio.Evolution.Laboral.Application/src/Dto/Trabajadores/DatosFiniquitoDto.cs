/*
 * Holds settlement figures for a bound form: the gross annual salary including extra payments, an
 * unpaid-holiday amount with a flag recording that it was set, and the list of pending extra
 * payments. The change state of those payments feeds the DTO's aggregate change check. Setters
 * skip equal values, so change notifications fire only on real changes.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{

    [MapFrom(typeof(DatosFiniquito))]
    public class DatosFiniquitoDto : BaseDto
    {
        #region Listas de Einstein

        private decimal salarioBrutoAnualConPagasExtra;
        public decimal SalarioBrutoAnualConPagasExtra
        {
            get { return salarioBrutoAnualConPagasExtra; }
            set
            {
                if (value == salarioBrutoAnualConPagasExtra) return;
                salarioBrutoAnualConPagasExtra = value;
                NotifyOfPropertyChange(() => SalarioBrutoAnualConPagasExtra);
            }
        }


        private bool anyadirVariacionConceptoVacacionesNoDisfrutadas;

        public bool AnyadirVariacionConceptoVacacionesNoDisfrutadas
        {
            get { return anyadirVariacionConceptoVacacionesNoDisfrutadas; }
            set { anyadirVariacionConceptoVacacionesNoDisfrutadas = value; }
        }
        

        private decimal importeVacacionesNoDisfrutadas;
        public decimal ImporteVacacionesNoDisfrutadas
        {
            get { return importeVacacionesNoDisfrutadas; }
            set
            {
                if (value == importeVacacionesNoDisfrutadas) return;
                importeVacacionesNoDisfrutadas = value;

                // Any change to the amount marks the holiday adjustment to be added. The flag is
                // never reset here, and its own setter raises no notification.
                AnyadirVariacionConceptoVacacionesNoDisfrutadas = true;

                NotifyOfPropertyChange(() => ImporteVacacionesNoDisfrutadas);
            }         
        }

        private IList<PagaExtraFiniquitoDto> pagasExtrasPendientes;

        public IList<PagaExtraFiniquitoDto> PagasExtrasPendientes
        {
            get { return pagasExtrasPendientes; }
            set { pagasExtrasPendientes = value; }
        }

        public override bool AggregatesHasChanges
        {
            // True when at least one pending extra payment reports changes and false for an empty
            // list. The list must be assigned first, because Any is called on it directly.
            get { return PagasExtrasPendientes.Any(x=>x.HasChanges); }
        }

        #endregion
    }
}
