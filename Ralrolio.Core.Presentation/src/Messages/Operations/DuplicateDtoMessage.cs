namespace Ralrolio.Core.Presentation.Messages.Operations
{
    /// <summary>
    /// Asks the list of Dto's type to open a copy of it for editing.
    /// </summary>
    public class DuplicateDtoMessage : BaseOperationMessage
    {
        public DuplicateDtoMessage(object dto)
            : base(dto)
        {
        }
    }
}
