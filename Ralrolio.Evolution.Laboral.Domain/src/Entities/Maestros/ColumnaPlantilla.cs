using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Business.Compiler.CompilerFormula;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
   /// <summary>
   /// A report template column. It may take its value from a salary concept, a day/hour
   /// calculation, a listing variable, a formula, a column expression or a property path.
   /// </summary>
   public class ColumnaPlantilla : ValidatableEntity
   {
       public ColumnaPlantilla()
       {
       }

        /// <summary>
        /// Orden decides the column's position. No uniqueness rule is enforced in this class.
        /// </summary>
        public int Orden { get; set; }
        public string NombreColumna{get;set;}
       public string Alias {get;set;}
       public bool Visible {get;set;}

       public virtual ConceptoSalarial ConceptoSalarial { get; set; }
       public DiaYHoraCalculoEnum? DiaYHora {get;set;}
       public VariableListadoEnum? VariableCalculo { get; set; }
       public virtual Formula Formula {get;set;}

       public string ExpresionColumnas { get; set; }

       public string PropertyPath { get; set; }

      /// <summary>
      /// Metodo que realiza la validación con las reglas por defecto
      /// </summary>        
      /// <returns></returns>
      public override InternalValidationResult Validate()
      {
          // The default rules come from ColumnaPlantillaValidation.
          return new Ralrolio.Evolution.Laboral.Domain.Validation.Maestros.ColumnaPlantillaValidation().Validate(this);
      }

      /// <summary>
      /// Metodo que realiza la validación con las reglas indicadas como parámetro. El nombre abstracto de las reglas de validación deben coincidir con las indica en la clase de validación específica para la entidad.
      /// </summary>
      /// <param name="ruleSet">Reglas de validación abstractas. Pueden ser las reservadas "Default" y "Selected", o las que estén definidas como propiedades de constantes en la clase de validación.</param>
      /// <returns></returns>
      public override InternalValidationResult Validate(string ruleSet)
      {
          // The rule set name must match one defined in ColumnaPlantillaValidation.
          return Core.Infraestructure.Validation.DefaultValidators.Validate<ColumnaPlantilla>(new Ralrolio.Evolution.Laboral.Domain.Validation.Maestros.ColumnaPlantillaValidation(), this, null, ruleSet);
      }
    }
}
