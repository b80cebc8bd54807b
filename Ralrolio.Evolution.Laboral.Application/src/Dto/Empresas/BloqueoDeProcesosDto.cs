/*
 * Holds a lock on one centre between two periods as bindable properties, mapped from
 * BloqueoDeProcesos. Each setter returns early on an equal value, and otherwise stores it and
 * raises NotifyOfPropertyChange. The setters accept any pair of periods, and their order is not
 * checked in this class.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    /// <summary>
    /// Bloqueo de procesos (cálculo de nóminas) de un centro entre dos periodos.
    /// </summary>
    [MapFrom(typeof(BloqueoDeProcesos))]
    public class BloqueoDeProcesosDto : BaseDto
    {
        private CentroListDto centro;
        private DateTime periodoInicial;
        private DateTime? periodoFinal;
        private bool bloqueoCalculoNominas;

        public CentroListDto Centro
        {
            get { return this.centro; }
            set
            {
                // Equals defers to CentroListDto's own equality, so replacing the centre with an
                // equal instance can return early without storing it.
                if (Equals(value, this.centro)) return;
                this.centro = value;
                this.NotifyOfPropertyChange(() => this.Centro);
            }
        }

        public DateTime PeriodoInicial
        {
            get { return this.periodoInicial; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs just in Kind is
                // not stored and raises nothing.
                if (Equals(value, this.periodoInicial)) return;
                this.periodoInicial = value;
                this.NotifyOfPropertyChange(() => this.PeriodoInicial);
            }
        }

        public DateTime? PeriodoFinal
        {
            get { return this.periodoFinal; }
            set
            {
                // Null against null counts as equal, but null against a date does not, so clearing
                // the end date notifies.
                if (Equals(value, this.periodoFinal)) return;
                this.periodoFinal = value;
                this.NotifyOfPropertyChange(() => this.PeriodoFinal);
            }
        }

        public bool BloqueoCalculoNominas
        {
            get { return this.bloqueoCalculoNominas; }
            set
            {
                // Setting the same boolean again does nothing, while toggling it stores the value
                // and notifies.
                if (Equals(value, this.bloqueoCalculoNominas)) return;
                this.bloqueoCalculoNominas = value;
                this.NotifyOfPropertyChange(() => this.BloqueoCalculoNominas);
            }
        }
    }
}
