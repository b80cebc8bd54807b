namespace Ralrolio.Core.Presentation.Messages.Operations
{
    /// <summary>
    /// Published when Enter is pressed on a grid row; the list of its type opens the detail.
    /// </summary>
    public class OnEnterMessage : BaseOperationMessage
    {
        public OnEnterMessage(object dto)
            : base(dto)
        {
        }
    }
}
