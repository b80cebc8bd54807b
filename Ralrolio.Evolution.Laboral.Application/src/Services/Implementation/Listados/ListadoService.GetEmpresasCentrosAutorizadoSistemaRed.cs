/*
 * Lists the companies, with their work centres, that are linked to one Sistema RED authorised
 * party for the month of a given date, and also fetches the workers of a single centre.
 * GetEmpresasCentros loads every EmpresaLaboral and the payrolls that start in that month in two
 * queries. It skips the company ids returned by AuthorizationManager.EmpresasWithoutAccess, then
 * builds one DTO per remaining company from its filtered centres. GetTrabajadores wraps one centre
 * in a list and passes it to the list overload of GetTrabajadores.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Ralrolio.Core.Application.Authorization;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using DevExpress.XtraReports.UI;
using FileHelpers;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : Interfaces.Listados.IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentros(AutorizadoSistemaRedDto autorizado, DateTime periodo, bool sinTramos, RegimenEnum? regimen)
        {
            IList<EmpresaLaboralListadoDto> lista = new List<EmpresaLaboralListadoDto>();

            // A null autorizado returns an empty list rather than throwing.
            if (autorizado != null)
            {
                // ToList brings the projection into memory, so the later regime and
                // authorised-party checks on MainCentro and Centros run in memory.
                var query = (from n in RepositoryFactory.GetAll<Domain.Entities.Empresas.EmpresaLaboral>()
                            select new {n.Id, EmpresaId = n.Empresa.Id, EmpresaCodigo = n.Empresa.Codigo, n.Empresa.NombreEmpresa, n.MainCentro, n.Centros, n.FechaBaja }).ToList();

                var ids = query.Select(x => x.Id).ToList();

                // Yields one row per payroll of a loaded company whose FechaInicio falls in
                // periodo's year and month. For example, a periodo of 15 March matches payrolls
                // starting on any day of that March. The rows are only tested for presence later.
                var counts = RepositoryFactory.GetAll<Nomina>().Where(n => ids.Contains(n.EmpresaLaboral.Id) && n.FechaInicio.Year == periodo.Year && n.FechaInicio.Month == periodo.Month).Select(n => new { n.CodigoCentro, IdEmpresaLaboral = n.EmpresaLaboral.Id }).ToList();


                var idsEmpresasUsuario = AuthorizationManager.EmpresasWithoutAccess(query.Select(x => x.EmpresaId).ToList());

                foreach (var empresa in query.OrderBy(x => x.EmpresaCodigo))
                {
                    if(idsEmpresasUsuario.Any(x => x == empresa.EmpresaId)) continue;

                    var dto = new EmpresaLaboralListadoDto { Id 
                        = empresa.Id, CodigoEmpresa = empresa.EmpresaCodigo,
                        NombreEmpresa = empresa.NombreEmpresa, FechaBaja=empresa.FechaBaja,
                        Centros = new ObservableCollection<CentroListadoDto>()
                    };

                    var lcentros = new List<Domain.Entities.Empresas.Centro>();

                    // The main centre is always a candidate and goes in first. When regimen is
                    // null, no centre is filtered by regime.
                    if (!regimen.HasValue || empresa.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral.Value == regimen.Value) lcentros.Add(empresa.MainCentro);

                    if (empresa.Centros != null)
                    {
                        foreach (var centro in empresa.Centros)
                        {
                            if (!regimen.HasValue || centro.ConfiguracionSeguridadSocial.RegimenLaboral.Value == regimen.Value) lcentros.Add(centro);
                        }
                    }

                    // Centres are sorted by code. A centre is kept only if its configured
                    // authorised party has the same Id as autorizado.
                    foreach (var centro in lcentros.OrderBy(x => x.Codigo))
                    {
                        if (centro.ConfiguracionSeguridadSocial.AutorizadoSistemaRed != null && centro.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.Id == autorizado.Id)
                        {
                            var dtoCentro = new CentroListadoDto();
                            dtoCentro.Id = centro.Id;
                            dtoCentro.CodigoCentro = centro.Codigo;
                            dtoCentro.NombreCentro = centro.Nombre;
                            // The general contribution account code is resolved over the whole
                            // month, from its first to its last day.
                            dtoCentro.CodigoCuentaCotizacion =
                                centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, periodo.StartOfMonth(), periodo.EndOfMonth(), false);
                            dtoCentro.IdEmpresa = empresa.EmpresaId;

                            // Codes are compared as trimmed strings, so a payroll's centre code
                            // matches the centre whatever the underlying type. Payrolls only match
                            // within the same EmpresaLaboral.
                            var tieneTrabajadores =
                                counts.Where(x => x.IdEmpresaLaboral == empresa.Id && x.CodigoCentro.ToString().Trim() == dtoCentro.CodigoCentro.ToString().Trim()).Count() > 0;

                            // A centre with payrolls is always listed. With sinTramos true,
                            // centres without payrolls are listed too.
                            if (tieneTrabajadores) {
                                dto.Centros.Add(dtoCentro);
                            } else if (sinTramos) {
                                dto.Centros.Add(dtoCentro);
                            }
                        }
                    }
                    // Companies left with no centres are omitted from the result.
                    if (dto.Centros.Count > 0)
                    {
                        lista.Add(dto);
                    }
                }
            }
            return lista;
        }

        public IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, DateTime periodo)
        {
            // A null centre leaves the list empty, and the overload is still called with it.
            IList<CentroListadoDto> lista = new List<CentroListadoDto>();

            if (centro != null)
            {
                lista.Add(centro);
            }

            return GetTrabajadores(lista, periodo, false);
        }
    }
}
