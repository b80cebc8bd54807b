/*
 * Extends VariacionBaseDto with the start, end and accrual dates of a processing-salary variation
 * and its list of regulatory bases. Each property stores and notifies only on change. The With
 * methods set one date through that same setter and return this, so a caller can build and fill
 * the object in a single chained expression.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones
{
    /// <summary>
    /// Variación de salarios de tramitación: el periodo que cubren, la fecha en que se devengan y sus
    /// bases reguladoras.
    /// </summary>
    [MapFrom(typeof(VariacionSalariosTramitacion))]
    public class VariacionSalariosTramitacionDto : VariacionBaseDto
    {
        private DateTime fechaInicio;
        private DateTime fechaFin;
        private DateTime fechaDevengo;
        private IList<BaseReguradoraSalariosTramitacionDto> basesReguladoras;

        public DateTime FechaInicio
        {
            get { return this.fechaInicio; }
            set
            {
                // DateTime.Equals compares ticks and ignores Kind, so an equal date with another
                // Kind returns early. All three dates start as default(DateTime) until set.
                if (Equals(value, this.fechaInicio)) return;
                this.fechaInicio = value;
                this.NotifyOfPropertyChange(() => this.FechaInicio);
            }
        }

        public DateTime FechaFin
        {
            get { return this.fechaFin; }
            set
            {
                if (Equals(value, this.fechaFin)) return;
                this.fechaFin = value;
                this.NotifyOfPropertyChange(() => this.FechaFin);
            }
        }

        public DateTime FechaDevengo
        {
            get { return this.fechaDevengo; }
            set
            {
                if (Equals(value, this.fechaDevengo)) return;
                this.fechaDevengo = value;
                this.NotifyOfPropertyChange(() => this.FechaDevengo);
            }
        }

        public IList<BaseReguradoraSalariosTramitacionDto> BasesReguladoras
        {
            get { return this.basesReguladoras; }
            set
            {
                // Equality here is whatever the assigned list's Equals gives. Adding to or
                // removing from the current list does not go through this setter and raises
                // nothing from this class.
                if (Equals(value, this.basesReguladoras)) return;
                this.basesReguladoras = value;
                this.NotifyOfPropertyChange(() => this.BasesReguladoras);
            }
        }

        /// <summary>
        /// Returns this, not a copy: new
        /// VariacionSalariosTramitacionDto().WithFechaInicio(a).WithFechaFin(b) changes and returns
        /// the same instance, raising the same notifications the plain setters would.
        /// </summary>
        public VariacionSalariosTramitacionDto WithFechaInicio(DateTime fechaInicio)
        {
            FechaInicio = fechaInicio;
            return this;
        }

        public VariacionSalariosTramitacionDto WithFechaFin(DateTime fechaFin)
        {
            FechaFin = fechaFin;
            return this;
        }

        public VariacionSalariosTramitacionDto WithFechaDevengo(DateTime fechaDevengo)
        {
            FechaDevengo = fechaDevengo;
            return this;
        }
    }
}
