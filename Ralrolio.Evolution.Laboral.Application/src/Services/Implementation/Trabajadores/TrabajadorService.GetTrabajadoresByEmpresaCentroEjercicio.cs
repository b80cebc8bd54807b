/*
 * Returns the workers with at least one ficha whose contract overlaps the year `ejercicio`, mapped
 * to list DTOs. A positive centre id filters by that work centre and ignores the company.
 * Otherwise the company id is first converted through EmpresaLaboralService and then used as the
 * filter. Both branches apply the same year test to all workers from the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador,TrabajadorDto,TrabajadorListDto>, ITrabajadorService
    {
        public IList<TrabajadorListDto> GetTrabajadoresByEmpresaCentroEjercicio(int empresaId, int centroId, int ejercicio)
        {
            IList<Trabajador> trabajadores;
            // Zero or a negative centroId selects the company branch.
            if (centroId > 0)
                trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Fichas.Select(f => new {dif = f.DatosIdentificacion, dcont = f.DatosContrato}).Where(d => d.dif.CentroTrabajo.Id == centroId && (!d.dcont.FechaAlta.HasValue || d.dcont.FechaAlta.Value.Year <= ejercicio) && (!d.dcont.FechaBaja.HasValue || d.dcont.FechaBaja.Value.Year >= ejercicio)).Count() > 0).ToList();
            else
            {
                // Trabajador.EmpresaId is compared against this converted id, not the raw
                // empresaId.
                var empresaLaboralId = EmpresaLaboralService.GetConcreteEmpresaId(empresaId);
                trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(t => t.EmpresaId == empresaLaboralId && t.Fichas.Select(f => new {dif = f.DatosIdentificacion, dcont = f.DatosContrato}).Where(d => (!d.dcont.FechaAlta.HasValue || d.dcont.FechaAlta.Value.Year <= ejercicio) && (!d.dcont.FechaBaja.HasValue || d.dcont.FechaBaja.Value.Year >= ejercicio)).Count() > 0).ToList();
            }
            return GetTrabajadorListFromEntityList(trabajadores);
        }        
    }  
}
