namespace Ralrolio.Evolution.Domain.Entities.Interfaces
{
    /// <summary>
    /// An invoice, whether of sales or of purchases.
    /// </summary>
    public interface IFactura
    {
    }
}
