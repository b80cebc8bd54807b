/*
 * Builds a partial FichaDto for one Ficha. It queries the repository for that id, projects
 * selected members into an anonymous object, and copies them into the DTO, converting the
 * identification data through the service's TypeAdapter.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        public FichaDto GetFichaParcial01(int id)
        {
            // Filters Ficha records by the given id, projects the needed members into an anonymous
            // type, and takes the first match with FirstOrDefault.
            var result = RepositoryFactory.GetAll<Ficha>().Where(f => f.Id == id).Select(f => new
            {
                f.Numero,
                f.Descripcion,
                f.Bloqueado,
                f.DatosIdentificacion.Sexo,
                f.EstadoCivil,
                f.ClaveCalculoVacaciones,
                f.ImporteFijoVacaciones,
                f.RazonDuplicacion,
                f.DatosIdentificacion
            })
            .FirstOrDefault();
            // Id is copied from the argument, not from the query result. DatosIdentificacion is
            // converted to DatosIdentificacionDto through ProjectedAs with the TypeAdapter.
            var fichaDto = new FichaDto
            {
                Id = id,
                Numero = result.Numero,
                Bloqueado = result.Bloqueado,
                EstadoCivil = result.EstadoCivil,
                ClaveCalculoVacaciones = result.ClaveCalculoVacaciones,
                ImporteFijoVacaciones = result.ImporteFijoVacaciones,
                RazonDuplicacion = result.RazonDuplicacion,
                DatosIdentificacion = result.DatosIdentificacion.ProjectedAs<DatosIdentificacionDto>(TypeAdapter)
            };
            return fichaDto;
        }
    }
}
