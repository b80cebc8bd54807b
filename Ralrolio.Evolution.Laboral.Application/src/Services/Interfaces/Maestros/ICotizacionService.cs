/*
 * Splits the cotización service into two interfaces. The non-generic one returns
 * BaseCotizacionDto, so callers can use it without knowing the concrete DTO type. The generic one
 * adds the base operations for a TDto derived from BaseCotizacionDto, plus a regime lookup.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface ICotizacionService : IDbContextScoped
    {
        BaseCotizacionDto GetCotizacion(int id);
    }

    public interface ICotizacionService<TDto> : ICotizacionService, IBaseService<TDto>
        where TDto : BaseCotizacionDto
    {
        System.Collections.Generic.IList<RegimenDto> GetRegimenes();
    }
}
