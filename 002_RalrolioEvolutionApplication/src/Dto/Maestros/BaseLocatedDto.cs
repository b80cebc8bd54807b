using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// Base of the DTOs that carry a location.
    /// </summary>
    public abstract class BaseLocatedDto : BaseDto
    {
    }
}
