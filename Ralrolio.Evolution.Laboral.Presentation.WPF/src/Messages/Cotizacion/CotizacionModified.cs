/*
 * Message holding only an integer Id; the parameterless constructor leaves Id at 0 until it is
 * set.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Messages.Cotizacion
{
    public class CotizacionModified
    {
        public CotizacionModified()
        {
        }

        public CotizacionModified(int id)
        {
            Id = id;
        }

        public int Id { get; set; }
    }
}
