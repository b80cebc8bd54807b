/*
 * Lists the active contracts, in the given work centres, whose expiry date falls inside a date
 * window chosen by the notification type, and returns one row per matching worker record. The
 * window comes first. A single repository query then picks the Trabajador entities that have at
 * least one matching Ficha and projects each worker with only those fichas. After the query is
 * materialised, the nested shape is flattened into TrabajadorListadoDto rows that carry both
 * worker and ficha fields.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Public Methods

        public IList<TrabajadorListadoDto> GetTrabajadoresConFechaVencimiento(IList<CentroListadoDto> centros,
                                                                                TipoFechaNotificacionEnum tipoFechaNotificacion,
                                                                                DateTime periodo)
        {
            // Stays empty and is returned as is when centros is null or has no items, so callers
            // always get a list rather than null.
            var result = new List<TrabajadorListadoDto>();

            if (centros != null && centros.Count > 0)
            {
                // Both bounds are compared inclusively against an expiry date, so the window is
                // [fechaInicio, fechaFin].
                DateTime fechaInicio, fechaFin;

                if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_QuinceDiasAntesDelVencimiento)
                {
                    // The fifteen-day option spans from the StartOfDay of the date fifteen days
                    // before now to the EndOfDay of now, so it covers sixteen calendar days, today
                    // included.
                    fechaInicio = DateTime.Now.AddDays(-15).StartOfDay();
                    fechaFin = DateTime.Now.EndOfDay();
                }
                else if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_UnDiaAntesDelVencimiento)
                {
                    // The one-day option spans yesterday and today.
                    fechaInicio = DateTime.Now.AddDays(-1).StartOfDay();
                    fechaFin = DateTime.Now.EndOfDay();
                }
                else if (tipoFechaNotificacion == TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_MismoDiaDelVencimiento)
                {
                    // The same-day option covers today only. These three options ignore periodo.
                    fechaInicio = DateTime.Now.StartOfDay();
                    fechaFin = DateTime.Now.EndOfDay();
                }
                else
                {
                    // Any other notification type uses the whole calendar month of periodo. For
                    // example, a periodo on the 20th of a 30-day month gives the StartOfDay of the
                    // 1st, and fechaFin becomes the 1st plus one month minus one day, which is the
                    // EndOfDay of the 30th.
                    fechaInicio = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
                    fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();
                }

                // The centre ids are captured as a plain list so the Contains calls in the query
                // compare ids only.
                var idsCentros = centros.Select(c => c.Id).ToList();
                // A Ficha matches when its centre is one of idsCentros and it has no FechaBaja.
                // When the contract has any prorrogas, only the latest Vencimiento among them is
                // tested against the window, and FechaPrimerVencimientoContrato is ignored.
                // Without prorrogas, FechaPrimerVencimientoContrato must have a value inside the
                // window. The same predicate is repeated in the Fichas projection below, so the
                // worker filter and the projected fichas agree. A change to one copy must be made
                // in the other, or workers could appear with fichas that don't match.
                var dtoSource =
                    RepositoryFactory.GetAll<Trabajador>().Where(trabajador => trabajador.Fichas.Where(ficha => idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) && !ficha.DatosContrato.FechaBaja.HasValue && (ficha.DatosContrato.HistoricoDeProrrogas.Count > 0 ? (ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.HasValue && ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.Value <= fechaFin && ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.Value >= fechaInicio) : (ficha.DatosContrato.FechaPrimerVencimientoContrato.HasValue && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value <= fechaFin && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value >= fechaInicio))).Count() > 0).Select(trabajador => new
                    {
                        Id = trabajador.Id,
                        CodigoTrabajador = trabajador.CodigoTrabajador,
                        Nombre = trabajador.Nombre,
                        Apellido = trabajador.Apellido,
                        SegundoApellido = trabajador.SegundoApellido,
                        NombreTrabajador = trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido,
                        NifCif = trabajador.NifCif,
                        NAF = trabajador.NAF,
                        IdEmpresa = trabajador.Empresa.Id,
                        CodigoEmpresa = trabajador.Empresa.Empresa.Codigo,
                        NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa,
                        TextoCartaFiniquito = trabajador.Empresa.TextoCartaFiniquito,
                        TextoNotificacionFinContrato = trabajador.Empresa.TextoNotificacionFinContrato,
                        Fichas = trabajador.Fichas.Where(ficha => idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) && !ficha.DatosContrato.FechaBaja.HasValue && (ficha.DatosContrato.HistoricoDeProrrogas.Count > 0 ? (ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.HasValue && ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.Value <= fechaFin && ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault().Vencimiento.Value >= fechaInicio) : (ficha.DatosContrato.FechaPrimerVencimientoContrato.HasValue && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value <= fechaFin && ficha.DatosContrato.FechaPrimerVencimientoContrato.Value >= fechaInicio))).Select(ficha => new
                        {
                            IdFicha = ficha.Id,
                            Numero = ficha.Numero,
                            IdCentro = ficha.DatosIdentificacion.CentroTrabajo.Id,
                            CodigoCentro = ficha.DatosIdentificacion.CentroTrabajo.Codigo,
                            NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre,
                            ClaveContratacion = ficha.DatosContrato.DatosContratoAfiliacion.ClaveContratacion,
                            CalcularFiniquitoDeFechaBaja = ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja,
                            FechaAlta = ficha.DatosContrato.FechaAlta,
                            FechaBaja = ficha.DatosContrato.FechaBaja,
                            TrabajadorNoResidente = ficha.DatosIrpf != null ? ficha.DatosIrpf.TrabajadorNoResidente : false
                        })
                    });

                // ToList runs the query once. The flattening below then works on data already in
                // memory.
                foreach (var data in dtoSource.ToList())
                {
                    // The worker filter already requires a matching ficha, so this check only
                    // guards against an empty or missing projection.
                    if (data.Fichas != null && data.Fichas.Count() > 0)
                    {
                        List<TrabajadorListadoDto> listaAgregar = new List<TrabajadorListadoDto>();

                        // A worker with several matching fichas produces several rows. Each row
                        // repeats the worker and company fields and differs in the ficha and
                        // centre fields.
                        foreach (var ficha in data.Fichas)
                        {
                            // TrabajadorNoResidente arrives as false when the ficha has no
                            // DatosIrpf, because the projection supplies that default.
                            listaAgregar.Add(new TrabajadorListadoDto
                            {
                                Id = data.Id,
                                CodigoTrabajador = data.CodigoTrabajador,
                                IdFichaReferida = ficha.IdFicha,
                                NumeroFicha = ficha.Numero,
                                NombreTrabajador = data.NombreTrabajador,
                                Nombre = data.Nombre,
                                Apellido = data.Apellido,
                                SegundoApellido = data.SegundoApellido,
                                NifCif = data.NifCif,
                                NAF = data.NAF,
                                IdEmpresaLaboral = data.IdEmpresa,
                                CodigoEmpresa = data.CodigoEmpresa,
                                NombreEmpresa = data.NombreEmpresa,
                                IdCentro = ficha.IdCentro,
                                CodigoCentro = ficha.CodigoCentro,
                                NombreCentro = ficha.NombreCentro,
                                ClaveContratacion = ficha.ClaveContratacion,
                                CalcularFiniquitoDeFechaBaja = ficha.CalcularFiniquitoDeFechaBaja,
                                FechaAlta = ficha.FechaAlta,
                                FechaBaja = ficha.FechaBaja,
                                TrabajadorNoResidente = ficha.TrabajadorNoResidente
                            });
                        }

                        // Rows are appended worker by worker, so each worker's fichas stay next to
                        // each other. The order between workers is whatever the query returned,
                        // because no ordering is applied.
                        result.AddRange(listaAgregar);
                    }
                }
            }

            // The result holds one entry per matching ficha, not one per worker.
            return result;
        }

        #endregion Public Methods
    }
}
