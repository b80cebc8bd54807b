/*
 * Holds a storage location's code, description and three integer placement values. It validates
 * itself by passing the whole entity to UbicacionValidator, either with every rule or with a named
 * rule set through DefaultValidators.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation.Facturacion;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion
{
	public class Ubicacion : ValidatableEntity
	{
		#region Propiedades

		public string Codigo { get; set; }

		public string Descripcion { get; set; }

		public string Pasillo { get; set; }

		public int PosicionEstanteria { get; set; }

		public int AlturaEstante { get; set; }

		public int SituacionOrientacion { get; set; }

		#endregion

		/// <summary>
		/// Protected internal, so instances are created only inside this assembly or by subclasses.
		/// </summary>
		protected internal Ubicacion()
		{

		}

		#region Validadores

		public override InternalValidationResult Validate()
		{
			return new UbicacionValidator().Validate(this);
		}

		public override InternalValidationResult Validate(string ruleSet)
		{
			return DefaultValidators.Validate(new UbicacionValidator(), this, ruleSet);
		}

		#endregion Validadores

		/// <summary>
		/// Display text is 'Codigo - Descripcion'; a null part appears as empty text.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} - {1}", Codigo, Descripcion);
		}
	}
}
