/*
 * Declares a service that also implements ITransientDependency, ILifetimeDependency and
 * IDbContextScoped, with lists of RegimenDto and TipoActuacionDto and one calculation member. A
 * TipoActuacionDto from GetTiposActuacion is the type CalculateFicheroCRA expects, together with a
 * worker list, a period, a version string and an AutorizadoSistemaRedDto, and it returns a
 * ResultadoFicheroCRADto.
 */
using System.Collections.Generic;

using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
    public interface IFicheroCRAService : ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        IList<RegimenDto> GetRegimenes();

        IList<TipoActuacionDto> GetTiposActuacion();

        ResultadoFicheroCRADto CalculateFicheroCRA(IList<TrabajadorListadoDto> trabajadores, System.DateTime periodo, TipoActuacionDto tipoActuacion, string winSuitVersion, AutorizadoSistemaRedDto autorizado);
    }
}
