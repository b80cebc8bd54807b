/*
 * One disability reduction band over a range of annual income, owned by a PorcentajeIRPF and
 * holding points per disability percentage. It follows the same pattern as LineaPorcentajeIRPF:
 * the constructor creates the list, and the add method throws ArgumentNullException for null and
 * ArgumentException for an entry already in the list. Checks run through
 * MinoracionDiscapacitadosValidation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    using Core.Infraestructure.Validation;
    using Validation.Maestros;

    public class MinoracionDiscapacitados : ValidatableEntity
    {
        protected internal MinoracionDiscapacitados()
        {
            this.PuntosMinoracionPorPorcentajeDiscapacidad = new List<PuntosMinoracionPorDiscapacidad>();
        }

        public decimal DesdeRendimientoAnual { get; set; }

        public decimal HastaRendimientoAnual { get; set; }

        public virtual IList<PuntosMinoracionPorDiscapacidad> PuntosMinoracionPorPorcentajeDiscapacidad { get; set; }

        public virtual PorcentajeIRPF PorcentajeIrpf { get; set; }

        /// <summary>
        /// Returns this so that adds can be chained, as in band.Add(a).Add(b). Adding the same
        /// instance again throws, because Contains finds it.
        /// </summary>
        public MinoracionDiscapacitados AddPuntosMinoracionPorPorcentajeDiscapacidad(PuntosMinoracionPorDiscapacidad puntosMinoracionPorDiscapacidad)
        {
            if (puntosMinoracionPorDiscapacidad == null)
            {
                throw new ArgumentNullException("puntosMinoracionPorDiscapacidad");
            }
            if (PuntosMinoracionPorPorcentajeDiscapacidad.Contains(puntosMinoracionPorDiscapacidad))
            {
                // The translated label is used as a format string, and the entry's text fills its
                // placeholder.
                throw new ArgumentException(string.Format(ResourceProviderFactory.TranslateLabel("PuntosMinoracionPorPorcentajeDiscapacidadYaContiene"), puntosMinoracionPorDiscapacidad));
            }
            PuntosMinoracionPorPorcentajeDiscapacidad.Add(puntosMinoracionPorDiscapacidad);
            return this;
        }

        public override InternalValidationResult Validate()
        {
            return new MinoracionDiscapacitadosValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new MinoracionDiscapacitadosValidation(), this, null, ruleSet);
        }
    }
}
