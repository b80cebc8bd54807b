namespace Ralrolio.Core.Application.Dto.Base
{
    public abstract class BaseDto : BaseDtoWithTypeId<int>
    {
    }
}
