/*
 * Declares the service for AgenciaColocacionDto: the standard base operations plus one combined
 * unassign-and-delete call.
 */
using System;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Domain.Specifications.Maestros;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Extends both IBaseService forms, the second with AgenciaColocacionDto in both type slots,
    /// plus the three marker interfaces.
    /// </summary>
    public interface IAgenciaColocacionService : Ralrolio.Core.Application.Interfaces.IBaseService<Ralrolio.Evolution.Application.Dto.Maestros.AgenciaColocacionDto>, Ralrolio.Core.Application.Interfaces.IBaseService<Ralrolio.Evolution.Application.Dto.Maestros.AgenciaColocacionDto,Ralrolio.Evolution.Application.Dto.Maestros.AgenciaColocacionDto>, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ITransientDependency, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ILifetimeDependency, Ralrolio.Core.Infraestructure.CrossCutting.Scope.IDbContextScoped
    {
        /// <summary>
        /// The one addition to the base operations; it takes an Int32 entity id rather than a DTO.
        /// </summary>
        void DesasignarYBorrarAgencia(Int32 entityId);
    }
}
