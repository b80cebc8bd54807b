/*
 * Declares operations to preload, check the state of and send registers, and to create, update and
 * delete absence data from a worker's variations. It carries the same three marker interfaces as
 * the other services.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;



namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Interoperability
{
    public interface IHRInfinityService : Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ITransientDependency, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ILifetimeDependency, Ralrolio.Core.Infraestructure.CrossCutting.Scope.IDbContextScoped
    {
         
        /// <summary>
        /// These three return an Int32 whose meaning the interface does not fix.
        /// </summary>
        Int32 StateRegisters();
        Int32 PreLoad();

        Int32 SendRegisters();

        /// <summary>
        /// Returns a string built from the supplied HRBASRalrolio rows.
        /// </summary>
        string CreateFileAbsentismo(IList<HRBASRalrolio> hrBASRalrolio);

        /// <summary>
        /// Create and update take the domain entities Trabajador and VariacionBase, not DTOs.
        /// </summary>
        void CreateHRInfinityAbsentismo(Trabajador trabajador, VariacionBase variacion);

        void UpdateHRInfinityAbsentismo(Trabajador trabajador, VariacionBase variacion);

        /// <summary>
        /// Only the id is passed, not the entity, unlike create and update.
        /// </summary>
        void DeleteHRInfinityAbsentismo(int variacionEliminadaId);

        /// <summary>
        /// Unlike PreLoad, it returns nothing, so callers get no Int32 result back.
        /// </summary>
        void PreLoadAbsentismo();
    }
}
