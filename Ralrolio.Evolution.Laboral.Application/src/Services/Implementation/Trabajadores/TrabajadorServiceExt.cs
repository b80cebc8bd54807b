/*
 * Builds the rows of a company certificate listing for one month. Workers with a record in any of
 * the given work centres are first filtered by a condition chosen by the certificate model, such
 * as a contract ending, a strike variation or a period-type variation falling in the month of
 * periodo. A second switch on the same model then picks which record or records of each kept
 * worker become a TrabajadorListadoDto through CreateTrabajadorListadoDto. The month bounds are
 * computed once and passed to every row built, and only the MarzoAgosto model also gets a
 * reduction percentage from CalcularPorcentajeReduccion.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService
    {
        /// <summary>
        /// Returns an empty list when no worker belongs to the centres or when
        /// modeloCertificadoEmpresa is null, because a null model skips the filter and leaves the
        /// selection empty. The two flags change only the Enero, Febrero and MarzoAgosto models:
        /// cogerTrabajadoresAlta replaces the strike test with an active-record test, and
        /// getAllTrabajadoresBaja keeps every worker of the centres whatever either test gives.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresByEmpresaCentro(IList<CentroListadoDto> centros, DateTime periodo, TipoModeloCertificadoEmpresaEnum? modeloCertificadoEmpresa, bool getAllTrabajadoresBaja = false, bool cogerTrabajadoresAlta = false)
        {
            // The month bounds are used only when building rows and in the active-record test; the
            // selection filters compare month and year numbers against periodo directly.
            DateTime primerDiaMes = periodo.StartOfMonth();
            DateTime ultimoDiaMes = periodo.EndOfMonth();
            // Only the centre ids are used, and a worker matches when any of its records points to
            // one of these ids.
            var idsCentros = centros.Select(x => x.Id).ToList();

            IList<TrabajadorListadoDto> listado = new List<TrabajadorListadoDto>();

            // A worker qualifies through any of its records, current or past, so someone whose
            // earlier record belonged to one of these centres is included even if a later record
            // points elsewhere.
            var trabajadoresByCentros = this.RepositoryFactory.GetAll<Trabajador>()
                .Where(t => t.Fichas.Select(f => f.DatosIdentificacion).Count(d => idsCentros.Contains(d.CentroTrabajo.Id)) > 0);

            // Count() walks the whole sequence just to test for emptiness; when it is zero,
            // control falls through to returning the still empty listado.
            if (trabajadoresByCentros != null && trabajadoresByCentros.Count() > 0)
            {
                var trabajadores = new List<Trabajador>();

                // Reset for each worker inside every case, so one worker's match never carries
                // over to the next.
                bool cumpleSituaciones = false;
                // With a null model this switch is skipped and trabajadores stays empty, so the
                // row loop below never runs its body.
                if (modeloCertificadoEmpresa != null)
                {
                    switch (modeloCertificadoEmpresa)
                    {
                        case TipoModeloCertificadoEmpresaEnum.IttSemi:
                        case TipoModeloCertificadoEmpresaEnum.ItpSemi:
                            trabajadores.Clear();

                            foreach (Trabajador trabajador in trabajadoresByCentros)
                            {
                                cumpleSituaciones = false;
                                foreach (Ficha ficha in trabajador.Fichas)
                                {
                                    // A record matches only if its contract end date falls in the
                                    // same year and month as periodo and its end cause code is
                                    // HuelgaTotalOBloqueo. A record with an end date but no cause
                                    // code does not match. Example: with periodo in month 3, an
                                    // end date in month 3 of the same year with that cause keeps
                                    // the worker, while month 3 of another year does not.
                                    if (ficha.DatosContrato.FechaBaja != null && ficha.DatosContrato.FechaBaja.Value.Year == periodo.Year && ficha.DatosContrato.FechaBaja.Value.Month == periodo.Month &&
                                                     (ficha.DatosContrato.DatosBaja.CodigoCENDAR != null && ficha.DatosContrato.DatosBaja.CodigoCENDAR.Value == TipoCausaBajaCendarEnum.HuelgaTotalOBloqueo))
                                    {
                                        cumpleSituaciones = true;
                                        break;
                                    }
                                }

                                if (cumpleSituaciones) trabajadores.Add(trabajador);
                            }
                            break;

                        // A worker matches in two ways: any record whose contract ended in the
                        // month, whatever the cause, or any record carrying a day-and-hour
                        // variation of type Huelga for that month and year.
                        case TipoModeloCertificadoEmpresaEnum.Huelga:
                            trabajadores.Clear();
                            foreach (Trabajador trabajador in trabajadoresByCentros)
                            {
                                cumpleSituaciones = false;
                                foreach (Ficha ficha in trabajador.Fichas)
                                {
                                    // The end-date test runs before the variations of the same
                                    // record, so a record ending in the month matches without its
                                    // variations being read.
                                    if (ficha.DatosContrato.FechaBaja != null && ficha.DatosContrato.FechaBaja.Value.Year == periodo.Year && ficha.DatosContrato.FechaBaja.Value.Month == periodo.Month)
                                    {
                                        cumpleSituaciones = true;
                                        break;
                                    }

                                    // Only day-and-hour variations are checked here; other
                                    // variation types on the record are ignored.
                                    var variaciones = ficha.Variaciones.OfType<VariacionDiaYHora>().ToList();
                                    if (variaciones != null)
                                    {
                                        foreach (var variacion in variaciones)
                                        {
                                            if (variacion.Mes == periodo.Month && variacion.Anyo == periodo.Year && variacion.Tipo == TipoDiaYHoraEnum.Huelga)
                                            {
                                                cumpleSituaciones = true;
                                                break;
                                            }
                                        }
                                    }

                                    // The inner break only leaves the variation loop; this second
                                    // break stops scanning the remaining records once the worker
                                    // has matched.
                                    if (cumpleSituaciones)
                                    {
                                        break;
                                    }
                                }

                                if (cumpleSituaciones) trabajadores.Add(trabajador);
                            }
                            break;

                        // Matches period variations of the month whose type is either Permiso or
                        // PermisoRetribuido; both types count for this model.
                        case TipoModeloCertificadoEmpresaEnum.PermisoRetribuido:
                            trabajadores.Clear();
                            foreach (Trabajador trabajador in trabajadoresByCentros)
                            {
                                cumpleSituaciones = false;
                                foreach (Ficha ficha in trabajador.Fichas)
                                {
                                    var variaciones = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList();
                                    if (variaciones != null)
                                    {
                                        foreach (VariacionPeriodoIT variacion in variaciones)
                                        {
                                            // Period variations are matched on their Mes and Anyo
                                            // fields alone, against the month and year of periodo.
                                            if (variacion.Mes == periodo.Month && variacion.Anyo == periodo.Year && (variacion.Tipo == TipoSituacionPeriodoEnum.Permiso || variacion.Tipo == TipoSituacionPeriodoEnum.PermisoRetribuido))
                                            {
                                                cumpleSituaciones = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (cumpleSituaciones)
                                    {
                                        break;
                                    }
                                }

                                if (cumpleSituaciones) trabajadores.Add(trabajador);
                            }
                            break;

                        // Same scan as the permit case, but only the Excedencia period type
                        // counts.
                        case TipoModeloCertificadoEmpresaEnum.Excedencia:
                            trabajadores.Clear();
                            foreach (Trabajador trabajador in trabajadoresByCentros)
                            {
                                cumpleSituaciones = false;
                                foreach (Ficha ficha in trabajador.Fichas)
                                {
                                    var variaciones = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList();
                                    if (variaciones != null)
                                    {
                                        foreach (VariacionPeriodoIT variacion in variaciones)
                                        {
                                            if (variacion.Mes == periodo.Month && variacion.Anyo == periodo.Year && variacion.Tipo == TipoSituacionPeriodoEnum.Excedencia)
                                            {
                                                cumpleSituaciones = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (cumpleSituaciones)
                                    {
                                        break;
                                    }
                                }

                                if (cumpleSituaciones) trabajadores.Add(trabajador);
                            }
                            break;

                        // Laborable keeps workers with an ITNormal period variation in the month,
                        // whatever its partial percentage.
                        case TipoModeloCertificadoEmpresaEnum.Laborable:
                            trabajadores.Clear();
                            foreach (Trabajador trabajador in trabajadoresByCentros)
                            {
                                cumpleSituaciones = false;
                                foreach (Ficha ficha in trabajador.Fichas)
                                {
                                    var variaciones = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList();
                                    if (variaciones != null)
                                    {
                                        foreach (VariacionPeriodoIT variacion in variaciones)
                                        {
                                            if (variacion.Mes == periodo.Month && variacion.Anyo == periodo.Year && variacion.Tipo == TipoSituacionPeriodoEnum.ITNormal)
                                            {
                                                cumpleSituaciones = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (cumpleSituaciones)
                                    {
                                        break;
                                    }
                                }

                                if (cumpleSituaciones) trabajadores.Add(trabajador);
                            }
                            break;

                        case TipoModeloCertificadoEmpresaEnum.Parcial:
                            trabajadores.Clear();
                            foreach (Trabajador trabajador in trabajadoresByCentros)
                            {
                                cumpleSituaciones = false;
                                foreach (Ficha ficha in trabajador.Fichas)
                                {
                                    var variaciones = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList();
                                    if (variaciones != null)
                                    {
                                        foreach (VariacionPeriodoIT variacion in variaciones)
                                        {
                                            // Parcial is narrower than Laborable: the ITNormal
                                            // variation must also have PorcentajeITParcial above
                                            // zero. A variation with 0 therefore matches Laborable
                                            // but not Parcial.
                                            if (variacion.Mes == periodo.Month && variacion.Anyo == periodo.Year && variacion.Tipo == TipoSituacionPeriodoEnum.ITNormal && variacion.PorcentajeITParcial > 0)
                                            {
                                                cumpleSituaciones = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (cumpleSituaciones)
                                    {
                                        break;
                                    }
                                }

                                if (cumpleSituaciones) trabajadores.Add(trabajador);
                            }
                            break;

                        // The three month-named models share one selection; they differ only in
                        // the row step, where MarzoAgosto also gets a reduction percentage.
                        case TipoModeloCertificadoEmpresaEnum.Enero:
                        case TipoModeloCertificadoEmpresaEnum.Febrero:
                        case TipoModeloCertificadoEmpresaEnum.MarzoAgosto:
                            trabajadores.Clear();
                            foreach (Trabajador trabajador in trabajadoresByCentros)
                            {
                                cumpleSituaciones = false;
                                foreach (Ficha ficha in trabajador.Fichas)
                                {
                                    // With cogerTrabajadoresAlta the test does not depend on the
                                    // current record: FichaActiva is asked about the worker over
                                    // the whole month. Every iteration therefore gives the same
                                    // answer, and the loop breaks on the first match.
                                    if (cogerTrabajadoresAlta)
                                    {
                                        cumpleSituaciones = trabajador.FichaActiva(primerDiaMes, ultimoDiaMes) != null ? true : false;

                                        if (cumpleSituaciones)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Without the flag, the rule is the same strike-variation
                                        // check as the Huelga model, but contract end dates are
                                        // not considered.
                                        var variaciones = ficha.Variaciones.OfType<VariacionDiaYHora>().ToList();
                                        foreach (var variacion in variaciones)
                                        {
                                            if (variacion.Mes == periodo.Month && variacion.Anyo == periodo.Year && variacion.Tipo == TipoDiaYHoraEnum.Huelga)
                                            {
                                                cumpleSituaciones = true;
                                                break;
                                            }
                                        }

                                        if (cumpleSituaciones)
                                        {
                                            break;
                                        }
                                    }
                                }

                                // Applied after the scan, so this flag keeps every worker of the
                                // centres, including those that passed neither test.
                                if (getAllTrabajadoresBaja)
                                {
                                    cumpleSituaciones = true;
                                }

                                if (cumpleSituaciones) trabajadores.Add(trabajador);
                            }
                            break;

                        // Any other model keeps all workers of the centres with no month
                        // condition.
                        default:
                            trabajadores = trabajadoresByCentros.ToList();
                            break;
                    }
                }

                if (trabajadores != null)
                {
                    // Second pass: each kept worker yields one row, except under Huelga, where it
                    // can yield several or none.
                    foreach (var trabajador in trabajadores)
                    {
                        Ficha ficha = null;

                        // Reached only with a non-null model, because a null model leaves
                        // trabajadores empty and this loop body never runs.
                        switch (modeloCertificadoEmpresa.Value)
                        {
                            case TipoModeloCertificadoEmpresaEnum.IttSemi:
                            case TipoModeloCertificadoEmpresaEnum.ItpSemi:
                                // Re-applies the selection condition to pick the row's record.
                                // When several records ended in the month with that cause,
                                // LastOrDefault takes the last one in Fichas order.
                                ficha = trabajador.Fichas.Where(f => f.DatosContrato.FechaBaja != null && f.DatosContrato.FechaBaja.Value.Year == periodo.Year && f.DatosContrato.FechaBaja.Value.Month == periodo.Month && f.DatosContrato.DatosBaja.CodigoCENDAR != null && f.DatosContrato.DatosBaja.CodigoCENDAR.Value == TipoCausaBajaCendarEnum.HuelgaTotalOBloqueo).LastOrDefault();

                                listado.Add(CreateTrabajadorListadoDto(primerDiaMes, ultimoDiaMes, trabajador, ficha));

                                break;

                            case TipoModeloCertificadoEmpresaEnum.Huelga:
                                // An entry is added for the record where the month's strike
                                // variation was found. The variable keeps the last such record,
                                // and each record is listed only when it matched itself.
                                foreach (Ficha fichaAux in trabajador.Fichas)
                                {
                                    var variaciones = fichaAux.Variaciones.OfType<VariacionDiaYHora>().ToList();

                                    if (variaciones != null)
                                    {
                                        foreach (var variacion in variaciones)
                                        {
                                            if (variacion.Mes == periodo.Month && variacion.Anyo == periodo.Year && variacion.Tipo == TipoDiaYHoraEnum.Huelga)
                                            {
                                                ficha = fichaAux;
                                                break;
                                            }
                                        }
                                    }

                                    // ficha == fichaAux holds only in the iteration that just
                                    // assigned it. Each matching record is listed once, and a
                                    // later record without the variation is not listed again under
                                    // the earlier ficha.
                                    if (ficha != null && ficha == fichaAux)
                                    {
                                        listado.Add(CreateTrabajadorListadoDto(primerDiaMes, ultimoDiaMes, trabajador, ficha));
                                    }
                                }

                                // Reached when no record had a strike variation, meaning the
                                // worker was kept because a contract ended in the month. Rows are
                                // then built from the records with no end date, one per record; if
                                // every record has an end date, the worker gets no row.
                                if (ficha == null)
                                {
                                    var fichas = trabajador.Fichas.Where(f => f.DatosContrato.FechaBaja == null).ToList();
                                    foreach (var f in fichas)
                                    {
                                        listado.Add(CreateTrabajadorListadoDto(primerDiaMes, ultimoDiaMes, trabajador, f));
                                    }
                                }
                                break;

                            // Every other model lists a single row from UltimaFicha, regardless of
                            // which record satisfied the selection.
                            default:
                                ficha = trabajador.UltimaFicha();

                                listado.Add(CreateTrabajadorListadoDto(primerDiaMes, ultimoDiaMes, trabajador, ficha));

                                if (modeloCertificadoEmpresa != null && modeloCertificadoEmpresa.Value == TipoModeloCertificadoEmpresaEnum.MarzoAgosto)
                                {
                                    // LastOrDefault is the row just added for this worker, so the
                                    // percentage is attached to it and computed with the same
                                    // record and month bounds.
                                    listado.LastOrDefault().PorcentajeReduccion = CalcularPorcentajeReduccion(primerDiaMes, ultimoDiaMes, trabajador, ficha);
                                }
                                break;
                        }
                    }
                }
            }

            // Rows follow the order of the selected workers, and within a Huelga worker they
            // follow record order.
            return listado;
        }
    }
}
