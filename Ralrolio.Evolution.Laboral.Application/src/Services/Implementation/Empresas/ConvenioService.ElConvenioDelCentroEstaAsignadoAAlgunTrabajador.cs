/*
 * Lists every worker file that is tied to both a given work centre and a given collective
 * agreement, as a five-column result grid. One query selects the workers with at least one such
 * file and projects their code, name parts and, for each matching file, its number and contract
 * start and end dates. The loops then turn each matching file into one grid line. An empty Lineas
 * collection means that no file matches both ids.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Resources;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using AutoMapper;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using System.Data;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        public ResultadoCalculoDto ElConvenioDelCentroEstaAsignadoAAlgunTrabajador(int idCentro, int convenioEmpresaId)
        {
            // The outer Where keeps only workers with a matching file, and the inner Where repeats
            // the same test so that the worker's files for other centres or agreements are left
            // out; ToList runs the query once, before the loops.
            var resultado = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Fichas.Where(f => f.DatosIdentificacion.CentroTrabajo.Id == idCentro && f.DatosIdentificacion.ConvenioColectivo.Id == convenioEmpresaId).Count() > 0)
                            .Select(t => new
                            {
                                t.CodigoTrabajador,
                                t.Nombre,
                                t.Apellido,
                                t.SegundoApellido,
                                Fichas = t.Fichas.Where(f => f.DatosIdentificacion.CentroTrabajo.Id == idCentro && f.DatosIdentificacion.ConvenioColectivo.Id == convenioEmpresaId)
                                            .Select(f => new
                                            {
                                                f.Numero,
                                                f.DatosContrato.FechaAlta,
                                                f.DatosContrato.FechaBaja
                                            })
                            }).ToList();

            // These widths and titles fix the layout of the five columns; each line's Columna01 to
            // Columna05 value appears under the title with the same number.
            var resultadoDto = new ResultadoCalculoDto
            {
                Columna01Tamanyo = 80,
                Columna01Titulo = "Código",
                Columna01Visible = true,
                Columna02Tamanyo = 470,
                Columna02Titulo = "Trabajador",
                Columna02Visible = true,
                Columna03Tamanyo = 60,
                Columna03Titulo = "Ficha",
                Columna03Visible = true,
                Columna04Tamanyo = 95,
                Columna04Titulo = "Fecha de Alta",
                Columna04Visible = true,
                Columna05Tamanyo = 95,
                Columna05Titulo = "Fecha de Baja",
                Columna05Visible = true,
            };

            foreach (var item in resultado)
            {
                // A worker with two matching files gets two lines that repeat the same code and
                // name.
                foreach (var ficha in item.Fichas)
                {
                    // The three name parts are joined with spaces and trimmed, so an empty second
                    // surname leaves no trailing space: "Ana", "Ruiz", "" gives "Ana Ruiz". A null
                    // date becomes an empty string, and 5 March 2020 prints as 05/03/2020.
                    resultadoDto.Lineas.Add(new LineaResultadoCalculoDto
                    {
                        Columna01 = item.CodigoTrabajador,
                        Columna02 = String.Format("{0} {1} {2}", item.Nombre, item.Apellido, item.SegundoApellido).Trim(),
                        Columna03 = ficha.Numero.ToString(),
                        Columna04 = ficha.FechaAlta == null ? String.Empty : ficha.FechaAlta.Value.ToString("dd/MM/yyyy"),
                        Columna05 = ficha.FechaBaja == null ? String.Empty : ficha.FechaBaja.Value.ToString("dd/MM/yyyy")
                    });
                }
            }

            return resultadoDto;
        }
    }
}
