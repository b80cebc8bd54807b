/*
 * Builds and saves each company's accounting-link settings for payroll entries. Reading loads
 * every stored setting once, then walks the labour companies the current user may access, uses a
 * stored setting or an in-memory default for each, and fills in the company code, tax id and
 * display name. Companies whose FechaBaja falls before the start of the current month are left
 * out. Saving writes each DTO, then returns the same filtered list read again.
 */
using Ralrolio.Evolution.Domain.Entities.Asientos;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsientosContables;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Application;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.AsientosContables
{
    public partial class AsientoContableLaboralService : IAsientoContableLaboralService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public IList<EmpresaEnlaceContableDto> GetParametrizacionEnlacesContables()
        {
            IList<EmpresaEnlaceContableDto> listaParametrizacion = new List<EmpresaEnlaceContableDto>();
            // Loaded into memory once so the per-company lookup below makes no repository call.
            IList<EmpresaEnlaceContable> listaEmpresas = RepositoryFactory.GetAll<EmpresaEnlaceContable>().ToList();
            
            IQueryable<EmpresaLaboral>   queryEmpresas         = RepositoryFactory.GetAll<EmpresaLaboral>();
            var empresas = queryEmpresas.Select(e => new
                {
                    e.Empresa.Id,
                    e.Empresa.RazonSocial,
                    e.Empresa.NombreEmpresa,
                    ApellidosNombre = e.Empresa.Apellido + " " + e.Empresa.SegundoApellido + " " + e.Empresa.Nombre,
                    e.Empresa.NifCif,
                    e.Empresa.Codigo,
                    e.FechaBaja
                }).ToList();

            // obtenemos la lista de id de empresas sin acceso 
            IList<int> idEmpresas = AuthorizationManager.EmpresasWithoutAccess(empresas.Select(x => (int)x.Id).ToList());

            // recorremos todas las empresas disponibles
            foreach (var empresa in empresas)
            {
                // excluimos las empresas que no recibieron acceso
                if (idEmpresas.Any(x => x == empresa.Id))
                    continue;

                // If a company has more than one stored setting, only the first one found is used.
                EmpresaEnlaceContable parametrizacion = listaEmpresas.Where(x => x.IdEmpresa == empresa.Id).FirstOrDefault();

                // The default is built only for this listing and is never saved by this method.
                if(parametrizacion == null)
                    parametrizacion = CrearEmpresaEnlaceContablePorDefecto(empresa.Id);

                var parametrizacionDto = parametrizacion.ProjectedAs<EmpresaEnlaceContableDto>(TypeAdapter);

                parametrizacionDto.CodigoEmpresa = empresa.Codigo;
                parametrizacionDto.CIFEmpresa    = empresa.NifCif;
                // A NifCif that passes CIF validation uses NombreEmpresa; any other value uses the
                // surnames and first name joined by spaces, with the outer spaces trimmed.
                parametrizacionDto.NombreEmpresa = NifCifValidationFunctions.ValidateCIF(empresa.NifCif) ? ((string) empresa.NombreEmpresa).Safe() : ((string) empresa.ApellidosNombre).Trim().Safe();

                // Companies with no FechaBaja, or one on or after DateTime.Now.StartOfMonth(), are
                // kept, so a company that ended during the current month still appears.
                if (!empresa.FechaBaja.HasValue|| empresa.FechaBaja >= DateTime.Now.StartOfMonth())
                    listaParametrizacion.Add(parametrizacionDto);
            }

            return listaParametrizacion;
        }

        /// <summary>
        /// Defaults: standard template, six-digit subaccounts, one entry per worker, and Modelo190
        /// switched on.
        /// </summary>
        private EmpresaEnlaceContable CrearEmpresaEnlaceContablePorDefecto(int empresaId)
        {
            return new EmpresaEnlaceContable
            {
                PlantillaElegida = PlantillaEstandar,
                IdEmpresa        = empresaId,
                LongitudSubcuentas = 6,
                AsientoPorTrabajador = true,
                Modelo190 = true
            };
        }

        public IList<EmpresaEnlaceContableDto> GuardarParametrizacionEnlacesContables(IList<EmpresaEnlaceContableDto> parametrizaciones)
        {
            foreach (var empresaEnlaceContableDto in parametrizaciones)
            {   
                EmpresaEnlaceContable parametrizacion = null;
                if (empresaEnlaceContableDto.IsNew)
                {
                    parametrizacion = new EmpresaEnlaceContable();
                }
                else
                {
                    // Existing settings are reloaded by Id so the copy below updates the stored
                    // row.
                    parametrizacion = RepositoryFactory.GetAll<EmpresaEnlaceContable>().Where(x => x.Id == empresaEnlaceContableDto.Id).FirstOrDefault();
                }
                
                parametrizacion = parametrizacion.CopyPropertyValuesFromDto(empresaEnlaceContableDto);

                // The template is loaded again by the DTO's template Id, replacing whatever the
                // copy set, so each DTO must carry a PlantillaElegida.
                parametrizacion.PlantillaElegida = RepositoryFactory.GetAll<PlantillaEnlaceContable>().Where(p => p.Id == empresaEnlaceContableDto.PlantillaElegida.Id).FirstOrDefault();

                RepositoryFactory.SaveOrUpdate(parametrizacion);
            }

            // Reading the list again returns the saved data in the same filtered and named form as
            // the read method.
            return GetParametrizacionEnlacesContables();
        }
    }
}
