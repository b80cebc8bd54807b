/*
 * Holds a complementary-training master record with an integer code and a description, mapped from
 * its domain entity; both setters notify only when the value actually changes, and ToString joins
 * the two for display.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.FormacionComplementaria))]
    public class FormacionComplementariaDto : BaseDto
    {
        [DataMember]
        private int codigo;

        [DataMember]
        private string descripcion;

        [IsRequired]
        public int Codigo
        {
            get { return this.codigo; }
            set
            {
                // Codigo starts at 0 on a new instance, so assigning 0 raises no notification.
                if (value != this.codigo)
                {
                    this.codigo = value;
                    this.NotifyOfPropertyChange("Codigo");
                }
            }
        }

        public string Descripcion
        {
            get { return this.descripcion; }
            set
            {
                if (value != this.descripcion)
                {
                    this.descripcion = value;
                    this.NotifyOfPropertyChange("Descripcion");
                }
            }
        }
        public override string ToString()
        {
            // E.g. Codigo 3 and Descripcion "Idiomas" give "3 - Idiomas".
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
