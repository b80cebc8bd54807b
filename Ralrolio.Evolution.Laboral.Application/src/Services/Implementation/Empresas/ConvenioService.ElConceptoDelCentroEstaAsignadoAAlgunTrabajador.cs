/*
 * Lists the workers whose employment records carry a given salary concept, as a five-column result
 * table with one row per matching record. The same concept match is applied twice: once to choose
 * the workers, then again to keep only their matching records.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        public Ralrolio.Evolution.Application.Dto.Auxiliar.ResultadoCalculoDto ElConceptoDelCentroEstaAsignadoAAlgunTrabajador(int conceptoSalarialId)
        {
            // A record matches when any of its salary-concept entries has a non-null master whose
            // Id equals the argument, so entries without a master never match. The Count(...) > 0
            // filter keeps only workers with at least one match. ToList runs the query before the
            // loops below.
            var query = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Fichas.Count(f => f.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Any(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Id == conceptoSalarialId)) > 0).Select(t => new { CodigoTrabajador = t.CodigoTrabajador, Nombre = t.Nombre, Apellido = t.Apellido, SegundoApellido = t.SegundoApellido, Fichas = t.Fichas.Where(f => f.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Any(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Id == conceptoSalarialId)).Select(f => new { Numero = f.Numero, FechaAlta = f.DatosContrato.FechaAlta, FechaBaja = f.DatosContrato.FechaBaja }) }).ToList();
            // The column widths add up to 800 (80 + 470 + 60 + 95 + 95).
            var dto = new ResultadoCalculoDto { Columna01Tamanyo = 80, Columna01Titulo = "Código", Columna01Visible = true, Columna02Tamanyo = 470, Columna02Titulo = "Trabajador", Columna02Visible = true, Columna03Tamanyo = 60, Columna03Titulo = "Ficha", Columna03Visible = true, Columna04Tamanyo = 95, Columna04Titulo = "Fecha de Alta", Columna04Visible = true, Columna05Tamanyo = 95, Columna05Titulo = "Fecha de Baja", Columna05Visible = true };
            foreach (var item in query)
            {
                foreach (var fichaTrabajador in item.Fichas)
                {
                    // A worker with two matching records gets two rows that repeat the code and
                    // name. Trim only removes outer spaces: a null second surname gives "Ana Ruiz"
                    // rather than "Ana Ruiz ". A missing start or end date becomes an empty cell.
                    dto.Lineas.Add(new LineaResultadoCalculoDto
                    {
                        Columna01 = item.CodigoTrabajador,
                        Columna02 = string.Format("{0} {1} {2}", item.Nombre, item.Apellido, item.SegundoApellido).Trim(),
                        Columna03 = fichaTrabajador.Numero.ToString(),
                        Columna04 = fichaTrabajador.FechaAlta == null ? string.Empty : fichaTrabajador.FechaAlta.Value.ToString("dd/MM/yyyy"),
                        Columna05 = fichaTrabajador.FechaBaja == null ? string.Empty : fichaTrabajador.FechaBaja.Value.ToString("dd/MM/yyyy")
                    });
                }
            }
            // If no worker matches, the table has its column headers and no rows.
            return dto;
        }
    }
}
