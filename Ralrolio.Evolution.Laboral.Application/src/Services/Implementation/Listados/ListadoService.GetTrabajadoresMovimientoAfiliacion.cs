/*
 * Builds a flat list of worker rows for a payroll affiliation listing, filtered by work centre, a
 * month range and the kind of affiliation movement requested. A repository query first loads
 * workers who have at least one qualifying record (ficha) in the month range, and the result is
 * materialised. Each worker is then projected in memory into a shape holding worker, company and
 * per-ficha fields. Each ficha is tested against the rule for the requested movement type, and one
 * TrabajadorListadoDto is emitted per ficha that passes, so a worker may produce several rows.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, IDbContextScoped
    {
        /// <summary>
        /// The day parts of periodoIni and periodoFin are ignored when building the window; only
        /// their year and month are used. Some movement rules compare only against periodoIni's
        /// month, not the whole range.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadores(List<CentroListadoDto> centros, DateTime periodoIni, DateTime periodoFin, TipoMovimientoAfiliacionDescriptivoEnum tipoMovimientoAfiliacion)
        {
            // Returned as is when centros is null or empty, so callers get an empty list rather
            // than null.
            List<TrabajadorListadoDto> result = new List<TrabajadorListadoDto>();
            if (centros != null && centros.Count > 0)
            {
                // The start is moved to day 1 of periodoIni's month and then passed through
                // StartOfDay, so a mid-month periodoIni still covers the whole month.
                var fechaInicio = new DateTime(periodoIni.Year, periodoIni.Month, 1).StartOfDay();
                // The last day of periodoFin's month is the first of the next month minus one day.
                // For example, month 2 of a leap year gives day 1 of month 3 minus one day, which
                // is day 29. EndOfDay is then applied to that day.
                var fechaFin = new DateTime(periodoFin.Year, periodoFin.Month, 1).AddMonths(1).AddDays(-1).EndOfDay();
                // Only the ids are needed, so the Contains test in the query compares plain
                // values.
                var idsCentros = centros.Select(c => c.Id).ToList();
                // A worker qualifies when any of its fichas matches. A ficha matches when its
                // centre is in idsCentros and its contract overlaps the widened window, with a
                // missing FechaAlta or FechaBaja treated as open-ended. Because && binds tighter
                // than ||, a ficha also matches on its own if it has any variation whose (Anyo,
                // Mes) falls between periodoIni's and periodoFin's months inclusive. For example,
                // with a range from 2023/11 to 2024/2, a variation at 2024/1 passes and one at
                // 2023/10 fails. ToList ends the query here, so everything after it runs in
                // memory.
                var trabajadores = RepositoryFactory.GetAll<Trabajador>()
                                                     .Where(trabajador => trabajador.Fichas.Where(
                                                                            ficha => idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) &&
                                                                                     (((!ficha.DatosContrato.FechaAlta.HasValue || ficha.DatosContrato.FechaAlta <= fechaFin) &&
                                                                                      ((!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja >= fechaInicio))) ||
                                                                            ficha.Variaciones.Where(x => (x.Anyo > periodoIni.Year || ((x.Anyo == periodoIni.Year) && (x.Mes >= periodoIni.Month))) &&
                                                                                                              (x.Anyo < periodoFin.Year || ((x.Anyo == periodoFin.Year) && (x.Mes <= periodoFin.Month)))).Count() > 0))
                                                                     .Count() > 0)
                                                     .ToList();

                // Flattens each worker with its company data. NombreTrabajador joins the three
                // name parts with spaces, and a null part becomes empty while its separator stays.
                // Fichas holds every ficha of the worker, not only those matched by the query.
                // Because Fichas is a lazy Select, it is re-evaluated each time it is enumerated
                // below. DomicilioCentro takes the first centre address whose DomicilioSocial.Id
                // equals "SOC". RepresentanteCentro takes the first representative with FirmaIrpf
                // set.
                var result1 = trabajadores.Select(t => new
                {
                    t.Id,
                    t.CodigoTrabajador,
                    NombreTrabajador = t.Nombre + " " + t.Apellido + " " + t.SegundoApellido,
                    t.Nombre,
                    t.Apellido,
                    t.SegundoApellido,
                    t.FechaNacimiento,
                    t.NifCif,
                    t.NAF,
                    IdEmpresaLaboral = t.Empresa.Id,
                    IdEmpresa = t.Empresa.Empresa.Id,
                    CodigoEmpresa = t.Empresa.Empresa.Codigo,
                    NombreEmpresa = t.Empresa.Empresa.NombreEmpresa,
                    CifEmpresa = t.Empresa.Empresa.NifCif,
                    PoblacionCentro = t.Empresa.Empresa.DomicilioFiscal != null && t.Empresa.Empresa.DomicilioFiscal.Poblacion != null ? t.Empresa.Empresa.DomicilioFiscal.Poblacion.Nombre : string.Empty,
                    Fichas = t.Fichas.Select(f => new
                    {
                        IdCentro = f.DatosIdentificacion.CentroTrabajo.Id,
                        CodigoCentro = f.DatosIdentificacion.CentroTrabajo.Codigo,
                        NombreCentro = f.DatosIdentificacion.CentroTrabajo.Nombre,
                        PoblacionTrabajador = (f.DatosIdentificacion.Domicilio != null && f.DatosIdentificacion.Domicilio.Poblacion != null) ? f.DatosIdentificacion.Domicilio.Poblacion.Nombre : null,
                        Numero = f.Numero,
                        Id = f.Id,
                        DomicilioCentro = f.DatosIdentificacion.CentroTrabajo.Domicilios.FirstOrDefault(d => d.DomicilioSocial.Id == "SOC"),
                        RepresentanteCentro = f.DatosIdentificacion.CentroTrabajo.Representantes.FirstOrDefault(r => r.FirmaIrpf),
                        FechaBaja = f.DatosContrato.FechaBaja,
                        FechaAlta = f.DatosContrato.FechaAlta,
                        CalcularFiniquitoDeFechaBaja = f.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja,
                        ComparacionConSalariosTotalesDelEjercicioAnterior = f.ComparacionConSalariosTotalesDelEjercicioAnterior,
                        Variaciones = f.Variaciones,
                        ClavePercepcionIRPF = f.DatosIrpf != null ? f.DatosIrpf.ClavePercepcionIrpf : null,
                        Email = f.DatosIdentificacion.Domicilio.Email,
                        TrabajadorNoResidente = f.DatosIrpf != null ? f.DatosIrpf.TrabajadorNoResidente : false,
                        TiempoParcial = f.DatosContrato.ContratoTiempoParcial
                    })
                }).ToList();

                // Rows are produced worker by worker, so the output keeps the order of the
                // materialised worker list.
                foreach (var t in result1)
                {

                    // Workers with no fichas contribute no rows.
                    if (t.Fichas != null && t.Fichas.Count() > 0)
                    {
                        // Collects this worker's matching fichas, which are appended to result in
                        // one step once all the worker's fichas have been tested.
                        List<TrabajadorListadoDto> listaTrabajadores = new List<TrabajadorListadoDto>();
                        foreach (var ficha in t.Fichas)
                        {
                            // Only day-and-hour variations take part in the type-based tests.
                            // Other variation kinds are still copied into the DTO below.
                            var listaDiasyHoras = ficha.Variaciones.OfType<VariacionDiaYHora>().ToList();
                            // The rules fall into three groups. Several movement types require a
                            // day-and-hour variation of one specific Tipo. The jornada and
                            // substitution types require FechaBaja, or FechaAlta for the alta and
                            // reference-period types, to fall in periodoIni's year and month. A
                            // third group of types accepts every ficha with no further test. The
                            // final clause simplifies to TiempoParcial or an AltaFueraDe
                            // variation. Any other enum value matches nothing, so the worker
                            // yields no rows.
                            if (//Alta fuera de ventana
                                (tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.Baja &&
                                 listaDiasyHoras.Any(x => x.Tipo == TipoDiaYHoraEnum.AltaFueraDe)
                                ) ||
                                // En otra empresa
                                (tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.SituacionEspecialDiasBaja &&
                                 listaDiasyHoras.Any(x => x.Tipo == TipoDiaYHoraEnum.OtraEmpresa)
                                ) ||
                                // Periodo distinto del mes natural
                                (tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.SituacionEspecialHorasMensuales &&
                                 listaDiasyHoras.Any(x => x.Tipo == TipoDiaYHoraEnum.PeriodoMenorDeUnMes)
                                ) ||
                                // No ocupa
                                (tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.ConceptosNoRetributivos &&
                                 listaDiasyHoras.Any(x => x.Tipo == TipoDiaYHoraEnum.NoOcupaUltimoPuestoProComun)
                                ) ||
                                // Fallece
                                (tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.CompletarAfiliacionAltaIniciativaEmpleador &&
                                 listaDiasyHoras.Any(x => x.Tipo == TipoDiaYHoraEnum.Fallece)
                                ) ||
                                (tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.FinDeTrabajoDelTrabajadorJonada ||
                                 tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.BajaDeTrabajadorPorSustitucion)
                                &&
                                ficha.FechaBaja.HasValue && ficha.FechaBaja.Value.Year == periodoIni.Year && ficha.FechaBaja.Value.Month == periodoIni.Month
                                || (tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.AltaDeTrabajadorJonada &&
                                    ficha.FechaAlta.HasValue && ficha.FechaAlta.Value.Year == periodoIni.Year && ficha.FechaAlta.Value.Month == periodoIni.Month)
                                ||
                                // Periodo de referencia
                                ((tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.EmpresasDeTemproadesRectificacionDeCotizacion ||
                                  tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.EmpresasDeTemproadesRelacionDeTrabajadores ||
                                  tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.EmpresasDiscontinuaCotizacionEnAltaDelTrabajador ||
                                  tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.TraspasoDeTrabajadorYContrato)
                                 && ficha.FechaAlta.HasValue && ficha.FechaAlta.Value.Year == periodoIni.Year && ficha.FechaAlta.Value.Month == periodoIni.Month) ||
                                tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.AltaDeTrabajadorPorPrestamoDeMoDeContratAdministradoresConcursales ||
                                tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.VariacionDeDatosDelTrabajador ||
                                tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.ModificacionDeFechaRealDeAlta ||
                                tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.CambioDeContratoDelTrabajador ||
                                tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.AnulacionDeAltaPrevia ||
                                tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.AnulacionDeBajaPrevia ||
                                (tipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.DeclaracionInicialDeRegimenEspecialTrabajadoresAutonomos &&
                                 !(!ficha.TiempoParcial && !listaDiasyHoras.Any(x => x.Tipo == TipoDiaYHoraEnum.AltaFueraDe)))
                               )
                            {
                                // Falls back to an empty string when the centre has no matching
                                // address or that address has no town.
                                var poblacionCentro = ficha.DomicilioCentro != null ? (ficha.DomicilioCentro.Poblacion != null ? ficha.DomicilioCentro.Poblacion.Nombre : string.Empty) : string.Empty;
                                // An empty string rather than null is stored when no
                                // representative signs IRPF.
                                var representanteCentro = ficha.RepresentanteCentro != null ? ficha.RepresentanteCentro.NombreCompleto : string.Empty;
                                // Worker and company fields repeat on every row of the same
                                // worker, while centre and contract fields come from this ficha.
                                // IdsFichasReferidas lists all of the worker's fichas, including
                                // those that did not pass the rule. PoblacionCentro prefers the
                                // company's fiscal-domicile town and uses the centre's town only
                                // when that is null or empty. IsBaja is true only when FechaBaja
                                // lies within the widened window. Variaciones are mapped to DTOs
                                // through TypeAdapter.
                                listaTrabajadores.Add(new TrabajadorListadoDto
                                {
                                    Id = t.Id,
                                    CodigoTrabajador = t.CodigoTrabajador,
                                    NombreTrabajador = t.NombreTrabajador,
                                    IdFichaReferida = ficha.Id,
                                    IdsFichasReferidas = t.Fichas.Select(f => f.Id).ToList(),
                                    NumeroFicha = ficha.Numero,
                                    Nombre = t.Nombre,
                                    Apellido = t.Apellido,
                                    SegundoApellido = t.SegundoApellido,
                                    FechaNacimiento = t.FechaNacimiento,
                                    NifCif = t.NifCif,
                                    NAF = t.NAF,
                                    IdEmpresaLaboral = t.IdEmpresaLaboral,
                                    IdEmpresa = t.IdEmpresa,
                                    CodigoEmpresa = t.CodigoEmpresa,
                                    NombreEmpresa = t.NombreEmpresa,
                                    CifEmpresa = t.CifEmpresa,
                                    IdCentro = ficha.IdCentro,
                                    CodigoCentro = ficha.CodigoCentro,
                                    NombreCentro = ficha.NombreCentro,
                                    PoblacionTrabajador = ficha.PoblacionTrabajador,
                                    PoblacionCentro = string.IsNullOrEmpty(t.PoblacionCentro) ? poblacionCentro : t.PoblacionCentro,
                                    RepresentanteCentro = representanteCentro,
                                    IsBaja = ficha.FechaBaja.HasValue && ficha.FechaBaja.Value >= fechaInicio && ficha.FechaBaja.Value <= fechaFin,
                                    CalcularFiniquitoDeFechaBaja = ficha.CalcularFiniquitoDeFechaBaja,
                                    FechaBaja = ficha.FechaBaja,
                                    FechaAlta = ficha.FechaAlta,
                                    ComparacionConSalariosTotalesDelEjercicioAnterior = ficha.ComparacionConSalariosTotalesDelEjercicioAnterior,
                                    Variaciones = ficha.Variaciones.ProjectedAsCollection<VariacionBase, VariacionBaseDto>(TypeAdapter),
                                    ClavePercpcionIRPF = ficha.ClavePercepcionIRPF,
                                    Email = ficha.Email,
                                    TrabajadorNoResidente = ficha.TrabajadorNoResidente
                                });
                            }
                        }
                        // Adds nothing when none of the worker's fichas passed the rule.
                        result.AddRange(listaTrabajadores);
                    }
                }
            }
            // Holds one entry per matching ficha across all workers, and is empty if nothing
            // matched.
            return result;
        }
    }
}
