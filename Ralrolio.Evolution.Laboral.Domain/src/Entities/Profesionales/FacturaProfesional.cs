/*
 * FacturaProfesional records a professional's invoice, linked to a professional, company, centre
 * and province. It carries the IRPF withholding data: perception keys, base, withheld amount,
 * valuation and payments on account. PorcentajeRetencion is stored rather than computed, so
 * CalcularPorcentajeRetencion has to be called again whenever BaseRetencion or ImporteRetencion
 * change. Validation is handed to FacturaProfesionalValidation, either whole or for a named rule
 * set.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.AplicacionesRalrolio;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Validation.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales
{
    public class FacturaProfesional : ValidatableEntity
    {
        /// <summary>
        /// {Clonable}
        /// </summary>
        [Clonable]
        public virtual Profesional Profesional { get; set; }

        /// <summary>
        /// {Clonable}
        /// </summary>
        [Clonable]
        public virtual Empresa Empresa { get; set; }

        /// <summary>
        /// {Clonable}
        /// </summary>
        [Clonable]
        public virtual Centro Centro { get; set; }

        /// <summary>
        /// {Clonable}
        /// </summary>
		[Clonable]
        public virtual Provincia Provincia { get; set; }

        public bool CeutaOMelilla { get; set; }

        public DateTime FechaFactura { get; set; }

        public DateTime FechaLiquidacion { get; set; }

        public string NumFacturaDocumento { get; set; }

        public NaturalezaEnum TipoFactura { get; set; }

        /// <summary>
        /// {Clonable}
        /// </summary>
        [Clonable]
        public virtual ClavePercepcionIrpf ClavePercepcionIrpf { get; set; }

        /// <summary>
        /// {Clonable}
        /// </summary>
        [Clonable]
        public virtual SubClavePercepcionIrpf SubClavePercepcionIrpf { get; set; }

        public decimal BaseRetencion { get; set; }

        public decimal ImporteRetencion { get; set; }

        public decimal Valoracion { get; set; }

        public decimal IngresoACuenta { get; set; }

        public decimal IngresoACuentaRepercutido { get; set; }

        public decimal PorcentajeRetencion { get; set; }

        /// <summary>
        /// Nullable, unlike the invoice and settlement dates, so an invoice can exist without an
        /// accrual year.
        /// </summary>
        public int? EjercicioDevengo { get; set; }

        public AplicacionEnum Origen { get; set; }

        /// <summary>
        /// The withholding rate, in percent of the base, that the invoice's withholding stands
        /// for, to two decimals: 150 withheld on 1000 gives 15. No base gives 0.
        /// </summary>
        public void CalcularPorcentajeRetencion()
        {
            // Math.Round without a midpoint mode rounds halves to even, so a withholding of 12.345
            // on a base of 100 gives 12.34, not 12.35.
            PorcentajeRetencion = BaseRetencion != 0 ? Math.Round(ImporteRetencion * 100 / BaseRetencion, 2) : 0;
        }

        #region Membership

        /// <summary>
        /// Validates with a new FacturaProfesionalValidation and no rule set filter.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new FacturaProfesionalValidation().Validate(this);
        }

        /// <summary>
        /// Passes the rule set name to DefaultValidators together with a new
        /// FacturaProfesionalValidation, so the caller chooses which rules run.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new FacturaProfesionalValidation(), this, ruleSet: ruleSet);
        }

        #endregion
    }
}
