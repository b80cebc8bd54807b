namespace Ralrolio.Core.Presentation.Messages.Operations
{
    /// <summary>
    /// A centre was saved: the screens that show it refresh.
    /// </summary>
    public class CentroDtoMessage : BaseOperationMessage
    {
        public CentroDtoMessage(object dto)
            : base(dto)
        {
        }

        /// <summary>
        /// The company of the centre, which the centre DTO does not carry.
        /// </summary>
        public string CodigoEmpresa { get; set; }
    }
}
