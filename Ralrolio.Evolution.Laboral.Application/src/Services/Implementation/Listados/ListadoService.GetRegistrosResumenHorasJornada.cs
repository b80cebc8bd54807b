/*
 * Builds a monthly summary of hours per day for a list of workers: one inner list per worker, with
 * one record for each calendar day of the month. The entry method loads worker entities from
 * listing rows and converts them to DTOs before handing them to the core calculation. For each
 * day, that calculation picks the ficha whose contract covers the day and works out the accrued
 * hours from the contract's working-time distribution and the work centre's calendar. It zeroes
 * them during sick leave, then adjusts the total, part-time and overtime hours using the
 * day-and-hour variations dated that day. A further method turns a period into month bounds for
 * the companies-with-arrears listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using AutoMapper;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        /// <summary>
        /// Rows whose Id loads no entity are dropped without notice, so the result can hold fewer
        /// lists than the input rows; if none load, the result is empty. No ficha filter is
        /// applied, since 0 is passed as fichaId.
        /// </summary>
        public IList<IList<RegistroResumenHorasJornadaDto>> GetRegistrosResumenHorasJornadaEncapsulado(IList<TrabajadorListadoDto> trabajadores, DateTime periodo)
        {
            IList<TrabajadorDto> lstTrabajadores = new List<TrabajadorDto>();
            IList<IList<RegistroResumenHorasJornadaDto>> registros = new List<IList<RegistroResumenHorasJornadaDto>>();
            IList<Domain.Entities.Trabajadores.Trabajador> lstTrab = new List<Domain.Entities.Trabajadores.Trabajador>();
            foreach (var i in trabajadores)
            {
                var i1 = RepositoryFactory.GetById<Domain.Entities.Trabajadores.Trabajador>(i.Id);
                if (i1 != null) lstTrab.Add(i1);
            }
            // The projection runs only when at least one entity loaded; otherwise the empty list
            // created above is passed on.
            if (lstTrab != null && lstTrab.Count > 0)
                lstTrabajadores = lstTrab.ProjectedAsCollection<Domain.Entities.Trabajadores.Trabajador, TrabajadorDto>();
            
            registros = GetRegistrosResumenHorasJornada(lstTrabajadores, periodo, 0);

            return registros;
        }
        /// <summary>
        /// Returns, in input order, one list per worker with one record per day from the first to
        /// the last day of the month of periodo, e.g. 31 records for any date in March. A day is
        /// never skipped: if no contract covers it, or the calendar for its year is missing, it
        /// still gets a record, with all hour values null. A fichaId other than 0 limits the
        /// calculation to that ficha, so days outside its contract show no hours.
        /// </summary>
        public IList<IList<RegistroResumenHorasJornadaDto>> GetRegistrosResumenHorasJornada(IList<TrabajadorDto> trabajadores, DateTime periodo, int fichaId=0 )
        {
            var fechaInicio = periodo.StartOfMonth();
            var fechaFin = fechaInicio.EndOfMonth();
            var registros = new List<IList<RegistroResumenHorasJornadaDto>>();

            foreach (var trabajador in trabajadores)
            {
                var registroTrabajador = new List<RegistroResumenHorasJornadaDto>();
                // Fichas are fetched once per worker for the whole month and reused for every day.
                var fichas = this.TrabajadorService.GetFichas(trabajador.Id, fechaInicio, fechaFin);
                if (fichaId != 0) fichas = fichas.Where(f => f.Id == fichaId).ToList();
                for (DateTime dia = fechaInicio; dia <= fechaFin; dia = dia.AddDays(1) )
                {
                    // If contracts of several fichas overlap a day, the first in the order
                    // returned by GetFichas is used; a null FechaBaja means the contract has no
                    // end.
                    var ficha = fichas.Where(f => dia >= f.DatosContrato.FechaAlta && (f.DatosContrato.FechaBaja == null || dia <= f.DatosContrato.FechaBaja )).FirstOrDefault();
                    if(ficha==null)
                    {
                        // No ficha covers this day, so the record carries a null ficha and no
                        // hours.
                        var registro = new RegistroResumenHorasJornadaDto(trabajador.Id, dia.Day, null, null, null, trabajador, ficha);
                        registroTrabajador.Add(registro);
                    }
                    else
                    {
                        // Only day-and-hour variations with at least one day entry are kept. The
                        // calendar is chosen by the day's year, and a month never spans two years.
                        var variacionDiaYhoras = ficha.Variaciones.OfType<VariacionDiaYHoraDto>().Where(v => v.Dias != null && v.Dias.Count>0).ToList();
                        var variacionesPeriodosIt = ficha.Variaciones.OfType<VariacionPeriodoITDto>().ToList();
                        var datoscalendario = ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios.Where(dc => dc.Ejercicio == dia.Year).FirstOrDefault();
                        
                        // Repeats the contract-date check from the selection above and also
                        // requires the centre's calendar for the day's year to be set up;
                        // without a calendar the day is recorded with no hours.
                        if (ficha.DatosContrato.FechaAlta <= dia && (ficha.DatosContrato.FechaBaja == null || dia <= ficha.DatosContrato.FechaBaja) && datoscalendario!=null)
                        {
                           
                            // Base hours for the day, taken from the contract's working-time
                            // distribution and the year's calendar; the cases below start from or
                            // adjust this value.
                            decimal horasDevengadasDia = ficha.DatosContrato.ObtenerNumHorasDevengadosConDistribucionJornadaPorDia(dia, datoscalendario);

                            // Any sick-leave period covering the day, open-ended when FechaAlta is
                            // null, zeroes the accrued hours before the day variations are
                            // applied.
                            if (variacionesPeriodosIt != null && variacionesPeriodosIt.Count>0 && variacionesPeriodosIt.Any(it => dia >= it.FechaBaja && (it.FechaAlta==null || dia <= it.FechaAlta )))
                                horasDevengadasDia = 0;

                            if (variacionDiaYhoras != null   && variacionDiaYhoras.Count > 0)
                            {
                                // Gathers the entries from all variations whose Fecha equals this
                                // day, compared as full DateTime values.
                                var dias = variacionDiaYhoras.SelectMany(v => v.Dias).Where(dia1 => dia1.Fecha == dia).ToList();
                                if(dias.Count>0)
                                {
                                    var horasTotales = 0m;
                                    var horasParciales = 0m;
                                    var horasExtraordinarias = 0m;
                                    // The total starts from the accrued hours, already zero under
                                    // sick leave. Entries are applied in turn, so their order
                                    // matters for the cases that assign a value rather than add to
                                    // it.
                                    horasTotales = horasDevengadasDia;
                                    foreach (var diaVariacion in dias)
                                    {
                                        // Finds the variation that owns this entry so its type can
                                        // be read; if several list the same entry, the first one
                                        // wins.
                                        var variacion = variacionDiaYhoras.Where(v => v.Dias != null && v.Dias.Contains(diaVariacion)).FirstOrDefault();
                                        if (variacion == null)
                                            continue;
                                        // Types not handled below, such as LibreConvenioColectivo,
                                        // leave all three values unchanged.
                                        switch ((TipoDiaYHoraEnum)variacion.Tipo)
                                        {
                                            // For full-time contracts, a holiday resets the total
                                            // to the accrued hours and discards reductions from
                                            // earlier entries; for part-time contracts the total
                                            // is left as it is.
                                            case TipoDiaYHoraEnum.Vacaciones:
                                                if (!ficha.DatosContrato.ContratoTiempoParcial)
                                                    horasTotales = horasDevengadasDia;
                                                break;
                                            case TipoDiaYHoraEnum.FaltaInjustificada30:
                                            case TipoDiaYHoraEnum.FaltaInjustificada100:
                                            case TipoDiaYHoraEnum.FaltaJustificada:
                                            case TipoDiaYHoraEnum.PermisoDeDia:
                                            case TipoDiaYHoraEnum.PermisoEspecial:
                                                if (variacion.Dias != null && diaVariacion!=null)
                                                {

                                                    // Only on days the contract accrues, Cantidad is
                                                    // read as the percentage of accrued hours to remove:
                                                    // 8 accrued hours with Cantidad 25 gives 8 - 2 = 6,
                                                    // and Cantidad 100 gives 0, later shown as null. The
                                                    // total is replaced, not reduced, so a later entry
                                                    // of these types overrides an earlier one.
                                                    if (ficha.DatosContrato.EsDiaDevengadoConDistribucionJornadayHoras(diaVariacion.Fecha, datoscalendario))
                                                        horasTotales = horasDevengadasDia - (horasDevengadasDia * diaVariacion.Cantidad / 100m);
                                                }
                                                break;
                                            // Hour-based entries add up: 8 accrued hours with
                                            // entries of 2 and 1.5 leaves 4.5.
                                            case TipoDiaYHoraEnum.FaltaPorHoras:
                                            case TipoDiaYHoraEnum.CompensacionHoras:
                                            case TipoDiaYHoraEnum.PermisoTrabajadorPorHoras:
                                                if (variacion.Dias != null && diaVariacion!=null )
                                                {
                                                    // Subtracts the hours in Cantidad from the total;
                                                    // a total driven to zero or below is then
                                                    // reported as null.
                                                    horasTotales -= diaVariacion.Cantidad;
                                                }
                                                break;
                                            case TipoDiaYHoraEnum.VacacionesPorHoras:
                                                // For part-time contracts, Cantidad becomes the
                                                // day's total and replaces the accrued value;
                                                // full-time contracts ignore this entry.
                                                if (ficha.DatosContrato.ContratoTiempoParcial && diaVariacion != null )
                                                {
                                                    horasTotales = diaVariacion.Cantidad;
                                                }
                                                break;
                                            case TipoDiaYHoraEnum.ExtraOrdinaria50:
                                            case TipoDiaYHoraEnum.ExtraOrdinaria100:
                                                // These rates count only for full-time contracts and
                                                // replace any overtime set earlier, while the two
                                                // types below add to it: an ExtraOrdinaria50 entry
                                                // of 2 followed by a HoraExtraJusta entry of 1 gives
                                                // 3, and the reverse order gives 2.
                                                if (!ficha.DatosContrato.ContratoTiempoParcial && diaVariacion != null )
                                                {
                                                    horasExtraordinarias = diaVariacion.Cantidad;
                                                }
                                                break;
                                            case TipoDiaYHoraEnum.HoraExtraJusta:
                                            case TipoDiaYHoraEnum.HoraExtraInjustificada:
                                                if (diaVariacion != null)
                                                {
                                                    horasExtraordinarias += diaVariacion.Cantidad;
                                                }
                                                break;
                                            // Part-time hours are recorded only for part-time
                                            // contracts, and the last such entry wins.
                                            case TipoDiaYHoraEnum.PermisoTrabajadorTiempoParcial:
                                                if (ficha.DatosContrato.ContratoTiempoParcial && diaVariacion != null )
                                                {
                                                    horasParciales = diaVariacion.Cantidad;
                                                }
                                                break;
                                        }
                                    }
                                    
                                    // Zero or negative values become null, so a record never shows
                                    // 0 hours.
                                    var registro = new RegistroResumenHorasJornadaDto(trabajador.Id, dia.Day,
                                                                            horasTotales > 0 ? horasTotales : (decimal?)null,
                                                                            horasParciales > 0 ? horasParciales : (decimal?)null,
                                                                            horasExtraordinarias > 0 ? horasExtraordinarias : (decimal?)null,
                                                                            trabajador, ficha);
                                    registroTrabajador.Add(registro);
                                }
                                else
                                {
                                    // If any of the ficha's day variations is of type
                                    // LibreConvenioColectivo, whatever its dates, days with no
                                    // entry of their own report no hours.
                                    if (variacionDiaYhoras.Any(x => x.Tipo == TipoDiaYHoraEnum.LibreConvenioColectivo))
                                    {
                                        horasDevengadasDia = 0m;
                                    }
                                    var registro = new RegistroResumenHorasJornadaDto(trabajador.Id, dia.Day, horasDevengadasDia > 0
                                                                            ? horasDevengadasDia
                                                                            : (decimal?)null, null, null, trabajador, ficha);
                                    registroTrabajador.Add(registro);
                                }
                            }
                            else
                            {
                                // Without day variations the record holds just the accrued hours,
                                // null when they are zero, for example during sick leave.
                                var registro = new RegistroResumenHorasJornadaDto(trabajador.Id, dia.Day, horasDevengadasDia > 0
                                                                            ? horasDevengadasDia
                                                                            : (decimal?)null, null, null, trabajador, ficha);
                                registroTrabajador.Add(registro);
                            }
                        }
                        else
                        {
                            // The selected ficha already covers the day, so this branch is reached
                            // only when the centre has no calendar for the day's year.
                            var registro = new RegistroResumenHorasJornadaDto(trabajador.Id, dia.Day, null, null, null, trabajador, ficha);
                            registroTrabajador.Add(registro);
                        }

                    }
                }
                // The worker's list is added even if every record in it is empty, which keeps the
                // outer list aligned with the input workers.
                registros.Add(registroTrabajador);

            }

            return registros;
        }

        /// <summary>
        /// Widens periodo to its whole month and passes the bounds to the overload that takes start
        /// and end dates, with revision passed through unchanged.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConAtrasos(DateTime periodo, int? revision)
        {
            var fechaInicio = periodo.StartOfMonth();
            var fechaFin = fechaInicio.EndOfMonth();

            return GetEmpresasCentrosConAtrasos(fechaInicio, fechaFin, revision);

        }
       
    }

}
