using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.CRA
{
    public class DDEDto : BaseDto
    {
    }
}
