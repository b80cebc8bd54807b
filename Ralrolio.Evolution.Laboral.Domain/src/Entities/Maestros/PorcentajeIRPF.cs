/*
 * Groups the IRPF withholding tables for one year, starting month and Diputacion: lines for pay
 * ranges and bands for disability reductions. Both lists start null and can only be replaced
 * inside the class hierarchy, so callers fill them through the add methods. Each add method
 * creates its list on first use and, unlike the adds in the child classes, does not reject
 * repeated entries.
 */
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    using Core.Domain.Exceptions;
    using Core.Domain.Entities;
    using Core.Infraestructure.Validation;
    using Validation.Maestros;

    public class PorcentajeIRPF : ValidatableEntity
    {
        protected internal PorcentajeIRPF() { }

        [DomainSignature]
        public int Anyo { get; set; }

        [DomainSignature]
        public int MesInicioAplicacion { get; set; }

        [DomainSignature]
        public virtual DiputacionEnum Diputacion { get; set; }

        /// <summary>
        /// Stays null until the first AddLineaPorcentaje call, so code that reads it must handle a
        /// missing list.
        /// </summary>
        public virtual IList<LineaPorcentajeIRPF> Lineas { get; protected set; }

        public virtual IList<MinoracionDiscapacitados> MinoracionDiscapacitados { get; protected set; }

        public override InternalValidationResult Validate()
        {
            return new PorcentajeIRPFValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new PorcentajeIRPFValidation(), this, null, ruleSet);
        }

        /// <summary>
        /// Has the same effect as assigning the public Diputacion property.
        /// </summary>
        public void SetDiputacion(DiputacionEnum diputacion)
        {
            this.Diputacion = diputacion;
        }

        /// <summary>
        /// Throws ArgumentNullException for null, and otherwise appends the line and returns this
        /// for chaining.
        /// </summary>
        public PorcentajeIRPF AddLineaPorcentaje(LineaPorcentajeIRPF linea)
        {
            if (linea == null)
            {
                throw new ArgumentNullException("linea");
            }
            if (Lineas == null)
            {
                Lineas = new List<LineaPorcentajeIRPF>();
            }
            Lineas.Add(linea);
            return this;
        }

        public PorcentajeIRPF AddMinoracionDiscapacitados(MinoracionDiscapacitados minoracion)
        {
            if (minoracion == null)
            {
                throw new ArgumentNullException("minoracion");
            }
            if (this.MinoracionDiscapacitados == null)
            {
                this.MinoracionDiscapacitados = new List<MinoracionDiscapacitados>();
            }
            this.MinoracionDiscapacitados.Add(minoracion);
            return this;
        }

        public override string ToString()
        {
            // Shows the year and the name of the Diputacion enum value, formatted in the current
            // culture. For example, the year 2020 gives "2020 - " followed by that name.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", this.Anyo, this.Diputacion);
        }
    }
}
