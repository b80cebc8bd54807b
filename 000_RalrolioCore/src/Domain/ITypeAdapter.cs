namespace Ralrolio.Core.Domain
{
    public interface ITypeAdapter { }
}
