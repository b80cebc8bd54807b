/*
 * Builds a flat listing of labour companies for one declaration model, year and period, with one
 * row for each distinct tax agency a company files through. The method first loads the
 * declarations of the selected model into a dictionary keyed by company tax id and agency. It then
 * loads every labour company with its agencies, skips companies the current user cannot access,
 * and looks up each company and agency pair in that dictionary. A pair with a declaration gets its
 * state, result and declaration id on its row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using EAgenciaTributariaPresentacionIrpf = Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf;
using TipoPeriodoDto = Ralrolio.Evolution.Application.Dto.Empresas.TipoPeriodoDto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Any value other than Modelo111 loads Modelo216 declarations, but rows are only filled
        /// from them when the value is exactly Modelo216. Any other value returns rows without
        /// declaration data.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasByAgenciasTributarias(TipoDeclaracionEnum selectedTipoDeclaracion, int ejercicio, TipoPeriodoDto tipoPeriodo)
        {
            IList<Declaracion> declaraciones = new List<Declaracion>();
            // Both dictionaries map (NifCif, agency) to (state, result amount, declaration Id).
            // Only the one for the selected model is built; the other stays null.
            Dictionary<Tuple<string, EAgenciaTributariaPresentacionIrpf>, Tuple<EstadoDeclaracion, decimal, int>> declaracionesModelo111 = null;
            Dictionary<Tuple<string, EAgenciaTributariaPresentacionIrpf>, Tuple<EstadoDeclaracion, decimal, int>> declaracionesModelo216 = null;

            if (selectedTipoDeclaracion == TipoDeclaracionEnum.Modelo111)
            {
                // DistinctBy keeps the first record for each tax id and agency text, so
                // ToDictionary cannot throw on a duplicate key. The result is box 28 minus box 29;
                // for example 1500 and 200 give 1300.
                declaracionesModelo111 = RepositoryFactory.GetAll<Modelo111>()
                    .Where(x => x.Ejercicio == ejercicio && x.Periodo.Codigo == tipoPeriodo.Codigo)
                    .DistinctBy(x => x.NifCif + x.AgenciaTributariaPresentacionIrpf)
                    .ToDictionary(x => new Tuple<string, EAgenciaTributariaPresentacionIrpf>(x.NifCif, x.AgenciaTributariaPresentacionIrpf),
                    x => new Tuple<EstadoDeclaracion, decimal, int>(x.Estado, x.C_28 - x.C_29, x.Id));
            }
            else
            {
                // Same filtering and de-duplication as the Modelo111 branch, but the result is box
                // 03 minus box 06; for example 800 and 50 give 750.
                declaracionesModelo216 = RepositoryFactory.GetAll<Modelo216>()
                    .Where(x => x.Ejercicio == ejercicio && x.Periodo.Codigo == tipoPeriodo.Codigo)
                    .DistinctBy(x => x.NifCif + x.AgenciaTributariaPresentacionIrpf)
                    .ToDictionary(x => new Tuple<string, EAgenciaTributariaPresentacionIrpf>(x.NifCif, x.AgenciaTributariaPresentacionIrpf),
                    x => new Tuple<EstadoDeclaracion, decimal, int>(x.Estado, x.C_03 - x.C_06, x.Id));
            }

            IList<EmpresaLaboralListadoDto> listado = new List<EmpresaLaboralListadoDto>();

            // The projection copies only the needed company, centre and flag fields, and ToList
            // loads every labour company at once. The access filter and row building below then
            // run in memory.
            var listadoDataEmpresas = RepositoryFactory.GetAll<EmpresaLaboral>()
               .Select(el => new
               {
                   Id = el.Id,
                   EmpresaId = el.Empresa.Id,
                   IdEmpresaOriginal = el.Empresa.Id,
                   EmpresaCodigo = el.Empresa.Codigo,
                   NifCif = el.Empresa.NifCif,
                   NombreEmpresa = el.Empresa.NombreEmpresa,
                   AgenciaMainCentro = el.MainCentro.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf,
                   Agencias = el.Centros.Select(x => x.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf).Distinct().ToList(),
                   Modelo111Mensual = el.Modelo111Mensual,
                   Modelo111Trimestral = el.Modelo111Trimestral,
                   Modelo216Mensual = el.Modelo216Mensual,
                   Modelo216Trimestral = el.Modelo216Trimestral,
                   Modelo190Anual = el.Modelo190Anual,
                   Modelo296Anual = el.Modelo296Anual,
                   Modelo345Anual = el.Modelo345Anual,
                   ModeloFPHIB = el.MainCentro.FPHIB,
                   FechaBaja = el.FechaBaja
               }).ToList();

            // Asks for the companies the current user may not see, out of every loaded company id,
            // in a single call, so the loop below needs no further authorization lookups.
            var empresasSinAcceso = AuthorizationManager.EmpresasWithoutAccess(listadoDataEmpresas.Select(x => x.EmpresaId).ToList());
            // Sorting by company code keeps all agency rows of one company next to each other in
            // the result.
            foreach (var empresaLaboral in listadoDataEmpresas.OrderBy(x => x.EmpresaCodigo))
            {
                if (empresasSinAcceso.Any(dni => dni == empresaLaboral.EmpresaId))
                {
                    // A company without access produces no rows at all, even when it has
                    // declarations.
                    continue;
                }

                // SE DEBE DEVOLVER UNA FILA POR CADA AGENCIA, LUEGO HAY QUE HACER UN DISTINCT
                var agenciasEmpresa = new List<AgenciaTributariaPresentacionIrpf>();
                // The main centre's agency is added first, so a company whose centres list no
                // agency still gets one row.
                agenciasEmpresa.Add(empresaLaboral.AgenciaMainCentro);
                agenciasEmpresa.AddRange(empresaLaboral.Agencias);
               
                // Removes repeats between the main centre and the other centres. Example: main
                // centre agency A and centres with A and B give two rows, one for A and one for B.
                agenciasEmpresa = agenciasEmpresa.Distinct().ToList();

                if (agenciasEmpresa != null && agenciasEmpresa.Count > 0)
                {                    
                    foreach (AgenciaTributariaPresentacionIrpf agenciaTributariaPresentacion in agenciasEmpresa)
                    {
                        var empresaListado = new EmpresaLaboralListadoDto();
                        empresaListado.AgenciaTributaria = agenciaTributariaPresentacion.ProjectedAs<AgenciaTributariaPresentacionIrpfDto>();                       

                        // The key pairs the company's tax id with this row's agency enum value,
                        // matching the dictionary key built above. When no declaration exists for
                        // the pair, Estado, Resultado and IdDeclararacion keep their defaults.
                        if (selectedTipoDeclaracion == TipoDeclaracionEnum.Modelo111 && declaracionesModelo111 != null)
                        {
                            var key = new Tuple<string, EAgenciaTributariaPresentacionIrpf>(empresaLaboral.NifCif, agenciaTributariaPresentacion.Value);

                            if (declaracionesModelo111.ContainsKey(key))
                            {
                                empresaListado.Estado = declaracionesModelo111[key].Item1.ProjectedAs<EstadoDeclaracionDto>();
                                empresaListado.Resultado = declaracionesModelo111[key].Item2;
                                empresaListado.IdDeclararacion = declaracionesModelo111[key].Item3;
                            }
                        }
                        else if (selectedTipoDeclaracion == TipoDeclaracionEnum.Modelo216)
                        {
                            // Same key shape as in the Modelo111 branch, looked up in the
                            // Modelo216 dictionary.
                            var key = new Tuple<string, EAgenciaTributariaPresentacionIrpf>(empresaLaboral.NifCif, agenciaTributariaPresentacion.Value);

                            if (declaracionesModelo216.ContainsKey(key))
                            {
                                empresaListado.Estado = declaracionesModelo216[key].Item1.ProjectedAs<EstadoDeclaracionDto>();
                                empresaListado.Resultado = declaracionesModelo216[key].Item2;
                                empresaListado.IdDeclararacion = declaracionesModelo216[key].Item3;
                            }
                        }

                        // Company data and model flags are copied unchanged into every agency row,
                        // so a company with three agencies shows the same values three times.
                        empresaListado.Id = empresaLaboral.Id;
                        empresaListado.CodigoEmpresa = empresaLaboral.EmpresaCodigo;
                        empresaListado.NombreEmpresa = empresaLaboral.NombreEmpresa;
                        empresaListado.NifCif = empresaLaboral.NifCif;
                        empresaListado.IdEmpresaOriginal = empresaLaboral.IdEmpresaOriginal;

                        empresaListado.Modelo111Mensual = empresaLaboral.Modelo111Mensual;
                        empresaListado.Modelo111Trimestral = empresaLaboral.Modelo111Trimestral;
                        empresaListado.Modelo216Mensual = empresaLaboral.Modelo216Mensual;
                        empresaListado.Modelo216Trimestral = empresaLaboral.Modelo216Trimestral;
                        empresaListado.Modelo190Anual = empresaLaboral.Modelo190Anual;
                        empresaListado.Modelo296Anual = empresaLaboral.Modelo296Anual;
                        empresaListado.Modelo345Anual = empresaLaboral.Modelo345Anual;
                        empresaListado.FechaBaja = empresaLaboral.FechaBaja;
                        empresaListado.FPHBIB = empresaLaboral.ModeloFPHIB;

                        listado.Add(empresaListado);
                    }
                }
            }

            // The list is empty when there are no labour companies or the user can access none of
            // them.
            return listado;
        }
    }
}
