/*
 * Builds a short list of workers, optionally limited to one company, each with its company's name,
 * tax id and code plus the dates and active flag of its highest-numbered ficha. One repository
 * query loads workers with their company and fichas, then projects each into an anonymous object
 * that already holds a per-ficha active flag computed against today's bounds. That result is
 * materialised, and a loop maps each item into a TrabajadorListDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>,
        ITrabajadorService
    {

        /// <summary>
        /// A null empresaId keeps every worker; otherwise only workers whose Empresa.Empresa.Id
        /// equals it are kept.
        /// </summary>
        public IList<TrabajadorListDto> GetAllTrabajadoresListShort(int? empresaId)
        {
            // These bounds span the whole current day, so a contract that starts or ends at any
            // hour today still counts as active today.
            DateTime fechaActual = DateTime.Now.EndOfDay();
            DateTime fechaInicial = DateTime.Now.StartOfDay();
            // A ficha without FechaBaja is active when FechaAlta is missing or not later than end
            // of today. With FechaBaja set, it needs FechaAlta not later than end of today and
            // FechaBaja not before start of today; if FechaAlta is missing it is active whatever
            // FechaBaja is. Example: alta yesterday, baja today at 09:00 gives active.
            var listado = RepositoryFactory.GetAll<Trabajador>(x => x.Empresa.Empresa, x=>x.Fichas)
                .Where(trabajador => empresaId.HasValue ? trabajador.Empresa.Empresa.Id == empresaId : true)
                .Select(
                trabajador =>
                    new
                    {
                        trabajador.Id,
                        trabajador.CodigoTrabajador,
                        trabajador.Nombre,
                        trabajador.Apellido,
                        trabajador.SegundoApellido,
                        trabajador.NifCif,
                        trabajador.NAF,
                        EmpresaLaboralId = trabajador.EmpresaId,
                        NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa,
                        CIFEmpresa = trabajador.Empresa.Empresa.NifCif,
                        CodigoEmpresa = trabajador.Empresa.Empresa.Codigo,
                        Fichas = trabajador.Fichas.Select(ficha => new { ficha.Numero, ficha.DatosContrato.FechaBaja, ficha.DatosContrato.FechaAlta,
                            EstaActiva = (!ficha.DatosContrato.FechaBaja.HasValue ? (ficha.DatosContrato.FechaAlta.HasValue ? ficha.DatosContrato.FechaAlta.Value <= fechaActual : true) : (ficha.DatosContrato.FechaAlta.HasValue ? ficha.DatosContrato.FechaAlta.Value <= fechaActual && ficha.DatosContrato.FechaBaja.Value >= fechaInicial : true)) 
                        }).ToList()
                    })
                .ToList();

            var listadoResult = new List<TrabajadorListDto>();
            foreach (var trabajador in listado)
            {
                // Dates and EstaActivo come from the ficha with the largest Numero. A worker with
                // no fichas gets null dates and EstaActivo false.
                listadoResult.Add(
                new TrabajadorListDto
                {
                    Id = trabajador.Id,
                    CodigoTrabajador = trabajador.CodigoTrabajador,
                    Nombre = trabajador.Nombre,
                    Apellido = trabajador.Apellido,
                    SegundoApellido = trabajador.SegundoApellido,
                    NifCif = trabajador.NifCif,
                    NAF = trabajador.NAF,
                    EmpresaLaboralId = trabajador.EmpresaLaboralId,
                    NombreEmpresa = trabajador.NombreEmpresa,
                    FechaAlta = trabajador.Fichas.Count > 0 ? trabajador.Fichas.OrderByDescending(x => x.Numero).FirstOrDefault().FechaAlta : null,
                    FechaBaja = trabajador.Fichas.Count > 0 ? trabajador.Fichas.OrderByDescending(x => x.Numero).FirstOrDefault().FechaBaja : null,
                    CIFEmpresa = trabajador.CIFEmpresa,
                    CodigoEmpresa = trabajador.CodigoEmpresa,
                    EstaActivo = (trabajador.Fichas.Count > 0) ? trabajador.Fichas.OrderByDescending(x => x.Numero).FirstOrDefault().EstaActiva : false
                                    
                });
            }
            // The list is empty when no worker matches the filter.
            return listadoResult;
        }
    }
}
