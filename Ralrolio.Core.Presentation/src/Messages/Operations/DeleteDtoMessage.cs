namespace Ralrolio.Core.Presentation.Messages.Operations
{
    /// <summary>
    /// Asks the screen with ScreenKey (any screen when it is null) to delete Dto, or its selected
    /// item when FromSelectedItem.
    /// </summary>
    public class DeleteDtoMessage : BaseOperationMessage
    {
        public DeleteDtoMessage(object dto)
            : base(dto)
        {
        }

        public string ScreenKey { get; private set; }

        public bool FromSelectedItem { get; private set; }

        public DeleteDtoMessage DeleteFromSelectedItem(bool fromSelectedItem)
        {
            FromSelectedItem = fromSelectedItem;
            return this;
        }

        public DeleteDtoMessage WithScreenKey(string screenKey)
        {
            ScreenKey = screenKey;
            return this;
        }
    }
}
