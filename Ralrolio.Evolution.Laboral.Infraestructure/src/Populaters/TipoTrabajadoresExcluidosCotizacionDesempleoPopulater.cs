/*
 * Seeds TipoTrabajadoresExcluidosCotizacionDesempleo entities using only inherited CsvPopulater
 * behaviour; unlike its sibling populaters, this one is public.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    using Core.Infraestructure.Data.Populaters;
    using Domain.Entities.Maestros;

    public class TipoTrabajadoresExcluidosCotizacionDesempleoPopulater : CsvPopulater<TipoTrabajadoresExcluidosCotizacionDesempleo>
    {
    }
}
