using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Notificaciones;
using Ralrolio.Evolution.Application.Services.Interfaces.Notificacion;
using Ralrolio.Evolution.Domain.Entities.Notificaciones;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using System.Transactions;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.DomainCrossed.Services.Implementation;
using Ralrolio.Core.Application.Authorization.Interfaces;

namespace Ralrolio.Evolution.Application.Services.Implementation.Notificaciones
{
    /// <summary>
    /// Notifications are stored locally and mapped to DTOs through the base projection.
    /// </summary>
    public class NotificacionService : BaseService<Notificacion,NotificacionDto>,INotificacionService
    {

        #region Constructors

        public NotificacionService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authManager, IEntityDuplicateChecker entityDuplicaterChecker)
            :
            base(repositoryFactory, typeAdapter,authManager, entityDuplicaterChecker)
        {
        }

        #endregion

        public override NotificacionDto Clone(int entityId)
        {
            throw new NotImplementedException();
        }

        public override IList<NotificacionDto> GetAll()
        {
            return RepositoryFactory.GetAll<Notificacion>().ToList().ProjectedAsCollection<Notificacion, NotificacionDto>().ToList();
        }

        public override Notificacion EntityFromDto(NotificacionDto dto)
        {
            Notificacion entity = null;
            // New entities start empty; existing ones are loaded by Id and then overwritten with
            // the DTO's property values.
            if (dto.IsNew)
            {
                entity = new Notificacion();
            }
            else
            {
                entity = GetEntityById(dto.Id);
                entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Notificacion, NotificacionDto>(entity, dto, false);
            }
            return entity;
        }

        public override NotificacionDto NewDto()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the number of unread notifications for the given user, after refreshing the
        /// agreement notifications for that user.
        /// </summary>
        public int HasNotificacionesConvenio(RalrolioUserDto currentUser)
        {
            
            try
            {
                ConvenioCrossedService service = new ConvenioCrossedService(RepositoryFactory, TypeAdapter);
                // This runs first so that notifications it creates are included in the count
                // below.
                service.ManagmentNotificacionesConvenio(currentUser.Id);
                return RepositoryFactory.GetAll<Notificacion>().Count(x => x.RalrolioUser.Id == currentUser.Id && !x.Leido);
            }
            catch (Exception ex){
                LoggerManager.GetLogger<INotificacionService>().Error(ex.Message, ex); 
                return 0;
            }
        }

    }
}
