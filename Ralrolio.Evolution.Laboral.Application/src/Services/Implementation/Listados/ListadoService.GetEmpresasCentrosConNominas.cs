/*
 * Lists the labour companies and centres that have payrolls in a date range, for a report. All
 * labour companies are read once and every payroll overlapping the period is read in a second
 * query, so the per-centre checks run against lists in memory. Companies the authorization manager
 * reports as without access are skipped. The rest are walked in company-code order, each with its
 * centres in centre-code order, and a company is kept only if at least one of its centres has a
 * payroll in the period.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, IDbContextScoped
    {
        /// <summary>
        /// A payroll counts when its dates overlap the range at all, inclusive at both ends: for a
        /// period of 1 to 31 January, a payroll from 15 December to 5 January qualifies.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConNominas(DateTime periodoInicio, DateTime periodoFin)
        {
            var result = new List<EmpresaLaboralListadoDto>();

            // Every labour company is loaded with no filter and projected to only the fields the
            // listing needs, then materialised so that later steps work in memory.
            var empresasLaborales = RepositoryFactory
                    .GetAll<EmpresaLaboral>()
                    .Select(el => new
                    {
                        el.Id,
                        EmpresaId = el.Empresa.Id,
                        EmpresaCodigo = el.Empresa.Codigo,
                        el.Empresa.NombreEmpresa,
                        el.MainCentro,
                        el.Centros,
                        el.Empresa.NifCif,
                        el.FechaBaja,
                        el.FechaAltaAsesorDesk,
                        el.FechaBajaAsesorDesk,
                        el.Empresa.ParametrizacionAsesorDesk
                    }).ToList();

            //ids de las empresas laborales
            var idsEmpresaLaboral = empresasLaborales.Select(x => x.Id).ToList();

            //averiguamos los centros que tienen nominas en ese rango de fecha
            var nominas = RepositoryFactory.GetAll<Domain.Entities.Nominas.Nomina>()
                                            .Where(n => idsEmpresaLaboral.Contains(n.EmpresaLaboral.Id)
                                                     && n.FechaInicio <= periodoFin
                                                     && n.FechaFin >= periodoInicio).Select(n =>
                                                    new
                                                    {
                                                        CodigoCentro = n.CodigoCentro,
                                                        IdEmpresaLaboral = n.EmpresaLaboral.Id
                                                    }).ToList();


            // Access is checked by the general company id, not the labour company id, in one call
            // for the whole set.
            var idsEmpresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(empresasLaborales.Select(x => x.EmpresaId).ToList());

            var empresasLaboralesSeleccionadas = empresasLaborales.OrderBy(x => x.EmpresaCodigo);
            // Output order follows this ordering by company code, because the result list is
            // filled in loop order.
            foreach (var empresa in empresasLaboralesSeleccionadas)
            {
                if (idsEmpresasWithoutAccess.Any(x => x == empresa.EmpresaId))
                    continue;

                // IsAltaAsesorDesk is true when an AsesorDesk start date exists and there is no
                // end date, or when the end date falls inside the period inclusive. With a period
                // of 1 to 31 January, an end date of 15 January gives true and an end date of 20
                // December gives false.
                var empresaLaboralListado = new EmpresaLaboralListadoDto()
                {
                    Id = empresa.Id,
                    CodigoEmpresa = empresa.EmpresaCodigo,
                    NombreEmpresa = empresa.NombreEmpresa,
                    NifCif = empresa.NifCif,
                    IdEmpresaOriginal = empresa.EmpresaId,
                    FechaBaja = empresa.FechaBaja,
                    IsAltaAsesorDesk = empresa.FechaAltaAsesorDesk != null && empresa.FechaBajaAsesorDesk == null ||
                                            (empresa.FechaAltaAsesorDesk != null && empresa.FechaBajaAsesorDesk != null && periodoInicio <= empresa.FechaBajaAsesorDesk.Value && empresa.FechaBajaAsesorDesk.Value <= periodoFin),
                    ParametrizacionAsesorDesk = empresa.ParametrizacionAsesorDesk != null ? empresa.ParametrizacionAsesorDesk.ProjectedAs<ParametrizacionAsesorDeskDto>() : null
                };

                empresaLaboralListado.Centros = new System.Collections.ObjectModel.ObservableCollection<CentroListadoDto>();
                //obtenemos los centros de la empresa ordenados por codigo y los recorremos
                var listadoCentros = new List<Centro>();
                // The main centre is placed in the same list as the other centres, so after the
                // sort it appears by its code and not always first.
                listadoCentros.Add(empresa.MainCentro);
                listadoCentros.AddRange(empresa.Centros);
                var centros = listadoCentros.OrderBy(x => x.Codigo);
                // Centres are tested in code order, so the centres in the output keep that order.
                foreach (var centro in centros)
                {
                    // The contribution account code is the General one. It is an empty string when
                    // the centre has no social-security configuration or no accounts.
                    var centroListado = new CentroListadoDto()
                    {
                        Id = centro.Id,
                        CodigoCentro = centro.Codigo,
                        NombreCentro = centro.Nombre,
                        CodigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CuentasCotizacion != null ? centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(Domain.Entities.Empresas.TipoCuentaCotizacionEnum.General, false, false) : string.Empty,
                        NombreEmpresa = $"{empresa.EmpresaCodigo} - {empresa.NombreEmpresa}",
                        IdEmpresa = empresa.EmpresaId
                    };

                    //si el centro tiene nominas en el periodo, lo añadimos a la empresa
                    var existeCentro = nominas.Where(x => x.CodigoCentro == centro.Codigo && x.IdEmpresaLaboral == empresa.Id).Count() > 0;
                    // The match needs both the centre code and the labour company id, because the
                    // payroll query covers every company and centre codes can repeat between
                    // companies.
                    if (existeCentro)
                    {
                        empresaLaboralListado.Centros.Add(centroListado);
                    }
                }
                // A company whose centres all lack payrolls in the period is left out, so a range
                // with no payrolls gives an empty list.
                if (empresaLaboralListado.Centros.Count > 0)
                {
                    result.Add(empresaLaboralListado);
                }
            }

            return result;
        }
    }
}
