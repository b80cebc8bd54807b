/*
 * Pairs a cost centre with a cost figure so that the pair can be validated as one unit. Both
 * Validate overloads delegate to a new InfoCentroDeCosteValidator on every call.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    public class InfoCentroDeCoste : ValidatableEntity
	{
        CentroDeCoste _CentroDeCoste;
		/// <summary>
		/// Stored as double, unlike the decimal percentages in the tax entities, so values are
		/// subject to binary rounding.
		/// </summary>
		double _Coste;
		
		protected internal InfoCentroDeCoste()
		{
		}

        public virtual CentroDeCoste CentroDeCoste
        {
            get { return _CentroDeCoste; }
            set { _CentroDeCoste = value; }
        }

        public double Coste
        {
            get { return _Coste; }
            set { _Coste = value; }
        }


        public override InternalValidationResult Validate()
        {
            return new InfoCentroDeCosteValidator().Validate(this);
        }

        /// <summary>
        /// Runs only the named rule set on this instance.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<InfoCentroDeCoste>(new InfoCentroDeCosteValidator(), this, null, ruleSet);
        }
    }
}
