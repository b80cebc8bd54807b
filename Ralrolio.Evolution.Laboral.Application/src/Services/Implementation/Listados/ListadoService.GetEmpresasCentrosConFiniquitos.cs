/*
 * Builds a list of laboral companies, each holding only those of its centres that have at least
 * one payroll with a settlement receipt overlapping the given period. All companies are loaded
 * once, and the matching payrolls are then fetched in one query limited to those company ids.
 * Companies reported by the authorization manager as lacking access are skipped. Companies and
 * centres are ordered by code, and a company is returned only if at least one centre qualifies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFiniquitos(DateTime periodoInicio, DateTime periodoFin)
        {
            var result = new List<EmpresaLaboralListadoDto>();

            // ToList materializes the companies so the id list, the access check and the loop
            // below all work in memory.
            var query = RepositoryFactory.GetAll<EmpresaLaboral>().Select(el => new { el.Id, IdEmpresa = el.Empresa.Id, CodigoEmpresa = el.Empresa.Codigo, NombreEmpresa = el.Empresa.NombreEmpresa, el.MainCentro, el.Centros, el.FechaBaja }).ToList();
            var idsEmpresaLaboral = query.Select(e => e.Id).ToList();

            var qNominas = RepositoryFactory.GetAll<Nomina>();
            // Overlap test, for example a payroll from 1 Jan to 31 Jan matches a period of 15 Jan
            // to 15 Feb, since it starts on or before the period end and ends on or after the
            // period start.
            var nominasFiniquitos = qNominas.Where(n => idsEmpresaLaboral.Contains(n.EmpresaLaboral.Id) && n.FechaInicio <= periodoFin && n.FechaFin >= periodoInicio && n.ReciboFiniquito != null).Select(n => new { CodigoCentro = n.CodigoCentro, IdEmpresaLaboral = n.EmpresaLaboral.Id }).ToList();

            // The ids returned here are the ones the loop skips.
            var idsEmpresa = AuthorizationManager.EmpresasWithoutAccess(query.Select(x => x.IdEmpresa).ToList());

            foreach (var empresa in query.OrderBy(x => x.CodigoEmpresa))
            {
                if (idsEmpresa.Any(x => x == empresa.IdEmpresa))
                    continue;

                EmpresaLaboralListadoDto elito = new EmpresaLaboralListadoDto()
                {
                    Id = empresa.Id,
                    CodigoEmpresa = empresa.CodigoEmpresa,
                    NombreEmpresa = empresa.NombreEmpresa,
                    FechaBaja = empresa.FechaBaja,
                    Centros = new ObservableCollection<CentroListadoDto>()
                };
                var colCentro = new List<Centro>();
                // The main centre is combined with the other centres so that all of them are
                // sorted together by code.
                colCentro.Add(empresa.MainCentro);
                colCentro.AddRange(empresa.Centros);

                foreach (var centro in colCentro.OrderBy(x => x.Codigo))
                {
                    // The contribution account code falls back to an empty string when the
                    // configuration or its accounts are null.
                    CentroListadoDto centroDto = new CentroListadoDto()
                    {
                        Id = centro.Id,
                        CodigoCentro = centro.Codigo,
                        NombreCentro = centro.Nombre,
                        CodigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CuentasCotizacion != null ? centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false) : string.Empty,
                        NombreEmpresa = empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa,
                        IdEmpresa = empresa.IdEmpresa
                    };

                    // Both the centre code and the company id must match, so the same centre code
                    // under another company does not count.
                    bool centroConNomina = nominasFiniquitos.Where(n => n.CodigoCentro == centro.Codigo && n.IdEmpresaLaboral == empresa.Id).Count() > 0;
                    if (centroConNomina)
                    {
                        elito.Centros.Add(centroDto);
                    }
                }
                // A company with no qualifying centre is left out of the result.
                if (elito.Centros.Count > 0){
                    result.Add(elito);
                }
            }
            return result;
        }
    }
}
