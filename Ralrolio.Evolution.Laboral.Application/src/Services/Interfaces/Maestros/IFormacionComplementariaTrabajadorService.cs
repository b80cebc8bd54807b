/*
 * Declares the service for worker training records, adding a per-worker fetch, a filtered listing
 * and a bulk assignment to the base operations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces; using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IFormacionComplementariaTrabajadorService : Ralrolio.Core.Application.Interfaces.IBaseService<Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.FormacionComplementariaTrabajadorDto>, Ralrolio.Core.Application.Interfaces.IBaseService<Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.FormacionComplementariaTrabajadorDto,Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.FormacionComplementariaTrabajadorDto>, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ITransientDependency, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ILifetimeDependency, Ralrolio.Core.Infraestructure.CrossCutting.Scope.IDbContextScoped
    {
        /// <summary>
        /// Returns an ObservableCollection, which raises change notifications a bound view can
        /// follow, unlike the IList returned by the listing method.
        /// </summary>
        ObservableCollection<FormacionComplementariaTrabajadorDto> GetFormacionesTrabajador(Int32 p);

        /// <summary>
        /// Both dates are nullable, so either end of the range can be left open; isPdf and
        /// isLongitud120 are flags whose effect the interface does not define.
        /// </summary>
        IList<FormacionComplementariaTrabajadorDto> GetFormacionesListado(List<TrabajadorListadoDto> list, DateTime? fechaInicio, DateTime? fechaFin, FormacionComplementariaDto formacionComplementariaDto, Boolean isPdf, Boolean isLongitud120);
        /// <summary>
        /// One non-nullable date and one training DTO are given for the whole list of workers.
        /// </summary>
        void AsignarFormacionTrabajadores(List<TrabajadorListadoDto> trabajadores, DateTime fechaFormacion, FormacionComplementariaDto formacion);
    }
}
