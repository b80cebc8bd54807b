/*
 * Ocupacion is an occupation master entity keyed by Codigo that holds a list of percentage
 * entries. AddPorcentaje validates each entry on its own before adding it and rejects one already
 * in the list. RemovePorcentaje removes entries by the same list equality. The list getter builds
 * an empty list on demand, so callers get a list whichever constructor was used. Validate runs
 * OcupacionValidation, either directly or through DefaultValidators when a rule set is named.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    using Core.Domain.Entities;
    using Core.Infraestructure.Validation;
    using Validation.Maestros;

    public class Ocupacion : ValidatableEntity
    {
        
        /// <summary>
        /// The backing field is also created lazily by the getter, because the two-argument
        /// constructor does not create it.
        /// </summary>
        private IList<PorcentajeOcupacion> porcentajesOcupacion;
        protected internal Ocupacion() { porcentajesOcupacion = new List<PorcentajeOcupacion>(); }
        protected internal Ocupacion(string codigo, string descripcion)
        {
            this.Codigo = codigo;
            this.Descripcion = descripcion;
        }
        [DomainSignature]
        public string Codigo { get; set; }

        public string Descripcion { get; set; }
        /// <summary>
        /// Gets or sets the porcentajes ocupacion.
        /// </summary>
        /// <value>The porcentajes ocupacion.</value>
        public virtual IList<PorcentajeOcupacion> PorcentajesOcupacion
        {
            get { if (porcentajesOcupacion == null) porcentajesOcupacion = new List<PorcentajeOcupacion>(); return porcentajesOcupacion; }
            // Null may be assigned; the next get replaces it with a new empty list.
            set { porcentajesOcupacion = value; }
        }
        /// <summary>
        /// Adds the porcentaje.
        /// </summary>
        /// <param name="porcentaje">The porcentaje.</param>
        public Ocupacion AddPorcentaje(PorcentajeOcupacion porcentaje)
        {
            if (porcentaje == null)
            {
                throw new ArgumentNullException("porcentaje");
            }
            // Validation comes before the duplicate check, so an invalid entry throws
            // ValidationException even if an equal entry is already present.
            InternalValidationResult validationResult = porcentaje.Validate();
            if (!validationResult.IsValid)
            {
                throw new ValidationException(validationResult.GetErrorsAsString());
            }
            // Duplicates are found with the list's Contains, that is PorcentajeOcupacion's Equals,
            // and raise InvalidOperationException with the translated "EntidadYaTienePorcentaje"
            // text.
            if (PorcentajesOcupacion.Contains(porcentaje))
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("EntidadYaTienePorcentaje"));
            }
            PorcentajesOcupacion.Add(porcentaje);

            // Returning this lets several AddPorcentaje calls be chained.
            return this;
        }
        /// <summary>
        /// Removes the porcentaje.
        /// </summary>
        /// <param name="porcentaje">The porcentaje.</param>
        public bool RemovePorcentaje(PorcentajeOcupacion porcentaje)
        {
            if (porcentaje == null)
            {
                throw new ArgumentNullException("porcentaje");
            }

            // Returns false when no equal entry is found; the entry is not validated before
            // removal.
            return PorcentajesOcupacion.Remove(porcentaje);
        }

        public override InternalValidationResult Validate()
        {
            return new OcupacionValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new OcupacionValidation(), this, null, ruleSet);
        }

        /// <summary>
        /// Formats with the current culture, printing "Codigo - Descripcion".
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,"{0} - {1}", Codigo, Descripcion);
        }
    }
}
