/*
 * Reads user activity records by forwarding calls through the inherited Invoke to an
 * IUserActivityService. It offers a list filtered by view, user and date range, and the list of
 * view names.
 */
using Ralrolio.Core.Application.Dto.Audit;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Entities.Audit;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Remotes
{
    public class RemoteUserActivityService : RemoteBaseService<UserActivity, UserActivityDto, IUserActivityService>, IUserActivityService
    {
        public RemoteUserActivityService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// The desde and hasta bounds are passed on as given. Whether they are inclusive is up to
        /// the target service.
        /// </summary>
        public IList<UserActivityDto> GetAllFiltered(string vista, string usuario, DateTime desde, DateTime hasta)
        {
            return this.Invoke<IUserActivityService, IList<UserActivityDto>>(p => p.GetAllFiltered(vista, usuario, desde, hasta));
        }

        public IList<string> GetViewNames()
        {
            return this.Invoke<IUserActivityService, IList<string>>(p => p.GetViewNames());
        }
    }
}
