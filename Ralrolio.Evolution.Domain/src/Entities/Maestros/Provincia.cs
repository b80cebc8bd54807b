/*
 * Stores a province with its codes, name, postcode ranges, country, capital town, town list and
 * calendars. It validates through ProvinciaValidation. AddCalendario is the one method with logic:
 * it lets callers append calendars without first creating the list.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A province of a country, with its capital, its towns, its postcode ranges and the calendars
    /// of its region (CodigoComunidad).
    /// </summary>
    public class Provincia : ValidatableEntity
    {
        protected internal Provincia()
        {
        }

        public string Codigo { get; set; }

        public string Nombre { get; set; }

        public string CodigoComunidad { get; set; }

        /// <summary>
        /// The postcode ranges are kept as one string. This class neither parses nor checks its
        /// format.
        /// </summary>
        public string RangosCodigosPostales { get; set; }

        public virtual Pais Pais { get; set; }

        public virtual Poblacion Capital { get; set; }

        public virtual IList<Calendario> Calendarios { get; set; }

        public virtual IList<Poblacion> Poblaciones { get; set; }

        public override InternalValidationResult Validate()
        {
            return new ProvinciaValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new ProvinciaValidation(), this, ruleSet);
        }

        /// <summary>
        /// AddCalendario rejects a null calendar, creates the list on first use and appends the
        /// calendar without checking for duplicates. It returns the same province, so calls can be
        /// chained.
        /// </summary>
        public Provincia AddCalendario(Calendario calendario)
        {
            if (calendario == null) throw new ArgumentNullException("calendario");
            // Calendarios may still be null when nothing has set it, so the list is created here.
            // Otherwise the Add below would throw.
            if (Calendarios == null) Calendarios = new List<Calendario>();
            Calendarios.Add(calendario);
            return this;
        }
    }
}
