using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf
{
    /// <summary>
    /// Service which concentrates the simulatin of salaries logic
    /// </summary>
    public interface ISimulacionSalarioService : ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Obtiene las tarifas de grupos de cotización
        /// </summary>
        /// <returns>Listado de tarifas</returns>
        IList<LimiteGrupoTarifaDto> GetTarifas();

        /// <summary>
        /// Takes the simulation inputs in a SimulacionSalarioDto and returns the outcome as a
        /// separate ResultadoSimulacionSalarioDto, so inputs and result are distinct types.
        /// </summary>
        ResultadoSimulacionSalarioDto CalculateResultado(SimulacionSalarioDto datos);
    }
}
