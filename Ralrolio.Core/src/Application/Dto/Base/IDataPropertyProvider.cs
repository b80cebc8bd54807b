namespace Ralrolio.Core.Application.Dto.Base
{
    /// <summary>
    /// An object (such as a file upload control) that holds data bound to a DTO property.
    /// </summary>
    public interface IDataPropertyProvider
    {
    }
}
