/*
 * Carries an annotation type, mapped from its domain entity, as a code and a name. Each setter
 * raises a change notification for its property, ToString joins both values, and CompareTo lets
 * sorted collections order instances by code alone.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

    /// <summary>TIPO OPERACIÓN, variable [#4_D024]</summary>
    [MapFrom(typeof(TipoAnotacion))]
    public class TipoAnotacionDto : BaseDto, IComparable
    {
        #region Private members

        private string codigo;
        private string nombre;

        #endregion

        #region Constructors

        public TipoAnotacionDto()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>Gets or sets el código de la anotación</summary>
        [StringLength(6)]
        [IsRequired]
        public string Codigo
        {
            get
            {
                return this.codigo;
            }

            set
            {
                this.codigo = value;
                // Raised on every assignment, even when the value is unchanged.
                this.NotifyOfPropertyChange("Codigo");
            }
        }

        /// <summary>Gets or sets el nombre de la anotación</summary>
        [StringLength(150)]
        public string Nombre
        {
            get
            {
                return this.nombre;
            }

            set
            {
                this.nombre = value;
                this.NotifyOfPropertyChange("Nombre");
            }
        }

        #endregion

        public override string ToString()
        {
            // Uses the current culture; a null name leaves just the code and the separator, such
            // as "A1 - ".
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", this.Codigo, this.Nombre);
        }


        #region Implementation of IComparable

        public int CompareTo(object obj)
        {
            // A direct cast: an argument of another type throws InvalidCastException, and a null
            // argument passes the cast but throws when its Codigo is read.
            var otro = (TipoAnotacionDto)obj;

            return new CustomSort().Compare(this.Codigo, otro.Codigo);
        }

        #endregion
    }
}
