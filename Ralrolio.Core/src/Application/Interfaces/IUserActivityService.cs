using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Audit;

namespace Ralrolio.Core.Application.Interfaces
{
    /// <summary>
    /// Reads the users' activity on the screens.
    /// </summary>
    public interface IUserActivityService : IBaseService<UserActivityDto>
    {
        /// <summary>
        /// The activity on one screen (vista) by one user between two dates.
        /// </summary>
        IList<UserActivityDto> GetAllFiltered(string vista, string usuario, DateTime desde, DateTime hasta);

        /// <summary>
        /// The names of the screens with recorded activity.
        /// </summary>
        IList<string> GetViewNames();
    }
}
