using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Notificaciones;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Authentication;

namespace Ralrolio.Evolution.Application.Dto.Security
{
    /// <summary>
    /// Reduced user view for lists and references, mapped from the full user entity.
    /// </summary>
    [MapFrom(typeof(RalrolioUser))]
    public class RalrolioUserListDto : BaseDto
    {
        [DataMember]
        private string name;

        [DataMember]
        private string surname;

        [DataMember]
        private string password;


        public RalrolioUserListDto()
        {
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (value != name)
                {
                    name = value;
                    NotifyOfPropertyChange(() => Name);
                }
            }
        }

        public string Surname
        {
            get
            {
                return surname;
            }
            set
            {
                if (value != surname)
                {
                    surname = value;
                    NotifyOfPropertyChange(() => Surname);
                }
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                if (value != password)
                {
                    password = value;
                    NotifyOfPropertyChange(() => Password);
                }
            }
        }
    }
}
