/*
 * Builds, for one fiscal year, a month-by-company status grid of accounting-entry history. It
 * loads the year's history records and the labour companies once, drops companies the current user
 * cannot access, then walks months 1–12 and, inside each month, every company. A company with a
 * record for that month's first day yields a projected DTO marked C; one without yields a new DTO
 * marked P. Results are therefore grouped by month, with at most twelve rows per company.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper.QueryableExtensions;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsientosContables;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.AsientosContables
{
    public partial class AsientoContableLaboralService:IAsientoContableLaboralService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public IList<HistoricoAsientoContableDto> GetAllHistorico(int ejercicio)
        {
            var resultado = new List<HistoricoAsientoContableDto>();

            // Only the year is filtered here; the exact month is matched in memory below.
            var historicoAsientoContable =
                RepositoryFactory.GetAll<HistoricoAsientoContable>().Where(h => h.FechaPeriodo.Year == ejercicio)
                    .ToList();


            var empresas = RepositoryFactory.GetAll<EmpresaLaboral>()
                .Select(e => new 
                {
                    Id=  e.Empresa.Id,
                    NombreEmpresa = e.Empresa.NombreEmpresa,
                    ApellidosNombre = e.Empresa.Apellido + " " + e.Empresa.SegundoApellido + " " + e.Empresa.Nombre,
                    Codigo = e.Empresa.Codigo,
                    NifCif = e.Empresa.NifCif,
                    FechaBaja = e.FechaBaja
                }).ToList();

            // Computed once for all companies rather than queried inside the twelve-month loop.
            var empresasWithOutAccess = AuthorizationManager.EmpresasWithoutAccess(empresas.Select(x => x.Id).ToList());

            for (int mes = 1; mes <= 12; mes++)
            {
                foreach (var empresa in empresas)
                {
                    if (empresasWithOutAccess.Any(e => e == empresa.Id)) continue;
                    
                    // Excludes months that start after the deregistration date. For example, with
                    // FechaBaja 2023-03-15 and ejercicio 2023, March (start 2023-03-01) is kept
                    // and April onward is skipped.
                    if(empresa.FechaBaja != null && empresa.FechaBaja < new DateTime(ejercicio,mes,1)) continue;

                    // Matches on equality with the first day of the month at midnight, so a record
                    // dated any other day never matches and the month shows as P. If duplicates
                    // exist, the first one is used.
                    var historico =
                        historicoAsientoContable.Where(
                            h => h.Empresa == empresa.Id && h.FechaPeriodo == new DateTime(ejercicio, mes, 1))
                            .FirstOrDefault();

                    HistoricoAsientoContableDto historicoProyect;

                    if (historico == null)
                    {
                        historicoProyect = new HistoricoAsientoContableDto();
                        historicoProyect.IdEmpresa = empresa.Id;
                        historicoProyect.FechaPeriodo = new DateTime(ejercicio, mes, 1);
                        historicoProyect.Estado = EstadoEmpresaEnlaceContableEnum.P;
                        historicoProyect.CodigoEmpresa = empresa.Codigo;
                        // When NifCif passes the CIF check, the company name is shown; otherwise
                        // the joined surnames and name are shown.
                        historicoProyect.NombreEmpresa = NifCifValidationFunctions.ValidateCIF(empresa.NifCif) ? empresa.NombreEmpresa.Safe() : empresa.ApellidosNombre.Trim().Safe();
                        historicoProyect.CifEmpresa = empresa.NifCif;
                    }
                    else
                    {
                        // After projection, code, CIF and name are overwritten from the company so
                        // both branches show the same display fields.
                        historicoProyect = historico.ProjectedAs<HistoricoAsientoContableDto>(TypeAdapter);
                        historicoProyect.Estado = EstadoEmpresaEnlaceContableEnum.C;
                        historicoProyect.CodigoEmpresa = empresa.Codigo;
                        historicoProyect.CifEmpresa = empresa.NifCif;
                        historicoProyect.NombreEmpresa = NifCifValidationFunctions.ValidateCIF(empresa.NifCif) ? empresa.NombreEmpresa.Safe() : empresa.ApellidosNombre.Trim().Safe();

                    }

                    resultado.Add(historicoProyect);
                }
            }

            return resultado;
        }
    }
}
