/*
 * Declares the annotation-type service: the base operations over TipoAnotacionDto plus removal of
 * the associated annotations, taking the type DTO itself.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Application.Interfaces;
namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface ITipoAnotacionService : IBaseService<TipoAnotacionDto>
    {
        void EliminarAnotacionAsociadas(TipoAnotacionDto tipoAnotacion);
    }
}
