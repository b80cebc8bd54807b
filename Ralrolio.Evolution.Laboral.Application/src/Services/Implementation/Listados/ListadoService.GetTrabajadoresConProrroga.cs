/*
 * Builds a listing of workers who have a contract extension starting within the month of a given
 * date, limited to the given work centres. One query loads each worker who has at least one
 * matching record at those centres: the record has no termination date and has an extension
 * starting in that month. The query projects worker, company and record data for those workers.
 * The method then expands the projection in memory into one DTO per matching extension. A worker
 * with several matching records or extensions therefore appears several times.
 */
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

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// A null or empty centros list skips all work and returns an empty list, never null.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresConProrroga(IList<CentroListadoDto> centros, DateTime periodo)
        {
            var result = new List<TrabajadorListadoDto>();

            if (centros != null && centros.Count > 0)
            {
                // The month bounds come from StartOfMonth and EndOfMonth. Every extension start
                // date is then compared inclusively against both bounds, in the query and in the
                // loop below.
                var fechaInicio = periodo.StartOfMonth();
                var fechaFin = fechaInicio.EndOfMonth();
                // The ids are taken out of the DTOs so the query compares plain values through
                // Contains, not the DTO objects.
                var idsCentros = centros.Select(c => c.Id).ToList();

                // The record predicate appears twice. The outer Where keeps only workers with at
                // least one matching record. The copy inside the Fichas projection keeps that
                // worker's other records, such as terminated ones or those at other centres, out
                // of the result.
                var trabajadores = RepositoryFactory.GetAll<Trabajador>()
                    .Where(trabajador => trabajador.Fichas.Where(ficha =>
                                idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) &&
                                !ficha.DatosContrato.FechaBaja.HasValue &&
                                ficha.DatosContrato.HistoricoDeProrrogas.Count > 0 &&
                                ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Inicio.HasValue && x.Inicio.Value <= fechaFin && x.Inicio.Value >= fechaInicio).Count() > 0)
                                .Count() > 0)
                    .Select(trabajador => new
                    {
                        trabajador.Id,
                        trabajador.CodigoTrabajador,
                        trabajador.Nombre,
                        Apellido = trabajador.Apellido,
                        SegundoApellido = trabajador.SegundoApellido,
                        NombreTrabajador = trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido,
                        trabajador.NifCif,
                        trabajador.NAF,
                        IdEmpresa = trabajador.Empresa.Id,
                        CodigoEmpresa = trabajador.Empresa.Empresa.Codigo,
                        NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa,
                        trabajador.Empresa.TextoCartaFiniquito,
                        trabajador.Empresa.TextoNotificacionFinContrato,
                        Fichas = trabajador.Fichas.Where(ficha =>
                                idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) &&
                                !ficha.DatosContrato.FechaBaja.HasValue &&
                                ficha.DatosContrato.HistoricoDeProrrogas.Count > 0 &&
                                ficha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Inicio.HasValue && x.Inicio.Value <= fechaFin && x.Inicio.Value >= fechaInicio).Count() > 0)
                                .Select(ficha => new
                                {
                                    IdFicha = ficha.Id,
                                    ficha.Numero,
                                    IdCentro = ficha.DatosIdentificacion.CentroTrabajo.Id,
                                    CodigoCentro = ficha.DatosIdentificacion.CentroTrabajo.Codigo,
                                    NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre,
                                    ClaveContratacion = ficha.DatosContrato.DatosContratoAfiliacion.ClaveContratacion,
                                    ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja,
                                    ficha.DatosContrato.FechaAlta,
                                    ficha.DatosContrato.FechaBaja,
                                    ficha.DatosContrato.HistoricoDeProrrogas,
                                })
                    }).ToList();

                // The anonymous projection is fully materialised by ToList, so the expansion below
                // runs in memory without further queries.
                foreach (var trabajador in trabajadores)
                {
                    // This guard only skips workers with no projected records. The query filter
                    // should already ensure each loaded worker has at least one.
                    if (trabajador.Fichas != null && trabajador.Fichas.Count() > 0)
                    {
                        // Rows for one worker are gathered here first and then appended to result
                        // together, which keeps each worker's rows adjacent.
                        var trabajadores2 = new List<TrabajadorListadoDto>();
                        foreach (var ficha in trabajador.Fichas)
                        {
                            // HistoricoDeProrrogas is projected as the whole collection, not only
                            // the extensions in the month. The query only checked that at least
                            // one falls inside the month, so this loop sees every extension of the
                            // record.
                            foreach (var prorroga in ficha.HistoricoDeProrrogas)
                            {
                                // This repeats the query's date test per extension. For example, a
                                // record with extensions starting in the previous month and in the
                                // requested month produces one row, not two.
                                if (!prorroga.Inicio.HasValue || prorroga.Inicio.Value > fechaFin || prorroga.Inicio.Value < fechaInicio)
                                    continue;

                                // Each row combines worker and company data with the record's
                                // centre and contract data and the single extension's dates,
                                // duration and indicators. The extension's Inicio and Vencimiento
                                // become FechaInicioVto and FechaFinVto.
                                TrabajadorListadoDto trabajadorDto = new TrabajadorListadoDto()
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
                                    ClaveContratacion = ficha.ClaveContratacion,
                                    CalcularFiniquitoDeFechaBaja = ficha.CalcularFiniquitoDeFechaBaja,
                                    FechaAlta = ficha.FechaAlta,
                                    FechaBaja = ficha.FechaBaja,
                                    FechaInicioVto = prorroga.Inicio,
                                    FechaFinVto = prorroga.Vencimiento,
                                    Dias = prorroga.Dias,
                                    Meses = prorroga.Meses,
                                    IndicadorAutorizacionDuracion = prorroga.IndicadorAutorizacionDuracion,
                                    IndicadorConvenioColectivo = prorroga.IndicadorConvenioColectivo,
                                    IndicadorDiscontinuidad = prorroga.IndicadorDiscontinuidad,
                                    IndicadorEmpresa = prorroga.IndicadorEmpresa,
                                };
                                // No deduplication is done. Two extensions of the same record
                                // starting in the same month give two rows with the same Id and
                                // IdFichaReferida.
                                trabajadores2.Add(trabajadorDto);
                            }
                        }
                        // Rows end up ordered by worker as loaded, then record, then extension,
                        // following the order of the projected collections.
                        result.AddRange(trabajadores2);
                    }
                }
            }
            // The result holds one entry per qualifying extension, not per worker, so its count
            // can exceed the number of workers.
            return result;
        }
    }
}
