/*
 * One IRPF withholding line for a range of gross annual pay, owned by a PorcentajeIRPF and holding
 * one percentage per number of children. Entries are added through AddPorcentajePorNumeroHijos,
 * which rejects null and repeated entries. The line validates itself with
 * LineaPorcentajeIRPFForalValidation.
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

    public class LineaPorcentajeIRPF : ValidatableEntity
    {
        /// <summary>
        /// The list is created here so that the add method can call Contains without first checking
        /// for null.
        /// </summary>
        protected internal LineaPorcentajeIRPF()
        {
            this.PorcentajePorNumeroHijos = new List<PorcentajeIRPFPorNumeroHijos>();
        }

        public decimal DesdeRetribucionBrutaAnual { get; set; }

        public decimal HastaRetribucionBrutaAnual { get; set; }

        public virtual IList<PorcentajeIRPFPorNumeroHijos> PorcentajePorNumeroHijos { get; set; }

        public virtual PorcentajeIRPF PorcentajeIrpf { get; set; }

        public LineaPorcentajeIRPF AddPorcentajePorNumeroHijos(PorcentajeIRPFPorNumeroHijos porcentajeIrpfPorNumeroHijos)
        {
            if (porcentajeIrpfPorNumeroHijos == null)
            {
                throw new ArgumentNullException("porcentajeIrpfPorNumeroHijos");
            }
            // A repeat is found by the list's Contains, so the result depends on how the entry's
            // Equals compares. The error message is a translated label used as a format string,
            // with the entry's text filling its placeholder.
            if (PorcentajePorNumeroHijos.Contains(porcentajeIrpfPorNumeroHijos))
            {
                throw new ArgumentException(string.Format(ResourceProviderFactory.TranslateLabel("PorcentajePorNumeroHijosYaContieneX"), porcentajeIrpfPorNumeroHijos));
            }
            PorcentajePorNumeroHijos.Add(porcentajeIrpfPorNumeroHijos);
            return this;
        }

        public override InternalValidationResult Validate()
        {
            return new LineaPorcentajeIRPFForalValidation( ).Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new LineaPorcentajeIRPFForalValidation(), this, null, ruleSet);
        }
    }
}
