/*
 * Master-data record for a placement agency, mapped from AgenciaColocacion: a required code tagged
 * as its domain signature and a free-text description. Both live in serialized backing fields
 * behind setters that notify only on a real change, and ToString shows them as "code -
 * description".
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(AgenciaColocacion))]
    public class AgenciaColocacionDto : BaseDto
    {
        [DataMember]
        private string codigo;
        [DataMember]
        private string descripcion;

        public AgenciaColocacionDto() { }

        /// <summary>
        /// Codigo is the only required property; Descripcion may stay null, in which case ToString
        /// ends with "code - ".
        /// </summary>
        [Ralrolio.Core.Domain.Entities.DomainSignature]
        [IsRequired]
        public string Codigo
        {
            get
            {
                return codigo;
            }
            set
            {
                if (codigo != value)
                {
                    codigo = value;
                    NotifyOfPropertyChange(() => Codigo);
                }
            }
        }

        public string Descripcion
        {
            get
            {
                return descripcion;
            }
            set
            {
                if (descripcion != value)
                {
                    descripcion = value;
                    NotifyOfPropertyChange(() => Descripcion);
                }
            }
        }

        public override string ToString()
        {
            return $@"{Codigo} - {Descripcion}";
        }
    }
}
