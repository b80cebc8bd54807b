/*
 * Exposes a template's description with change notification, declared as mapped from the
 * PlantillaEnlaceContable entity. The description is marked required for validation and doubles as
 * the string form.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    [MapFrom(typeof(PlantillaEnlaceContable))]
    public class PlantillaEnlaceContableListDto : BaseDto
    {
        [DataMember]
        private string descripcion;

        public PlantillaEnlaceContableListDto()
        {

        }

        [IsRequired]
        public string Descripcion
        {
            get { return this.descripcion; }
            set
            {
                if (value != this.descripcion)
                {
                    this.descripcion = value;
                    NotifyOfPropertyChange(() => Descripcion);
                }
            }
        }

        /// <summary>
        /// The description is returned as is, so a template whose description was never set gives
        /// null.
        /// </summary>
        public override string ToString()
        {
            return Descripcion;
        }
    }

}
