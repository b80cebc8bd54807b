/*
 * Builds a flat list of workers whose employment records at the given centres end inside a date
 * window. The notification type picks the window: either centred on today, or covering the
 * calendar month of periodo. One query keeps each worker with at least one matching record and
 * projects only those records. The loop then emits one DTO per record, and a null or empty centre
 * list gives an empty result.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;

    /// <summary>
    /// Servicio de listado.
    /// </summary>
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Se obtiene un listado de trabajadores con fecha de baja calculada.
        /// </summary>
        /// <param name="centros">Los centros.</param>
        /// <param name="tipoFechaNotificacion">El tipo de fecha de notificación.</param>
        /// <param name="periodo">Periodo.</param>
        /// <returns>Lista de trabajadores.</returns>
        public IList<TrabajadorListadoDto> GetTrabajadoresConFechaBaja(IList<CentroListadoDto> centros, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo)
        {
            // Returned still empty when no centres are given, so callers get an empty list rather
            // than null.
            List<TrabajadorListadoDto> listado = new List<TrabajadorListadoDto>();

            if (centros != null && centros.Count > 0)
            {
                DateTime fechaInicio;
                DateTime fechaFin;

                // Each notice type sets a window running from the same number of days before today
                // to the same number after it. For example, run on 20 May, the fifteen-day option
                // spans 5 May at start of day to 4 June at end of day, and the one-day option
                // spans 19 to 21 May.
                if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_QuinceDiasAntesDelVencimiento)
                {
                    fechaInicio = DateTime.Now.AddDays(-15).StartOfDay();
                    fechaFin = DateTime.Now.AddDays(15).EndOfDay();
                }
                else if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_UnDiaAntesDelVencimiento)
                {
                    fechaInicio = DateTime.Now.AddDays(-1).StartOfDay();
                    fechaFin = DateTime.Now.AddDays(1).EndOfDay();
                }
                else if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_MismoDiaDelVencimiento)
                {
                    fechaInicio = DateTime.Now.StartOfDay();
                    fechaFin = DateTime.Now.EndOfDay();
                }
                else
                {
                    // Any other type ignores today and uses the calendar month of periodo. For 17
                    // February 2024, the first day is 1 February; adding one month and subtracting
                    // one day gives 29 February, so the window ends at the end of that day.
                    fechaInicio = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
                    fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();
                }

                // Only the centre ids are needed, and both predicates below use this list.
                var idsCentros = centros.Select(c => c.Id).ToList();

                // A worker qualifies when at least one record at a requested centre has a leaving
                // date in the window, or has an expiry in the window. If the record has any
                // extensions, only the latest extension expiry counts and the first contract
                // expiry is ignored; with no extensions, the first contract expiry is used. Both
                // window ends are inclusive. The query is deferred and only runs through the
                // projection below.
                var trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(trabajador => trabajador.Fichas.Count(ficha => idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) &&
                                                                                                               ((ficha.DatosContrato.FechaBaja.HasValue && ficha.DatosContrato.FechaBaja.Value <= fechaFin && ficha.DatosContrato.FechaBaja.Value >= fechaInicio) // fecha baja
                                                                                                               || (ficha.DatosContrato.HistoricoDeProrrogas.Count > 0
                                                                                                                   ? (ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.HasValue && ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.Value <= fechaFin && ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.Value >= fechaInicio) // Fecha vencimiento de prorroga
                                                                                                                   : (ficha.DatosContrato.FechaPrimerVencimientoContrato.HasValue && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value <= fechaFin && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value >= fechaInicio)))) > 0);

                // The per-record filter repeats the one above so that only matching records are
                // returned. If the two drift apart, a worker can pass the outer filter yet come
                // back with no records, or with records the outer filter never checked.
                // NombreTrabajador joins the three name parts with single spaces. ToList runs the
                // whole query once, here.
                var finalConsult = trabajadores.Select(trabajador => new { trabajador.Id, trabajador.CodigoTrabajador, trabajador.Nombre, trabajador.Apellido, trabajador.SegundoApellido, NombreTrabajador = trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido, trabajador.NifCif, trabajador.NAF, IdEmpresa = trabajador.Empresa.Id, CodigoEmpresa = trabajador.Empresa.Empresa.Codigo, trabajador.Empresa.Empresa.NombreEmpresa, Fichas = trabajador.Fichas.Where(ficha => idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) &&
                                                                                                               ((ficha.DatosContrato.FechaBaja.HasValue && ficha.DatosContrato.FechaBaja.Value <= fechaFin && ficha.DatosContrato.FechaBaja.Value >= fechaInicio) // fecha baja
                                                                                                               || (ficha.DatosContrato.HistoricoDeProrrogas.Count > 0
                                                                                                                   ? (ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.HasValue && ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.Value <= fechaFin && ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.Value >= fechaInicio) // Fecha vencimiento de prorroga
                                                                                                                   : (ficha.DatosContrato.FechaPrimerVencimientoContrato.HasValue && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value <= fechaFin && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value >= fechaInicio)))).Select(ficha => new { IdFicha = ficha.Id, ficha.Numero, IdCentro = ficha.DatosIdentificacion.CentroTrabajo.Id, CodigoCentro = ficha.DatosIdentificacion.CentroTrabajo.Codigo, NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre, ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja, ficha.DatosContrato.FechaAlta, ficha.DatosContrato.FechaBaja, ficha.DatosContrato.DatosContratoAfiliacion.ClaveContratacion }) }).ToList();

                // Flattens the result. A worker with two matching records, say at two centres,
                // yields two DTOs that share the worker and company fields but differ in
                // IdFichaReferida, NumeroFicha and the centre fields.
                foreach (var trabajador in finalConsult)
                {
                    // A worker with no remaining records adds no rows.
                    if (trabajador.Fichas != null && trabajador.Fichas.Count() > 0)
                    {
                        foreach (var ficha in trabajador.Fichas)
                        {
                            // FechaAlta and FechaBaja are the record's own dates, not the
                            // extension expiry that may have made it qualify. A row matched by
                            // expiry can therefore have a FechaBaja outside the window, or none at
                            // all.
                            listado.Add(new TrabajadorListadoDto
                            {
                                Id = trabajador.Id,
                                CodigoTrabajador = trabajador.CodigoTrabajador,
                                IdFichaReferida = ficha.IdFicha,
                                NumeroFicha = ficha.Numero,
                                NombreTrabajador = trabajador.NombreTrabajador,
                                Nombre = trabajador.Nombre,
                                Apellido = trabajador.Apellido,
                                SegundoApellido = trabajador.SegundoApellido,
                                NifCif = trabajador.NifCif,
                                NAF = trabajador.NAF,
                                IdEmpresaLaboral = trabajador.IdEmpresa,
                                CodigoEmpresa = trabajador.CodigoEmpresa,
                                NombreEmpresa = trabajador.NombreEmpresa,
                                IdCentro = ficha.IdCentro,
                                CodigoCentro = ficha.CodigoCentro,
                                NombreCentro = ficha.NombreCentro,
                                CalcularFiniquitoDeFechaBaja = ficha.CalcularFiniquitoDeFechaBaja,
                                FechaAlta = ficha.FechaAlta,
                                FechaBaja = ficha.FechaBaja,
                                // The record's contract key, which an extension keeps unless the user changes it.
                                ClaveContratacion = ficha.ClaveContratacion,
                            });
                        }
                    }
                }
            }

            // No sorting is applied; rows keep the order the query returned them in, with each
            // worker's records together.
            return listado;
        }
    }
}
