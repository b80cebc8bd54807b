/*
 * Profesional models a professional as a Persona with residence status, tax-residence country and
 * address data. It is validated through ProfesionalValidation, either fully or by named rule set.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Validation.Profesionales;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales
{
	public class Profesional : Persona
    {
        public bool Residente { get; set; }
        public string CodigoProvincia { get; set; }
        public string NifRepresentante { get; set; }
        /// <summary>
        /// The address is held twice: as a Domicilio entity here and as the flat text fields that
        /// follow. Nothing in this class keeps the two in step.
        /// </summary>
        public virtual Domicilio DomicilioResidente { get; set; }
        public string FJ { get; set; }
        public string Domicilio{ get; set; }
        public string DatosComplementariosDomicilio { get; set; }
        public string CodigoPostal { get; set; }
        public string Provincia { get; set; }
        public string Poblacion { get; set; }

        /// <summary>
        /// {Clonable}
        /// </summary>
        [Clonable]
        public virtual Pais Pais{ get; set; }

        /// <summary>
        /// {Clonable}
        /// </summary>
        [Clonable]
        public virtual Pais Pais2 { get; set; }

        /// <summary>
        /// {Clonable}
        /// </summary>
        [Clonable]
        public virtual Pais ResidenciaFiscal { get; set; }
        
        public string NifPaisEnResidencia{ get; set; }
        
        /// <summary>
        /// A non-nullable DateTime, so an unset birth date reads as DateTime.MinValue.
        /// </summary>
        public DateTime FechaNacimiento{ get; set; }
        
        public string CiudadNacimiento { get; set; }

        #region Membership

        /// <summary>
        /// Validates with a new ProfesionalValidation and no rule set filter. The overload below
        /// instead passes a rule set name through DefaultValidators.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new ProfesionalValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new ProfesionalValidation(), this, ruleSet: ruleSet);
        }

        #endregion
    }
}
