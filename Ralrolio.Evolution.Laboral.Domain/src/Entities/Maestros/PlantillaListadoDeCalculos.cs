/*
 * Template with an integer code, a description, a title and an ordered list of ColumnaPlantilla
 * columns. Unlike most siblings its constructor is public, and it creates the column list so
 * AddColumna can append at once. Codigo is the domain signature and is also marked Clonable and
 * DataMember.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;
using System.Runtime.Serialization;


namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class PlantillaListadoDeCalculos : ValidatableEntity
    {
        public PlantillaListadoDeCalculos()
        {
            ColumnasPlantilla = new List<ColumnaPlantilla>();
        }

        [DomainSignature]
		[Clonable]
		[DataMember]
		public Int32 Codigo { get; set; }

		public String Descripcion { get; set; }

        public String TituloListado { get; set; }

        public virtual IList<ColumnaPlantilla> ColumnasPlantilla { get; set; }

        public override InternalValidationResult Validate()
        {
            return new PlantillaListadoDeCalculosValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new PlantillaListadoDeCalculosValidation(), this, ruleSet);
        }

        public PlantillaListadoDeCalculos AddColumna(ColumnaPlantilla columna)
        {
            // A null column is skipped without an error, and the instance is returned either way
            // for chaining.
            if (columna != null)
            {
                ColumnasPlantilla.Add(columna);
            }

            return this;
        }
    }
}
