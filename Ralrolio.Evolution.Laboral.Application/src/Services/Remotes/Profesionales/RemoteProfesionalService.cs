/*
 * Provides an IProfesionalService on the client side, built entirely on the generic remote base
 * and typed with the Profesional entity and ProfesionalDto. The class declares nothing but a
 * constructor, so whatever the interface requires is satisfied by what RemoteBaseService provides.
 * A new interface member would need a forwarding method here, in the same Invoke style as the
 * sibling services, unless the base already covers it.
 */
using System.ComponentModel.DataAnnotations;

using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Remotes.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Profesionales
{
    public class RemoteProfesionalService : RemoteBaseService<Profesional, ProfesionalDto, IProfesionalService>, IProfesionalService
    {

        #region CONSTRUCTOR

        public RemoteProfesionalService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
            
        }



        #endregion

    }
}
