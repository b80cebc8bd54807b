using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Authentication;

namespace Ralrolio.Evolution.Application.Dto.Security
{
    /// <summary>
    /// What a user chose to see on the dashboard.
    /// </summary>
    [MapFrom(typeof(RalrolioUserConfiguration))]
    public class RalrolioUserConfigurationDto : BaseDto
    {
    }
}
