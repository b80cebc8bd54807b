namespace Ralrolio.Core.Presentation.Messages.Operations
{
    /// <summary>
    /// A worker was saved: the screens that show it refresh.
    /// </summary>
    public class TrabajadorDtoMessage : BaseOperationMessage
    {
        public TrabajadorDtoMessage(object dto)
            : base(dto)
        {
        }
    }
}
