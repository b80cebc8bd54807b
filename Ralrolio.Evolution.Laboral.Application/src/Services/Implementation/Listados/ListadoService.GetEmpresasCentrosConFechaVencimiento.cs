/*
 * Builds a list of labour companies, each carrying only those of its work centres that have
 * workers with an expiry date inside a computed date window. The window is set by the notification
 * type, or else by the calendar month of the given period. Companies are loaded once with their
 * main centre and other centres, filtered through the authorization manager, and walked in company
 * code order. A centre is kept only when GetNumTrabajadoresWithFechaVencimiento returns a positive
 * count for the window, and a company left with no kept centres is dropped.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    #region Using Directives

    #region Core

    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Validation;

    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;

    #endregion

    #region BCL

    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    #region Software Architects

    using Ralrolio.Core.Application.Authorization.Interfaces;

    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;

    #endregion
    #endregion
    public partial class ListadoService : IListadoService, ITransientDependency, IDbContextScoped
    {
        #region Methods

        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFechaVencimiento(TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo, AutorizadoSistemaRedDto autorizado = null)
        {
            // Starts empty and only gains companies that keep at least one centre, so callers get
            // an empty list rather than null when nothing qualifies.
            IList<EmpresaLaboralListadoDto> empresas = new List<EmpresaLaboralListadoDto>();
            DateTime fini;
            DateTime ffin;

            // The three notification types share an end at the close of today and differ only in
            // how far back the start goes: fifteen days, one day or none. For example, on day 20
            // of a month the fifteen-day window runs from the start of day 5 to the end of day 20.
            if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_QuinceDiasAntesDelVencimiento)
            {
                fini = DateTime.Now.AddDays(-15).StartOfDay();
                ffin = DateTime.Now.EndOfDay();
            }
            else if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_UnDiaAntesDelVencimiento)
            {
                fini = DateTime.Now.AddDays(-1).StartOfDay();
                ffin = DateTime.Now.EndOfDay();
            }
            else if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_MismoDiaDelVencimiento)
            {
                fini = DateTime.Now.StartOfDay();
                ffin = DateTime.Now.EndOfDay();
            }
            else
            {
                // Any other type ignores the current date and uses only periodo's month. Day 1
                // plus one month minus one day gives the month's last day, so a February periodo
                // in a leap year yields the 1st to the 29th. periodo is read nowhere else.
                fini = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
                ffin = fini.AddMonths(1).AddDays(-1).EndOfDay();
            }

            // ToList materializes every company with its centres in one pass, before
            // authorization, so the later loops work in memory on the projected fields only.
            var q1 = RepositoryFactory.GetAll<EmpresaLaboral>()
                .Select(el => new
                {
                    el.Id,
                    EmpresaId = el.Empresa.Id,
                    EmpresaCodigo = el.Empresa.Codigo, el.Empresa.NombreEmpresa,
                    MainCentroId = el.MainCentro.Id, MainCentroCodigo = el.MainCentro.Codigo,
                    MainCentroNombre = el.MainCentro.Nombre, MainCentroCCC = el.MainCentro.ConfiguracionSeguridadSocial,
                    MisCentros = el.Centros.Select(c => new { c.Id, c.Codigo, c.Nombre, CCC = c.ConfiguracionSeguridadSocial })
                }).ToList();

            // The ids returned here mark companies the current user may not see; each of them is
            // skipped in the loop.
            var noEmpresasIds = AuthorizationManager.EmpresasWithoutAccess(q1.Select(x => x.EmpresaId).ToList());
            var empresasOrdenadas = q1.OrderBy(x => x.EmpresaCodigo);

            foreach (var empresa in empresasOrdenadas)
            {
                if (noEmpresasIds.Any(c => c == empresa.EmpresaId)) continue;

                var queryResult = new EmpresaLaboralListadoDto
                {
                    Id = empresa.Id,
                    CodigoEmpresa = empresa.EmpresaCodigo,
                    NombreEmpresa = empresa.NombreEmpresa,
                    Centros = new System.Collections.ObjectModel.ObservableCollection<CentroListadoDto>()
                };

                // The main centre is counted apart from Centros and added first, so it heads the
                // company's centre list ahead of the other centres sorted by code.
                var nTrabajadores = GetNumTrabajadoresWithFechaVencimiento(fini, ffin, empresa.MainCentroId);

                if (nTrabajadores > 0)
                {
                    // The authorization key comes from the centre's own Social Security
                    // configuration when it has one. Otherwise it falls back to the caller's
                    // autorizado, and it is null when both are missing.
                    var queryResultCentro = new CentroListadoDto
                    {
                        Id = empresa.MainCentroId,
                        CodigoCentro = empresa.MainCentroCodigo,
                        NombreCentro = empresa.MainCentroNombre,
                        CodigoCuentaCotizacion = empresa.MainCentroCCC.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false),
                        NombreEmpresa = empresa.EmpresaCodigo + " - " + empresa.NombreEmpresa,
                        IdEmpresa = empresa.EmpresaId,
                        ClaveAutorizadoSistemaRed = empresa.MainCentroCCC.AutorizadoSistemaRed != null
                            ? empresa.MainCentroCCC.AutorizadoSistemaRed.ClaveAutorizacion
                            : autorizado?.ClaveAutorizacion
                    };

                    queryResult.Centros.Add(queryResultCentro);
                }

                // Each centre costs one count query, so the number of calls grows with the number
                // of centres listed.
                foreach (var c in empresa.MisCentros.OrderBy(x => x.Codigo))
                {
                    nTrabajadores = GetNumTrabajadoresWithFechaVencimiento(fini, ffin, c.Id);
                    if (nTrabajadores > 0)
                    {
                        var queryResultCentro = new CentroListadoDto
                        {
                            Id = c.Id,
                            CodigoCentro = c.Codigo,
                            NombreCentro = c.Nombre,
                            CodigoCuentaCotizacion = c.CCC.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false),
                            NombreEmpresa = empresa.EmpresaCodigo + " - " + empresa.NombreEmpresa,
                            IdEmpresa = empresa.EmpresaId,
                            ClaveAutorizadoSistemaRed = c.CCC.AutorizadoSistemaRed != null
                                ? c.CCC.AutorizadoSistemaRed.ClaveAutorizacion
                                : autorizado?.ClaveAutorizacion
                        };

                        queryResult.Centros.Add(queryResultCentro);
                    }
                }

                // Companies whose centres all had zero matching workers are left out entirely.
                if (queryResult.Centros.Count > 0)
                {
                    empresas.Add(queryResult);
                }
            }

            return empresas;
        }
        #endregion
    }
}
