namespace Ralrolio.Evolution.Application.Dto.Interfaces
{
    /// <summary>
    /// An invoice DTO, whether of sales or of purchases.
    /// </summary>
    public interface IFacturaDto
    {
    }
}
