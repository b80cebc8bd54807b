/*
 * Entity serialized as a DataContract, with code, description, value and functions as data
 * members. Codigo is the domain signature. Validation goes through PuestoTrabajoValidation, and
 * ToString joins code and description.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;
using System.Runtime.Serialization;
using System.Globalization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    [DataContract]
	public class PuestoTrabajo : ValidatableEntity
    {
		[DomainSignature]
		[Clonable]
		[DataMember]
		public Int32 Codigo { get; set; }
		
		[DataMember]
		public String Descripcion { get; set; }

        /// <summary>
        /// Range allows 1 to 999 inclusive for DataAnnotations checks, so 0 or 1000 fail.
        /// </summary>
        [DataMember]
        [Range(1, 999)]
		public Int32 Valor { get; set; }

		[DataMember]
		public String Funciones { get; set; }

		public override string ToString()
		{
            // Uses the current culture, e.g. Codigo 7 and Descripcion "Soldador" give "7 -
            // Soldador".
            return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.Codigo, this.Descripcion);
		}

        public override InternalValidationResult Validate()
        {
            return new PuestoTrabajoValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new PuestoTrabajoValidation(), this, ruleSet);
        }
    }
}
