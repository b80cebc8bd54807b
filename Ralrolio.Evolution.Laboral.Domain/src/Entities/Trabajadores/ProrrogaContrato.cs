/*
 * Stores a contract extension as a validatable entity: a label, optional start and expiry dates, a
 * duration in months and days, and four independent boolean flags, each kept exactly as assigned.
 */
using Ralrolio.Core.Infraestructure.Validation;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    public class ProrrogaContrato : ValidatableEntity
    {
        /// <summary>
        /// Constructor protegido exigido por NHibernate
        /// </summary>
        protected internal ProrrogaContrato()
        { }

        public string Prorroga { get; set; }
        public DateTime? Inicio { get; set; }
        /// <summary>
        /// Nothing here computes Vencimiento from Inicio plus Meses and Dias, or checks their
        /// range, so the three values can disagree.
        /// </summary>
        public int Meses { get; set; }
        public int Dias { get; set; }
        public DateTime? Vencimiento { get; set; }
        public bool IndicadorConvenioColectivo { get; set; }
        public bool IndicadorDiscontinuidad { get; set; }
        public bool IndicadorEmpresa { get; set; }
        public bool IndicadorAutorizacionDuracion { get; set; }

        public override InternalValidationResult Validate()
        {
            throw new NotImplementedException();
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            throw new NotImplementedException();
        }
    }
}
