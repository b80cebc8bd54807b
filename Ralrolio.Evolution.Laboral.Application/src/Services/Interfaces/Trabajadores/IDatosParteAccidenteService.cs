/*
 * Declares the catalogue lookups for accident report data, one method per catalogue: place, type
 * of work, physical activity, material agent, how the injury happened, deviation, injury and body
 * part. Each returns an IEnumerable of its own DTO, and the interface also carries
 * IDbContextScoped.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DatosParte;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores
{
    public interface IDatosParteAccidenteService : ITransientDependency, IDbContextScoped
    {
        IEnumerable<LugarAccidenteDto> GetAllLugarAccidente();

        IEnumerable<TipoTrabajoDto> GetAllTiposTrabajo();

        IEnumerable<ActividadFisicaDto> GetAllActividadesFisicas();

        IEnumerable<AgenteMaterialDto> GetAllAgentesMateriales();

        IEnumerable<ComoSeHaLesionadoDto> GetAllComoSeHaLesionado();

        IEnumerable<DesviacionDto> GetAllDesviaciones();

        IEnumerable<LesionDto> GetAllLesiones();

        IEnumerable<ParteDelCuerpoDto> GetAllPartesDelCuerpo();
    }
}
