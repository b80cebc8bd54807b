/*
 * Represents a journal entry that groups entry lines and withholding records under a company, a
 * fiscal year and a journal type. It validates itself through AsientoContableValidator. Validate()
 * applies the validator directly, while Validate(ruleSet) passes the request to DefaultValidators
 * so that only the named rule set is applied.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    using System;
    using System.Collections.Generic;
    
    public class AsientoContable : ValidatableEntity
    {
        protected internal AsientoContable()
        {
        }
    
        public int NumeroAsiento { get; set; }

        public virtual Entities.Empresas.EjerciciosFiscales.EjercicioFiscal EjercicioFiscal { get; set; }

        public virtual Entities.Empresas.Empresa Empresa { get; set; }

        public virtual TipoDiario TipoDiario { get; set; }
        
        /// <summary>
        /// Fecha and FechaGrabacion are nullable, so an entry can exist without either date set.
        /// </summary>
        public Nullable<System.DateTime> Fecha { get; set; }
        
        public Nullable<System.DateTime> FechaGrabacion { get; set; }
        
        public string Usuario { get; set; }

        [ExplicitExpansion]
        public virtual IList<ApunteContable> Apuntes { get; set; }

        [ExplicitExpansion]
        public virtual IList<RegistroRetencion> RegistroRetenciones { get; set; }

        public int NumeroTrabajadoresPorAsiento { get; set; }

        public override InternalValidationResult Validate()
        {
            // Each call builds a new validator instance, so no validator state carries over from
            // one validation to the next.
            return new AsientoContableValidator().Validate(this);
        }

        public override Core.Infraestructure.Validation.InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new AsientoContableValidator(), this, ruleSet: ruleSet);
        }
    }
}
