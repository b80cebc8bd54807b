/*
 * Builds, for one company and one month, a per-worker calendar listing in which each day a
 * worker's ficha is active gets an activity code. Workers are loaded for the company, then
 * narrowed by the requested activity type: workers with a discontinuous contract, or workers with
 * an ERE day variation in that month. Any other activity type gives an empty list. For each
 * remaining worker, the month's fichas are read in Numero order, and the last one supplies
 * identity, centre and contract data. Each ficha then walks the month's days, combining weekends,
 * IT periods and day-and-hour variations into one code per day, which is passed to
 * SetCodigoActividad.
 */
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        #region Listados

        /// <summary>
        /// Returns an empty list when the company has no workers, when tipoActividad matches
        /// neither handled case, or when no selected worker has a ficha in the month.
        /// convertirReduccionASuspension makes ERE days from expedients that started before 1 July
        /// 2020 follow the same full-day and partial-day rules as later ones.
        /// </summary>
        public IList<TrabajadorListadoCalendarioDto> GetTrabajadoresByEmpresaPeriodosActividadERE(int empresaId, DateTime periodo, TipoActividadEnum tipoActividad, string numeroERE = null, bool convertirReduccionASuspension = false)
        {
            // The month is bounded by the first and last day of periodo's month. Both bounds are
            // reused for the ficha lookup, the period start and end dates, and the day loop.
            var fechaDesde = periodo.StartOfMonth();
            var fechaHasta = periodo.EndOfMonth();
            var trabajadoresListado = new List<TrabajadorListadoCalendarioDto>();
            //filtra por empresa
            // Read first: the loops below load each worker's records while the connection is free.
            var trabajadoresPorEmpresa = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Empresa.Empresa.Id == empresaId).ToList();
            // With no workers for the company, the method skips straight to returning the empty
            // list.
            if (trabajadoresPorEmpresa != null && trabajadoresPorEmpresa.Count() > 0)
            {
                IList<Trabajador> trabajadoresPorActividad = new List<Trabajador>();
                var esERE = false;
                // Only two activity types fill trabajadoresPorActividad. For any other value it
                // stays empty, and the method returns an empty list.
                switch (tipoActividad)
                {
                    //Trabajador con contrato de jornada discontinua
                    case TipoActividadEnum.FrutasHortalizasAVinagres:   
                        trabajadoresPorActividad.Clear();
                        foreach (var tra in trabajadoresPorEmpresa)
                        {
                            esERE = false;
                            // A worker qualifies as soon as one ficha, of any date, has a
                            // discontinuous contract. The requested month is not checked in this
                            // case.
                            foreach (var ficha in tra.Fichas)
                            {
                                if (ficha.DatosContrato.Contrato != null &&
                                    ficha.DatosContrato.Contrato.Jornada != null &&
                                    ficha.DatosContrato.Contrato.Jornada.Value == JornadaContratoEnum.Discontinuo)
                                    esERE = true;
                                if (esERE)
                                    break;
                            }

                            if (esERE)
                                trabajadoresPorActividad.Add(tra);
                        }

                        break;

                    //Trabajador incluido en un ERE en el periodo
                    case TipoActividadEnum.CincoCuadrantePoliza:
                        trabajadoresPorActividad.Clear();
                        foreach (var tra in trabajadoresPorEmpresa)
                        {
                            esERE = false;
                            foreach (var ficha in tra.Fichas)
                            {
                                // Only ERE variations dated in the requested month and year count,
                                // and one is enough to select the worker.
                                var variacionesEre = ficha.Variaciones.OfType<VariacionDiaYHora>().ToList();

                                if (variacionesEre != null)
                                {
                                    foreach (var variacion in variacionesEre)
                                    {
                                        if (variacion.Mes == periodo.Month &&
                                            variacion.Anyo == periodo.Year &&
                                            variacion.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo)
                                        {
                                            esERE = true;
                                            break;
                                        }
                                    }
                                }

                                if (esERE)
                                {
                                    break;
                                }
                            }
                            if (esERE)
                                trabajadoresPorActividad.Add(tra);
                        }
                        break;
                }

                if (trabajadoresPorActividad != null)
                {
                    foreach (var tra in trabajadoresPorActividad)
                    {
                        var trabajadorListado = new TrabajadorListadoCalendarioDto();

                        // Sorting by Numero makes Last() the highest-numbered ficha. It also makes
                        // later fichas run after earlier ones in the day loop below.
                        var fichaReferida = tra.GetFichasEnMismoMes(fechaDesde, fechaHasta).OrderBy(x => x.Numero).ToList();

                        // A selected worker with no ficha in the month is left out of the listing.
                        if(fichaReferida != null && fichaReferida.Count > 0)
                        {
                            var ultimaFicha = fichaReferida.Last();
                            // The representative is the first one at the last ficha's work centre
                            // flagged for Social Security signing. If none is flagged, the
                            // representative fields stay unset.
                            var representante = ultimaFicha.DatosIdentificacion.CentroTrabajo.Representantes.Where(x => x.FirmaSeguridadSocial).FirstOrDefault();

                            trabajadorListado.Id = tra.Id;
                            trabajadorListado.CodigoTrabajador = tra.CodigoTrabajador;
                            trabajadorListado.Nombre = tra.Nombre;
                            trabajadorListado.Apellido = tra.Apellido;
                            trabajadorListado.SegundoApellido = tra.SegundoApellido;
                            trabajadorListado.NifCif = tra.NifCif;
                            trabajadorListado.NAF = tra.NAF;
                            trabajadorListado.FechaAlta = ultimaFicha.DatosContrato.FechaAlta;
                            trabajadorListado.FechaBaja = ultimaFicha.DatosContrato.FechaBaja;
                            trabajadorListado.FechaNacimiento = tra.FechaNacimiento;
                            trabajadorListado.CCC = tra.CccBases(ultimaFicha, fechaDesde, fechaHasta);
                            trabajadorListado.CifEmpresa = tra.Empresa.Empresa.NifCif;
                            trabajadorListado.NombreEmpresa = tra.Empresa.Empresa.RazonSocial;
                            trabajadorListado.CodigoEmpresa = tra.Empresa.Empresa.Codigo;
                            trabajadorListado.CodigoCentro = ultimaFicha.DatosIdentificacion.CentroTrabajo.Codigo;
                            trabajadorListado.IdCentro = ultimaFicha.DatosIdentificacion.CentroTrabajo.Id;
                            trabajadorListado.NumeroFicha = ultimaFicha.Numero;
                            trabajadorListado.IdFichaReferida = ultimaFicha.Id;
                            // Unlike the other fields, this collects the ids of all the worker's
                            // fichas, not only those in the month.
                            trabajadorListado.IdsFichasReferidas = tra.Fichas.Select(x => x.Id).ToList();

                            if (representante != null)
                            {
                                trabajadorListado.NifCifRepresentante = representante.NifCif;
                                trabajadorListado.NombreRepresentante = representante.Nombre;
                                trabajadorListado.ApellidoRepresentante = representante.Apellido;
                                trabajadorListado.SegundoApellidoRepresentante = representante.SegundoApellido;
                            }

                            trabajadorListado.CodigoSeguridadSocial =
                                ultimaFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial;

                            // The coefficient is set only for workers in the special fruit and
                            // vegetable system; otherwise it stays unset.
                            if(tra.EsSistemaEspecialFrutasHortalizasConservasVegetales(ultimaFicha))
                            {
                                // Weekly hours divided by daily hours of at least 6 gives "02",
                                // otherwise "01". For example, 48 / 8 = 6 gives "02", and 40 / 8 =
                                // 5 gives "01". Missing hours or zero daily hours give "01".
                                trabajadorListado.CoeficienteActividadFrutasHortalizas = ultimaFicha.DatosContrato.HorasTrabajoSemana.HasValue && ultimaFicha.DatosContrato.HorasTrabajoDia.HasValue && ultimaFicha.DatosContrato.HorasTrabajoDia.Value != 0 && ultimaFicha.DatosContrato.HorasTrabajoSemana.Value / ultimaFicha.DatosContrato.HorasTrabajoDia.Value >= 6 ? "02" : "01";
                            }

                            // The period starts on the first ficha's FechaAlta when that date
                            // falls in the month, else on the month's first day. FechaAlta is read
                            // through .Value, so that ficha needs one.
                            trabajadorListado.FechaInicioPeriodo = fichaReferida.FirstOrDefault().DatosContrato.FechaAlta.Value.Year == fechaDesde.Year && fichaReferida.FirstOrDefault().DatosContrato.FechaAlta.Value.Month == fechaDesde.Month ? fichaReferida.FirstOrDefault().DatosContrato.FechaAlta.Value : fechaDesde;
                            // The period ends on the last ficha's FechaBaja when it is set and
                            // falls in the month, else on the month's last day.
                            trabajadorListado.FechaFinPeriodo = ultimaFicha.DatosContrato.FechaBaja.HasValue && ultimaFicha.DatosContrato.FechaBaja.Value.Year == fechaHasta.Year && ultimaFicha.DatosContrato.FechaBaja.Value.Month == fechaHasta.Month ? ultimaFicha.DatosContrato.FechaBaja.Value : fechaHasta;

                            foreach (var itemFica in fichaReferida)
                            {
                                // vdiu holds all of the ficha's day-and-hour variations for the
                                // month, and vdp its IT periods for the month. Both feed the
                                // reduced-hour count and the day coding.
                                var vdiu = itemFica.Variaciones.ToList().OfType<VariacionDiaYHora>().Where(x => x.Mes == periodo.Month && x.Anyo == periodo.Year).ToList();

                                var vdp = itemFica.Variaciones.ToList().OfType<VariacionPeriodoIT>().Where(x => x.Mes == periodo.Month && x.Anyo == periodo.Year).ToList();

                                // Uses the calendar of the month's year for the ficha's work
                                // centre; without one no days are coded for that ficha.
                                var datoCalendario = itemFica.DatosIdentificacion.CentroTrabajo.DatosCalendarios.Where(x => x.Ejercicio == fechaDesde.Year).FirstOrDefault();

                                // Only partial ERE days, with a percentage strictly between 0 and
                                // 100, count as reduced hours. Days at 100 are handled as whole
                                // suspension days in the day loop.
                                var dias = vdiu.Where(x => x.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).SelectMany(v => v.Dias).Where(x => x.Cantidad < 100 && x.Cantidad > 0).ToList();
                                // ATEC_IT days are kept apart so that their reduced hours are not
                                // added to horasIt.
                                var diasNoAcreditacion = vdiu.Where(x => x.Tipo == TipoDiaYHoraEnum.ATEC_IT).SelectMany(v => v.Dias).ToList();

                                // The divisor falls back to 1 when the contract has no positive
                                // daily hours.
                                var horasJornada = itemFica.DatosContrato.HorasTrabajoDia.Safe() > 0 ? itemFica.DatosContrato.HorasTrabajoDia.Safe() : 1;
                                decimal horasIt = 0;

                                foreach (var dia in dias)
                                {
                                    // An IT period covers a day from FechaBaja to FechaAlta
                                    // inclusive, or with no end when FechaAlta is missing. For
                                    // example, a baja on the 3rd and an alta on the 5th cover the
                                    // 3rd to the 5th. Covered days add no hours.
                                    var variacionPeaIt = vdp.Where(x => x.FechaBaja.Date <= dia.Fecha.Date && (!x.FechaAlta.HasValue || x.FechaAlta.Value.Date >= dia.Fecha.Date)).FirstOrDefault();
                                    var horasJornadaDia = GetHorasJornadaTrabajo(itemFica, dia);
                                    // The day's working hours are scaled by the ERE percentage: 8
                                    // hours at 50 gives 4 hours.
                                    if (horasJornadaDia > 0)
                                        horasJornadaDia = (horasJornadaDia * dia.Cantidad) / 100;

                                    if (!diasNoAcreditacion.Any(x => x.Fecha.Date == dia.Fecha.Date) && variacionPeaIt == null)
                                        horasIt += horasJornadaDia;
                                }

                                var diasIt = new decimal(0);

                                // Accumulated reduced hours are turned into whole days using the
                                // contract's daily hours: four 50% days of 8 hours give 16 / 8 =
                                // 2. diasIt then acts as the budget of partial ERE days the day
                                // loop may code as Regulacion.
                                if (horasIt > 0 && horasJornada > 0 && horasIt > 0)
                                    diasIt = (horasIt / horasJornada).Redondear(0);

                                // Walks every day of the month. A day is coded only if it lies on
                                // or after the ficha's FechaAlta and on or before its FechaBaja,
                                // or has no end when FechaBaja is missing, and the centre has a
                                // calendar for the year.
                                for (DateTime date = fechaDesde; date <= fechaHasta; date = date.AddDays(1))
                                {
                                    if (itemFica.DatosContrato.FechaAlta != null && date >= itemFica.DatosContrato.FechaAlta && (itemFica.DatosContrato.FechaBaja == null || date <= (itemFica.DatosContrato.FechaBaja ?? new DateTime())) && datoCalendario != null)
                                    {
                                        // Later checks overwrite earlier ones in this order:
                                        // weekend, then an IT period, then each matching variation
                                        // of the day. When several variations fall on one date,
                                        // the last matching one decides.
                                        CodigoActividadEnum? codigoActividad = null;

                                        if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                                            codigoActividad = CodigoActividadEnum.DiasNoTrabajadosMesDiasPagoPrestacion;

                                        //IT
                                        if (vdp != null && vdp.Count > 0)
                                        {
                                            // Uses the same inclusive coverage rule as the
                                            // reduced-hour count, so a day inside an IT period
                                            // replaces the weekend code.
                                            var variacionPeaIt = vdp.Where(v => v.FechaBaja.Date <= date.Date && (!v.FechaAlta.HasValue || v.FechaAlta.Value.Date >= date.Date)).FirstOrDefault();

                                            if (variacionPeaIt != null)
                                            {
                                                codigoActividad = CodigoActividadEnum.DiasITEnum;
                                            }
                                        }

                                        //Variaciones de días y horas
                                        if (vdiu != null && vdiu.Any())
                                        {
                                            // Collects every variation day falling on this date,
                                            // whatever the variation's type.
                                            var vdPeticionIncapacidad = vdiu.SelectMany(t => t.Dias).Where(t => t.Fecha.Date == date.Date).ToList();

                                            if (vdPeticionIncapacidad.Count > 0)
                                            {
                                                foreach (var diaVariacion in vdPeticionIncapacidad)
                                                {
                                                    // Finds the variation whose Dias contain this day,
                                                    // so its Tipo can choose the code.
                                                    var vdiuDia = vdiu.Where(v => v.Dias.Contains(diaVariacion)).FirstOrDefault();

                                                    if (vdiuDia != null)
                                                    {
                                                        // Types not listed in this switch leave the code as
                                                        // it was.
                                                        switch (vdiuDia.Tipo)
                                                        {
                                                            case TipoDiaYHoraEnum.SIT:
                                                            case TipoDiaYHoraEnum.EnfermedadComun:
                                                            case TipoDiaYHoraEnum.AccidenteNoLaboral:
                                                                codigoActividad = CodigoActividadEnum.Regulacion;
                                                                break;
                                                            case TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo:
                                                                // ERE expedients starting on or after 1 July 2020,
                                                                // or any expedient when
                                                                // convertirReduccionASuspension is set, treat full
                                                                // and partial days differently. Older ones mark
                                                                // every ERE day as Regulacion, whatever its
                                                                // percentage.
                                                                if (vdiuDia.FechaInicioExpedienteRegulacion >= new DateTime(2020, 7, 1) || convertirReduccionASuspension)
                                                                {
                                                                    // A full-day ERE is marked Regulacion only if the
                                                                    // ficha has working hours that day; otherwise the
                                                                    // earlier code stands.
                                                                    if (diaVariacion.Cantidad == 100)
                                                                    {
                                                                        if (GetHorasJornadaTrabajo(itemFica, diaVariacion) != 0)
                                                                            codigoActividad = CodigoActividadEnum.Regulacion;
                                                                    }
                                                                    else
                                                                    {
                                                                        // A partial day is discarded unless budget remains
                                                                        // in diasIt, the day has working hours, it is not an
                                                                        // ATEC_IT day and no IT period covers it.
                                                                        var descartado = true;

                                                                        if (diasIt > 0 && GetHorasJornadaTrabajo(itemFica, diaVariacion) != 0)
                                                                        {
                                                                            if (!vdiu.Any(v => v.Tipo == TipoDiaYHoraEnum.ATEC_IT && v.Dias.Any(d => d.Fecha.Date == date.Date)))
                                                                                descartado = vdp.ToList().Any(v => v.FechaBaja.Date <= date.Date && (!v.FechaAlta.HasValue || v.FechaAlta.Value.Date >= date.Date));
                                                                        }

                                                                        if (!descartado)
                                                                        {
                                                                            // Each partial day coded as Regulacion uses one unit
                                                                            // of the budget. With diasIt = 2, only the first two
                                                                            // eligible partial days of the month get Regulacion,
                                                                            // and the rest keep their earlier code.
                                                                            diasIt--;
                                                                            codigoActividad = CodigoActividadEnum.Regulacion;
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                    codigoActividad = CodigoActividadEnum.Regulacion;
                                                                break;
                                                            case TipoDiaYHoraEnum.AtencionFamiliar:
                                                            case TipoDiaYHoraEnum.DiasPermisoRetribuido:
                                                                // Paid leave and family care days are coded as
                                                                // worked days.
                                                                codigoActividad = CodigoActividadEnum.DiasTrabajadosMes;
                                                                break;
                                                            case TipoDiaYHoraEnum.Vacacion:
                                                            case TipoDiaYHoraEnum.CesacionActividad:
                                                            case TipoDiaYHoraEnum.Huelga:
                                                            case TipoDiaYHoraEnum.DiasPermisoNoRetribuido:
                                                            case TipoDiaYHoraEnum.DiasSancion:
                                                            case TipoDiaYHoraEnum.Excedencia:
                                                            case TipoDiaYHoraEnum.CierrePatronal:
                                                                // These absences all get the same no-activity code
                                                                // that unmarked weekdays receive.
                                                                codigoActividad = CodigoActividadEnum.DiasSinActividadLaboralPorNoAcudirLLamamientoFijoDiscontinuo;
                                                                break;
                                                            case TipoDiaYHoraEnum.ATEC_IT:
                                                            case TipoDiaYHoraEnum.EnfermedadProfesional:
                                                                // ATEC_IT and occupational illness days get the
                                                                // weekly rest code.
                                                                codigoActividad = CodigoActividadEnum.DescansoSemanal;
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // A day with no weekend, IT period or matching variation
                                        // gets the no-activity code. Because fichas run in Numero
                                        // order, on a date covered by two fichas the later ficha's
                                        // call is made last.
                                        if(codigoActividad != null)
                                            SetCodigoActividad(date, trabajadorListado, codigoActividad.Value);
                                        else
                                            SetCodigoActividad(date, trabajadorListado, CodigoActividadEnum.DiasSinActividadLaboralPorNoAcudirLLamamientoFijoDiscontinuo);
                                    }
                                }
                            }

                            // The worker is added once, after all of the month's fichas have been
                            // walked.
                            trabajadoresListado.Add(trabajadorListado);
                        }                      
                    }
                }
            }

            return trabajadoresListado;
        }
        #endregion
    }
}
