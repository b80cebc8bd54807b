/*
 * Lists, for the given centres and the months spanned by periodoIni and periodoFin, the workers
 * who have a ficha in one of those centres whose FechaAlta falls inside that span. A single query
 * first narrows the workers by that rule and projects each worker's company data together with
 * every ficha of theirs in those centres that overlaps the span. An in-memory pass then turns each
 * projected ficha into its own TrabajadorListadoDto row, so a worker with several overlapping
 * fichas gives several rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Returns one row per matching ficha, not one per worker; IdsFichasReferidas on each row
        /// carries the ids of all fichas of that worker that made it into the result.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresConNuevaContratacion(IList<CentroListadoDto> centros, DateTime periodoIni, DateTime periodoFin)
        {
            var lResult = new List<TrabajadorListadoDto>();

            // A null or empty centros list skips all work and returns an empty list rather than
            // querying every centre.
            if (centros?.Count > 0)
            {
                  // Only the year and month of periodoIni matter: the window always starts on day
                  // 1 of that month, so any day-of-month in the argument is dropped.
                  var fechaInicio = new DateTime(periodoIni.Year, periodoIni.Month, 1).StartOfDay();
                  // Moves to day 1 of the next month and steps back one day to get the last day of
                  // periodoFin's month. For example, periodoFin in month 5 gives day 1 of month 6,
                  // minus one day, which is day 31 of month 5.
                  var fechaFin = new DateTime(periodoFin.Year, periodoFin.Month, 1).AddMonths(1).AddDays(-1).EndOfDay();
                // Plain ids are extracted so the Contains checks below compare centre ids rather
                // than DTO objects.
                var idsCentros = centros.Select(c => c.Id).ToList();
                // A worker qualifies only through a ficha that both belongs to a selected centre
                // and has a FechaAlta inside the window; a null FechaAlta never qualifies.
                var query = RepositoryFactory.GetAll<Trabajador>()
                    .Where(trabajador => trabajador.Fichas.Count(ficha => idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) &&
                                                                          ficha.DatosContrato.FechaAlta.HasValue &&
                                                                          ficha.DatosContrato.FechaAlta >= fechaInicio && ficha.DatosContrato.FechaAlta <= fechaFin) > 0)
                    .Select(trabajador => new
                    {
                        trabajador.Id,
                        trabajador.CodigoTrabajador,
                        trabajador.Nombre,
                        trabajador.Apellido,
                        trabajador.SegundoApellido,
                        NombreTrabajador = trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido,
                        trabajador.FechaNacimiento,
                        trabajador.NifCif,
                        trabajador.NAF,
                        IdEmpresaLaboral = trabajador.Empresa.Id,
                        IdEmpresa = trabajador.Empresa.Empresa.Id,
                        CodigoEmpresa = trabajador.Empresa.Empresa.Codigo,
                        NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa,
                        CifEmpresa = trabajador.Empresa.Empresa.NifCif,
                        PoblacionCentro = trabajador.Empresa.Empresa.DomicilioFiscal != null && trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion != null ?
                            trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion.Nombre : string.Empty,
                        Fichas = trabajador.Fichas.Where(ficha => idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) &&
                                                                  (ficha.DatosContrato.FechaAlta == null || ficha.DatosContrato.FechaAlta <= fechaFin) &&
                                      (ficha.DatosContrato.FechaBaja == null || ficha.DatosContrato.FechaBaja >= fechaInicio))
                                        .Select(ficha => new
                                        {
                                            ficha.Id,
                                            ficha.Numero,
                                            IdCentro = ficha.DatosIdentificacion.CentroTrabajo.Id,
                                            CodigoCentro = ficha.DatosIdentificacion.CentroTrabajo.Codigo,
                                            NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre,
                                            PoblacionTrabajador = ficha.DatosIdentificacion.Domicilio.Poblacion != null ?
                                                                    ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre : string.Empty,
                                            DomicilioCentro = ficha.DatosIdentificacion.CentroTrabajo.Domicilios.FirstOrDefault(d => d.DomicilioSocial.Id == "SOC"),
                                            RepresentanteCentro = ficha.DatosIdentificacion.CentroTrabajo.Representantes.FirstOrDefault(r => r.FirmaIrpf),
                                            FechaBaja = ficha.DatosContrato.FechaBaja,
                                            CalcularFiniquitoDeFechaBaja = ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja,
                                            ComparacionConSalariosTotalesDelEjercicioAnterior = ficha.ComparacionConSalariosTotalesDelEjercicioAnterior,
                                            ClavePercepcionIRPF = ficha.DatosIrpf != null && ficha.DatosIrpf.ClavePercepcionIrpf != null ? ficha.DatosIrpf.ClavePercepcionIrpf : null,
                                            Email = ficha.DatosIdentificacion.Domicilio.Email,
                                            TrabajadorNoResidente = ficha.DatosIrpf != null ? ficha.DatosIrpf.TrabajadorNoResidente : false
                                        })
                    }).ToList();

                foreach (var trabajador in query)
                {
                    // A worker whose projected ficha set is null or empty adds no rows.
                    if (trabajador.Fichas?.Count() > 0)
                    {
                        var trabajadores = new List<TrabajadorListadoDto>();
                        foreach (var ficha in trabajador.Fichas)
                        {
                            // This town is only a fallback; it is used when the company's
                            // fiscal-address town, projected per worker, is empty.
                            var PoblacionCentro = ficha.DomicilioCentro != null ? (ficha.DomicilioCentro.Poblacion != null ? ficha.DomicilioCentro.Poblacion.Nombre : string.Empty) : string.Empty;
                            var representanteCentro = ficha.RepresentanteCentro != null ? ficha.RepresentanteCentro.NombreCompleto : string.Empty;
                            // Worker and company fields repeat on every row, while centre,
                            // contract and tax fields come from the current ficha.
                            trabajadores.Add(new TrabajadorListadoDto
                            {
                                Id = trabajador.Id,
                                CodigoTrabajador = trabajador.CodigoTrabajador,
                                NombreTrabajador = trabajador.NombreTrabajador,
                                IdFichaReferida = ficha.Id,
                                IdsFichasReferidas = trabajador.Fichas.Select(f => f.Id).ToList(),
                                NumeroFicha = ficha.Numero,
                                Nombre = trabajador.Nombre,
                                Apellido = trabajador.Apellido,
                                SegundoApellido = trabajador.SegundoApellido,
                                FechaNacimiento = trabajador.FechaNacimiento,
                                NifCif = trabajador.NifCif,
                                NAF = trabajador.NAF,
                                IdEmpresaLaboral = trabajador.IdEmpresaLaboral,
                                IdEmpresa = trabajador.IdEmpresa,
                                CodigoEmpresa = trabajador.CodigoEmpresa,
                                NombreEmpresa = trabajador.NombreEmpresa,
                                CifEmpresa = trabajador.CifEmpresa,
                                IdCentro = ficha.IdCentro,
                                CodigoCentro = ficha.CodigoCentro,
                                NombreCentro = ficha.NombreCentro,
                                PoblacionTrabajador = ficha.PoblacionTrabajador,
                                PoblacionCentro = string.IsNullOrEmpty(trabajador.PoblacionCentro) ? PoblacionCentro : trabajador.PoblacionCentro,
                                RepresentanteCentro = representanteCentro,
                                IsBaja = ficha.FechaBaja != null && ficha.FechaBaja >= fechaInicio && ficha.FechaBaja <= fechaFin,
                                CalcularFiniquitoDeFechaBaja = ficha.CalcularFiniquitoDeFechaBaja,
                                FechaBaja = ficha.FechaBaja,
                                ComparacionConSalariosTotalesDelEjercicioAnterior = ficha.ComparacionConSalariosTotalesDelEjercicioAnterior,
                                ClavePercpcionIRPF = ficha.ClavePercepcionIRPF,
                                Email = ficha.Email,
                                TrabajadorNoResidente = ficha.TrabajadorNoResidente,
                            });
                        }

                        // The rows for one worker are appended together, so the result keeps each
                        // worker's rows adjacent and in the order the query returned the workers.
                        lResult.AddRange(trabajadores);
                    }
                }
            }

            return lResult;
        }
    }
}
