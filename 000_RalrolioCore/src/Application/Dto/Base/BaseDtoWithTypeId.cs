namespace Ralrolio.Core.Application.Dto.Base
{
    public abstract class BaseDtoWithTypeId<TId> { }
}
