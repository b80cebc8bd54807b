/*
 * Lists the workers of one labour company as listing DTOs, optionally narrowed to those with at
 * least one record tied to a given work centre. Both branches build the same projection and differ
 * only in the centre filter.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        /// <summary>
        /// NombreTrabajador repeats Nombre, and IdsCentrosFichas holds one centre id per record, so
        /// a worker with two records at centre 5 gets [5, 5].
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresByEmpresaLaboral(int empresaLaboralId, decimal? centroId)
        {
            // With no centre given, every worker whose EmpresaId equals empresaLaboralId is
            // returned.
            if (centroId == null)
                return RepositoryFactory.GetAll<Trabajador>().Where(x => x.EmpresaId == empresaLaboralId).Select(t => new TrabajadorListadoDto { Nombre = t.Nombre, CodigoTrabajador = t.CodigoTrabajador, Apellido = t.Apellido, SegundoApellido = t.SegundoApellido, NombreTrabajador = t.Nombre, NifCif = t.NifCif, Id = t.Id, IdsCentrosFichas = t.Fichas.Select(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id).ToList() }).ToList();
            else
            {
                // With centroId 7, a worker is kept only if some record's identification data
                // points to centre 7, yet its IdsCentrosFichas still lists every record's centre.
                return RepositoryFactory.GetAll<Trabajador>().Where(x =>
                x.EmpresaId == empresaLaboralId
                ).Where(x => x.Fichas.Any(f => f.DatosIdentificacion != null && f.DatosIdentificacion.CentroTrabajo != null && f.DatosIdentificacion.CentroTrabajo.Id == centroId.Value))
                .Select(t => new TrabajadorListadoDto { Nombre = t.Nombre, CodigoTrabajador = t.CodigoTrabajador, Apellido = t.Apellido, SegundoApellido = t.SegundoApellido, NombreTrabajador = t.Nombre, NifCif = t.NifCif, Id = t.Id, IdsCentrosFichas = t.Fichas.Select(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id).ToList() }).ToList();
            }
        }
    }
}
