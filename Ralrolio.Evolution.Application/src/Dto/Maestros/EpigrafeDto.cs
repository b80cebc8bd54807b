/*
 * Data transfer object mapped from the Epigrafe entity: it holds a required section, a required
 * code of up to six characters and an optional name of up to 150, and each setter raises a change
 * notification through the base class.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(Epigrafe))]
    public class EpigrafeDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        private SeccionEnum seccion;
        [IsRequired]
        public SeccionEnum Seccion
        {
            get { return seccion; }
            set
            {
                seccion = value;
                // The notification uses a string literal, so renaming the property without
                // updating this text leaves listeners waiting on a name that is never raised.
                this.NotifyOfPropertyChange("Seccion");
            }
        }

        private string codigo;
        [IsRequired]
        [StringLength(6)]
        public string Codigo
        {
            get { return codigo; }
            set
            {
                codigo = value;
                this.NotifyOfPropertyChange("Codigo");
            }
        }

        private string nombre;
        [StringLength(150)]
        public string Nombre
        {
            get { return nombre; }
            set
            {
                nombre = value;
                this.NotifyOfPropertyChange("Nombre");
            }
        }
        public EpigrafeDto()
            : base() {
        }

        public override string ToString()
        {
            // Formats code and name with the current culture: Codigo "A01" and Nombre "Ventas"
            // give "A01 - Ventas", and a null Nombre gives "A01 - ".
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Nombre);
        }
    }
}
