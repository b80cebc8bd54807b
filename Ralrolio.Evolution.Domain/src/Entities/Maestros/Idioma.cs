/*
 * Holds a language as a code and a name, validated through IdiomaValidator. It declares no
 * constructor, so unlike most entities here it gets a public parameterless one.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
	public class Idioma : ValidatableEntity
	{
		string _codigo;
		string _nombre;

    	public string Codigo
    	{
    	    get { return _codigo; }
    	    set { _codigo = value; }
    	}

    	public string Nombre
    	{
    	    get { return _nombre; }
    	    set { _nombre = value; }
    	}

	    /// <summary>
	    /// Creates a new validator on each call and checks the whole entity.
	    /// </summary>
	    public override InternalValidationResult Validate()
        {
            return new IdiomaValidator().Validate(this);
        }

        /// <summary>
        /// Applies only the rules of the named set, routed through DefaultValidators.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<Idioma>(new IdiomaValidator(), this, null, ruleSet);
        }
    }
}
