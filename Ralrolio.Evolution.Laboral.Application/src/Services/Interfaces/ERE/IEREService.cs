/*
 * Declares a service over ERE procedure DTOs that adds copying without workers, narrowing to
 * selected workers and removing a worker entirely.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.ERE
{
    /// <summary>
    /// The same DTO type fills both generic slots of the base service.
    /// </summary>
    public interface IEREService : IBaseService<ProcedimientoEREDto, ProcedimientoEREDto>
    {
        ProcedimientoEREDto CloneWithoutTrabajadores(ProcedimientoEREDto dto);
        ProcedimientoEREDto GetProcedimientoWithOnlySelects(ProcedimientoEREDto SelectedItem, IList<TrabajadorListadoERE> TrabajadoresList);
        /// <summary>
        /// Differs from the method above in its plural name and in its list element type.
        /// </summary>
        ProcedimientoEREDto GetProcedimientosWithOnlySelects(ProcedimientoEREDto SelectedItem, IList<TrabajadorListEREDto> TrabajadoresList);
        /// <summary>
        /// Takes the domain entity rather than a DTO.
        /// </summary>
        void BorrarTrabajadorCompleto(TrabajadorERE t);
        
    }
}
