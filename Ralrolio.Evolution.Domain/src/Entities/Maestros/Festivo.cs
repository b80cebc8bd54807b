/*
 * Represents a dated holiday entry with a description, a holiday type, an owning calendar and a
 * master flag. The type can only be changed through SetTipoFestivo, because its setter is private.
 * Both Validate overloads hand the entity to a new FestivoValidation instance, either directly or
 * through DefaultValidators with a named rule set.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
	public class Festivo : ValidatableEntity
	{
		DateTime _Fecha;
		TipoFestivo _TipoFestivo;
		string _Descripcion;
		Calendario _Calendario;
		bool _esMaestro;

		protected internal Festivo()
		{
		}

        [Clonable]
        [DomainSignature]
		public DateTime Fecha
		{
		    get { return _Fecha; }
		    set { _Fecha = value; }
		}
		
		public virtual TipoFestivo TipoFestivo
		{
		    get { return _TipoFestivo; }
		    private set { _TipoFestivo = value; }
		}

		public string Descripcion
		{
		    get { return _Descripcion; }
		    set { _Descripcion = value; }
		}

		public virtual Calendario Calendario
		{
		    get { return _Calendario; }
		    set { _Calendario = value; }
		}

        public bool EsMaestro
        {
            get { return _esMaestro; }
            set { _esMaestro = value; }
        }

        /// <summary>
        /// This is the only public way to change TipoFestivo, since the property setter is private.
        /// Any value is accepted here, null included.
        /// </summary>
        public void SetTipoFestivo(TipoFestivo tipoFestivo)
        {
            TipoFestivo = tipoFestivo;
        }

        public override InternalValidationResult Validate()
        {
            return new FestivoValidation().Validate(this);
        }

        /// <summary>
        /// Runs only the rules in the named rule set. The null argument is passed through unchanged
        /// to DefaultValidators.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<Festivo>(new FestivoValidation(), this, null, ruleSet);
        }
        public override string ToString()
        {
            // ToShortDateString follows the current culture, so the same Fecha can print as
            // "25/12/2015 - Navidad" or "12/25/2015 - Navidad".
            return string.Format("{0} - {1}", Fecha.ToShortDateString(), Descripcion);
        }
    }
}
