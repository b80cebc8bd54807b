/*
 * Builds the per-year listing of labour companies and their work centres for the current user.
 * Company rows are loaded once, and companies named by AuthorizationManager.EmpresasWithoutAccess
 * are skipped. Each remaining company's main centre and other centres are kept only if at least
 * one worker record points at them for the given year. Companies are ordered by code, centres by
 * code within each company, and companies left with no centres are dropped.
 */
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {


        public IList<EmpresaLaboralListadoDto> GetEmpresasCentros(int ejercicio)
        {
            IList<EmpresaLaboralListadoDto> returnValue = new List<EmpresaLaboralListadoDto>();

            // ToList materialises the projection, so the company loop below runs in memory, while
            // each centre still triggers its own worker query.
            var empresasLaborales = RepositoryFactory.GetAll<EmpresaLaboral>().Select(el => new
            {
                el.Id,
                EmpresaId = el.Empresa.Id,
                EmpresaCodigo = el.Empresa.Codigo,
                el.Empresa.NombreEmpresa,
                el.MainCentro,
                el.Centros,
                el.FechaBaja
            }).ToList();

            // One authorization call covers every loaded company id, so the loop only needs a
            // membership check.
            var empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(empresasLaborales.Select(x => x.EmpresaId).ToList());

            foreach (var empresa in empresasLaborales.OrderBy(x => x.EmpresaCodigo))
            {
                if (empresasWithoutAccess.Any(x => x == empresa.EmpresaId)) continue;
                EmpresaLaboralListadoDto empresaLaboral = new EmpresaLaboralListadoDto
                {
                    Id = empresa.Id,
                    CodigoEmpresa = empresa.EmpresaCodigo,
                    NombreEmpresa = empresa.NombreEmpresa,
                    FechaBaja = empresa.FechaBaja,
                    Centros = new ObservableCollection<CentroListadoDto>(),
                };
                var centros = new List<Centro>();
                // The main centre joins the same list as the other centres so that it is sorted
                // and filtered in the same pass.
                centros.Add(empresa.MainCentro);
                centros.AddRange(empresa.Centros);

                foreach (var centro in centros.OrderBy(x => x.Codigo))
                {
                    // Counts workers having at least one record at this centre whose contract has
                    // no end date or ends within the given year; with ejercicio 2023, an end date
                    // in 2023 counts, but one in 2022 or 2024 does not.
                    int trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(trabajador => trabajador.Fichas.Where(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == centro.Id && (!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja.Value.Year == ejercicio)).Count() > 0).Count();
                    if (trabajadores > 0)
                    {

                        CentroListadoDto centroDto = new CentroListadoDto
                        {
                            Id = centro.Id,
                            CodigoCentro = centro.Codigo,
                            NombreCentro = centro.Nombre,
                            CodigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CuentasCotizacion != null ? centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(default(TipoCuentaCotizacionEnum), false, false) : string.Empty,
                            NombreEmpresa = $"{empresa.EmpresaCodigo} - {empresa.NombreEmpresa}",
                            IdEmpresa = empresa.EmpresaId
                        };
                        empresaLaboral.Centros.Add(centroDto);
                    }
                }
                // A company is listed only if at least one of its centres passed the worker check.
                if (empresaLaboral.Centros.Count > 0)
                {
                    returnValue.Add(empresaLaboral);
                }
            }

            return returnValue;
        }
    }
}
