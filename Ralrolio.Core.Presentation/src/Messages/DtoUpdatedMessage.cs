namespace Ralrolio.Core.Presentation.Messages
{
    /// <summary>
    /// Published after DTOs of type T were saved, so that the screens listing them reload.
    /// </summary>
    public class DtoUpdatedMessage<T>
    {
        public T UpdatedDto { get; set; }
    }
}
