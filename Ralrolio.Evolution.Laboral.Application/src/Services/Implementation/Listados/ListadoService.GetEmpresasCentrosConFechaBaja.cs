/*
 * Builds a list of labour companies and their work centres. A centre qualifies when at least one
 * of its workers has a contract end date in a date window, or a contract expiry in that window, or
 * a latest extension expiry in that window; the notification mode chooses the window. Every
 * company is loaded into memory with its main centre and other centres, and the companies the
 * AuthorizationManager reports as inaccessible are dropped. The rest are walked in company-code
 * order, and matching workers are counted per centre through RepositoryFactory. A centre is added
 * only when its count is positive, and a company is returned only if at least one of its centres
 * was added.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using FileHelpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

using Ex = Ralrolio.Core.Domain.Exceptions;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// periodo is read only when tipoFechaNotificacion matches none of the three day-based
        /// modes; those modes measure from DateTime.Now instead. The result is ordered by company
        /// code. In each company's centre list the main centre comes first, followed by the other
        /// centres in code order.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFechaBaja(Domain.Enums.Contratos.TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo)
        {
            var result = new List<EmpresaLaboralListadoDto>();

            // Both bounds are inclusive in the worker filters below, which test <= fechaFin and >=
            // fechaInicio.
            DateTime fechaInicio;
            DateTime fechaFin;

            // Each mode gives an inclusive window covering whole days. QuinceDiasAntesDelVencimiento spans
            // fifteen days on either side of now, e.g. run on 20 March it covers 5 March 00:00 to
            // 4 April end of day. UnDiaAntesDelVencimiento spans the day before through the day after, and
            // MismoDiaDelVencimiento covers only today.
            if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_QuinceDiasAntesDelVencimiento)
            {
                fechaInicio = DateTime.Now.AddDays(-15).StartOfDay();
                fechaFin = DateTime.Now.AddDays(15).EndOfDay();
            }
            else
            {
                if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_UnDiaAntesDelVencimiento)
                {
                    fechaInicio = DateTime.Now.AddDays(-1).StartOfDay();
                    fechaFin = DateTime.Now.AddDays(1).EndOfDay();
                }
                else
                {
                    if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_MismoDiaDelVencimiento)
                    {
                        fechaInicio = DateTime.Now.StartOfDay();
                        fechaFin = DateTime.Now.EndOfDay();
                    }
                    else
                    {
                        // Any other mode falls back to the calendar month that contains periodo.
                        // For periodo anywhere in April, fechaInicio is 1 April 00:00. fechaFin is
                        // that date plus one month minus one day, which is 30 April at end of day.
                        fechaInicio = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
                        fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();
                    }
                }
            }

            // Projects each EmpresaLaboral to only the fields the listing needs and materialises
            // them with ToList, so the access check, ordering and loop below all work on this
            // in-memory list. MisCentros comes from the Centros collection, not from MainCentro.
            var query = RepositoryFactory.GetAll<EmpresaLaboral>()
                .Select(el => new
                {
                    el.Id,
                    EmpresaId = el.Empresa.Id,
                    EmpresaCodigo = el.Empresa.Codigo,
                    Empresa = el.Empresa,
                    MainCentroId = el.MainCentro.Id,
                    MainCentroCodigo = el.MainCentro.Codigo,
                    MainCentroNombre = el.MainCentro.Nombre,
                    MainCentroCCC = el.MainCentro.ConfiguracionSeguridadSocial,
                    MisCentros = el.Centros.Select(c => new
                    {
                        c.Id,
                        c.Codigo,
                        c.Nombre,
                        CCC = c.ConfiguracionSeguridadSocial
                    })
                })
                .ToList();

            // The access check runs once, over the ids of all loaded companies, rather than once
            // per company; the returned ids are matched inside the loop.
            var empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(query.Select(x => x.EmpresaId).ToList());

            foreach (var empresa in query.OrderBy(x => x.EmpresaCodigo))
            {
                // Companies the user cannot access are skipped before any worker counting is done
                // for them.
                if (empresasWithoutAccess.Any(idEmpresa => idEmpresa == empresa.EmpresaId))
                {
                    continue;
                }

                // The DTO is filled before it is known whether the company qualifies; it is
                // discarded at the end if no centre was added.
                EmpresaLaboralListadoDto empresaLaboral = new EmpresaLaboralListadoDto();
                empresaLaboral.Id = empresa.Id;
                empresaLaboral.CodigoEmpresa = empresa.EmpresaCodigo;
                empresaLaboral.NombreEmpresa = empresa.Empresa.GetRazonSocialPersonaJuridica();
                // Centros starts empty and only receives qualifying centres, so its count after
                // both centre checks decides whether the company is returned.
                empresaLaboral.NifCif = empresa.Empresa.NifCif; empresaLaboral.Centros = new System.Collections.ObjectModel.ObservableCollection<CentroListadoDto>();

                // A worker counts once if any of their fichas is at the main centre and passes a
                // date test, however many fichas match. A ficha passes when FechaBaja lies in the
                // window. Failing that, if it has any extension history, the latest non-null
                // Vencimiento must lie in the window; FechaPrimerVencimientoContrato is tested
                // only when that history is empty. With a window of 5 to 20 March, a ficha with no
                // FechaBaja, a first expiry on 10 March and one extension expiring 30 March fails,
                // because the extension replaces the first expiry.
                int contadorTrabajadoresCentroPrincipalConFechaBaja = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                   .Where(trabajador => trabajador.Fichas.Where(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == empresa.MainCentroId
                                                                            &&
                                                                            ((ficha.DatosContrato.FechaBaja != null
                                                                            && ficha.DatosContrato.FechaBaja <= fechaFin
                                                                            && ficha.DatosContrato.FechaBaja >= fechaInicio)
                                                                            ||
                                                                            (ficha.DatosContrato.HistoricoDeProrrogas.Count > 0
                                                                                ?
                                                                                (ficha.DatosContrato.HistoricoDeProrrogas
                                                                                    .Where(x => x.Vencimiento != null)
                                                                                    .OrderByDescending(x => x.Vencimiento.Value)
                                                                                    .FirstOrDefault().Vencimiento.HasValue
                                                                                && ficha.DatosContrato.HistoricoDeProrrogas
                                                                                        .Where(x => x.Vencimiento != null)
                                                                                        .OrderByDescending(x => x.Vencimiento.Value)
                                                                                        .FirstOrDefault().Vencimiento.Value <= fechaFin
                                                                                && ficha.DatosContrato.HistoricoDeProrrogas
                                                                                        .Where(x => x.Vencimiento != null)
                                                                                        .OrderByDescending(x => x.Vencimiento.Value)
                                                                                        .FirstOrDefault().Vencimiento.Value >= fechaInicio)
                                                                                :
                                                                                (ficha.DatosContrato.FechaPrimerVencimientoContrato.HasValue
                                                                                && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value <= fechaFin
                                                                                && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value >= fechaInicio)
                                                                            )
                                                                            )
                                                                   ).Count() > 0
                       )
                   .Count();

                // Only whether the count is above zero matters; the number itself is not stored.
                if (contadorTrabajadoresCentroPrincipalConFechaBaja > 0)
                {
                    CentroListadoDto centroLaboral = new CentroListadoDto();
                    centroLaboral.Id = empresa.MainCentroId;
                    centroLaboral.CodigoCentro = empresa.MainCentroCodigo;
                    centroLaboral.NombreCentro = empresa.MainCentroNombre;
                    // The contribution account code is always taken in the General form for both
                    // main and secondary centres.
                    centroLaboral.CodigoCuentaCotizacion = empresa.MainCentroCCC.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                    // The label joins the company code and the name already computed, so code 001
                    // gives "001 - " followed by that name; secondary centres use the same label.
                    centroLaboral.NombreEmpresa = empresa.EmpresaCodigo + " - " + empresaLaboral.NombreEmpresa;
                    centroLaboral.IdEmpresa = empresa.EmpresaId;
                    empresaLaboral.Centros.Add(centroLaboral);
                }

                // El Orden es importante, no se puede usar el IN
                foreach (var centro in empresa.MisCentros.OrderBy(x => x.Codigo))
                {
                    // Uses the same worker test as the main centre, keyed on this centre's Id.
                    // Each centre gets its own count, and the counts run in code order so
                    // qualifying centres are appended in that order.
                    int contadorTrabajadoresCentroSecundarioConFechaBaja = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>().Where(trabajador => trabajador.Fichas.Where(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == centro.Id &&
                                                                          ((ficha.DatosContrato.FechaBaja != null
                                                                          && ficha.DatosContrato.FechaBaja <= fechaFin
                                                                         && ficha.DatosContrato.FechaBaja >= fechaInicio)
                                                                         ||
                                                                            (ficha.DatosContrato.HistoricoDeProrrogas.Count > 0
                                                                            ?
                                                                            (ficha.DatosContrato.HistoricoDeProrrogas
                                                                                .Where(x => x.Vencimiento != null)
                                                                                .OrderByDescending(x => x.Vencimiento.Value)
                                                                                .FirstOrDefault().Vencimiento.HasValue
                                                                            &&
                                                                            ficha.DatosContrato.HistoricoDeProrrogas
                                                                                .Where(x => x.Vencimiento != null)
                                                                                .OrderByDescending(x => x.Vencimiento.Value)
                                                                                .FirstOrDefault().Vencimiento.Value <= fechaFin
                                                                            &&
                                                                            ficha.DatosContrato.HistoricoDeProrrogas
                                                                                .Where(x => x.Vencimiento != null)
                                                                                .OrderByDescending(x => x.Vencimiento.Value)
                                                                                .FirstOrDefault().Vencimiento.Value >= fechaInicio)
                                                                            :
                                                                            (ficha.DatosContrato.FechaPrimerVencimientoContrato.HasValue
                                                                            && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value <= fechaFin
                                                                            && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value >= fechaInicio)
                                                                            )
                                                                        )
                                                              ).Count() > 0)
                     .Count();

                    if (contadorTrabajadoresCentroSecundarioConFechaBaja > 0)
                    {
                        CentroListadoDto centroLaboral = new CentroListadoDto();
                        centroLaboral.Id = centro.Id;
                        centroLaboral.CodigoCentro = centro.Codigo;
                        centroLaboral.NombreCentro = centro.Nombre;
                        // As for the main centre, the General form of the contribution account
                        // code is used.
                        centroLaboral.CodigoCuentaCotizacion = centro.CCC.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                        centroLaboral.NombreEmpresa = empresa.EmpresaCodigo + " - " + empresaLaboral.NombreEmpresa;
                        centroLaboral.IdEmpresa = empresa.EmpresaId;
                        empresaLaboral.Centros.Add(centroLaboral);
                    }
                }

                // Companies with no qualifying centre are left out of the result entirely.
                if (empresaLaboral.Centros.Count > 0)
                {
                    result.Add(empresaLaboral);
                }
            }

            // The list is empty when no accessible company has a qualifying centre.
            return result;
        }
    }
}
