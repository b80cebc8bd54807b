/*
 * Holds one AdministracionHacienda record for editing, with data-annotation limits on each field.
 * Codigo and Administracion raise property-change notification for bound views, while the address,
 * street type and phone fields are plain properties that raise none. ToString shows "Codigo -
 * Administracion" using the current culture.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Application.Dto.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

    using System.ComponentModel.DataAnnotations;
    using System.Globalization;

    using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;

    [MapFrom(typeof(AdministracionHacienda))]
    public class AdministracionHaciendaDto : BaseLocatedDto
    {
        private string codigo;
        private string administracion;

        public AdministracionHaciendaDto()
        {
        }

        /// <summary>
        /// MinimumLength 1 rejects an empty string as well as null, so Codigo must hold 1 to 5
        /// characters.
        /// </summary>
        [StringLength(5, MinimumLength = 1)]
        [IsRequired]
        public string Codigo
        {
            get
            {
                return this.codigo;
            }

            set
            {
                // Unlike Administracion, this setter raises the notification even when the value
                // is unchanged.
                this.codigo = value;
                this.NotifyOfPropertyChange("Codigo");
            }
        }

        [StringLength(20, MinimumLength = 0)]
        public string Administracion
        {
            get
            {
                return this.administracion;
            }

            set
            {
                if (value == this.administracion)
                {
                    return;
                }

                this.administracion = value;
                this.NotifyOfPropertyChange("Administracion");
            }
        }

        [StringLength(25, MinimumLength = 0)]
        public string Domicilio { get; set; }

        /// <summary>
        /// Street type of the address.
        /// </summary>
        public TipoViaDto Via { get; set; }

        /// <summary>
        /// The 10-character cap applies on top of whatever PhoneValidator checks, so a longer
        /// number fails even if its format is accepted.
        /// </summary>
        [StringLength(10, MinimumLength = 0)]
        [PhoneValidator]
        public string Telefono { get; set; }

        [StringLength(10, MinimumLength = 0)]
        [PhoneValidator]
        public string Fax { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.Codigo, this.Administracion);
        }
    }
}
