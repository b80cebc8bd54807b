namespace Ralrolio.Core.Presentation.Messages.Operations
{
    /// <summary>
    /// A payroll calculation finished: the lists that show payslips reload.
    /// </summary>
    public class CalculoNominaDtoMessage : BaseOperationMessage
    {
        public CalculoNominaDtoMessage(object dto)
            : base(dto)
        {
        }
    }
}
