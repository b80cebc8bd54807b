/*
 * Declares the job-position service: the base operations over PuestoTrabajoDto plus a reference
 * removal for one position, keyed by its id.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IPuestoTrabajoService : IBaseService<PuestoTrabajoDto>
    {
        void DeleteReferences(int puestoTrabajoId);
    }
}
