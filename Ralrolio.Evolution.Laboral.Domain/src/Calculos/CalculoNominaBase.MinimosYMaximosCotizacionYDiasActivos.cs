/*
 * Computes the day, hour and contribution-limit figures a payroll calculation uses. These are rest
 * days and worked hours from the work centre's calendar and the contract's weekday hours, minimum
 * and maximum bases of the CC and CP kinds with vacation variants, and active and accrued day
 * counts. The public virtual methods choose a path from the worker's training status, contract
 * kind and TipoCalculoNomina, then call internal helpers that either multiply a per-day limit by
 * days or scale a monthly limit by days/30. Everything reads state shared across the partial class
 * (Ficha, Centro, FechaInicio, FechaFin, LimiteGrupoTarifa, PorcentajesCotizacion, ERE and IT
 * bases), so that state must be loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Clase abstracta que sirve de base para los distintos tipos de calculos de nomina
    /// por definicion son Diarios y Mensuales
    /// Proporciona propiedades comunes (con distinto comportamiento para cada uno de calculo)
    /// </summary>
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {

        /// <summary>
        /// Returns an empty list when there are no special concepts, otherwise a deferred Where
        /// filter on Tipo == Unidades, so the filter runs again on every enumeration and sees later
        /// changes to the source.
        /// </summary>
        public IEnumerable<VariacionConceptoSalarialTrabajador> UnidadesConceptosSalarialesEspeciales
        {
            get
            {
                if (ConceptosSalarialesEspeciales == null) return new List<VariacionConceptoSalarialTrabajador>();
                else return
                    ConceptosSalarialesEspeciales.Where(
                        x => x.Tipo == TipoConceptoSalarialEnum.Unidades);
            }
        }

        /// <summary>
        /// Picks the first calendar whose Ejercicio equals the year of FechaInicio, so a period
        /// crossing New Year still uses the starting year's calendar; with no match it throws
        /// NoHayCalendarioException carrying that year instead of passing null to the helper.
        /// </summary>
        public virtual int ObtenerDiasDescanso()
        {
            var calendario = Centro.DatosCalendarios.Where(c => c.Ejercicio == FechaInicio.Year).FirstOrDefault();

            if (calendario == null)
                throw new NoHayCalendarioException(FechaInicio.Year);

            return DiasCalculoNominaHelper.ObtenerDiasDescanso(Ficha.DatosContrato, calendario, FechaInicio, FechaFin);
        }

        /// <summary>
        /// Sums presence hours day by day from the contract's per-weekday hours, skipping holidays,
        /// unless the calculation is part-time or calcularPorDistribucion is set, in which case a
        /// distribution helper computes the hours instead.
        /// </summary>
        public decimal ObtenerHorasTrabajadas(DateTime fechaDesde, DateTime fechaHasta, bool calcularPorDistribucion = false)
        {
            DatosCalendario datosCalendario = null;
            // Holds only holidays from the year and month of fechaDesde, rebuilt with that year,
            // and stays empty when no calendar matches.
            IList<DateTime> diasFestivosDelPeriodo = new List<DateTime>();

            // The calendar is searched by Calendario.Anyo; entries whose Calendario is null (a year
            // with no calendar seeded) are skipped.
            if (Ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios != null
                && Ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios.Where(c => c.Calendario != null && c.Calendario.Anyo == fechaDesde.Year).FirstOrDefault() != null)
            {
                // This lookup matches on Calendario.Anyo, unlike ObtenerDiasDescanso and the
                // distribution call below, which match on Ejercicio; datosCalendario stays null
                // when nothing matches and every later use checks for that.
                datosCalendario = Ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios.Where(c => c.Calendario != null && c.Calendario.Anyo == fechaDesde.Year).FirstOrDefault();
                foreach (DateTime fes in datosCalendario.Festivos.Select(f => f.Fecha).Where(fes => fes.Year == fechaDesde.Year && fes.Month == fechaDesde.Month))
                {
                    diasFestivosDelPeriodo.Add(new DateTime(fechaDesde.Year, fes.Month, fes.Day));
                }
            }

            decimal horas = 0;

            /* Se calculan las horas de forma normal */
            if (!Ficha.EsCalculoTiempoParcial && !calcularPorDistribucion)
            {
                // The loop advances the fechaDesde parameter itself and compares full DateTime
                // values, so a fechaHasta earlier than fechaDesde yields zero hours.
                for (; fechaDesde <= fechaHasta; fechaDesde = fechaDesde.AddDays(1))
                {
                    // evaluar si es día no festivo
                    if (diasFestivosDelPeriodo.Where(f => f.Day == fechaDesde.Day).Count() == 0)
                    {
                        // Example: Monday 1 to Sunday 7 with 8 hours Monday to Friday, 4 on
                        // Saturday, 0 on Sunday and a Wednesday holiday gives 4 × 8 + 4 = 36
                        // hours.
                        switch (fechaDesde.DayOfWeek)
                        {
                            case DayOfWeek.Monday:
                                // A continue inside the switch applies to the enclosing for loop,
                                // so the AddDays increment still runs and the date reported as a
                                // holiday by the calendar adds no hours; this second check also
                                // covers dates outside the month held in diasFestivosDelPeriodo.
                                if (datosCalendario != null && datosCalendario.EvaluarSiEsUnDiaFestivo(fechaDesde))
                                {
                                    continue;
                                }
                                horas += Ficha.DatosContrato.HorasDePresenciaLunes;
                                break;
                            case DayOfWeek.Tuesday:
                                if (datosCalendario != null && datosCalendario.EvaluarSiEsUnDiaFestivo(fechaDesde))
                                {
                                    continue;
                                }
                                horas += Ficha.DatosContrato.HorasDePresenciaMartes;
                                break;
                            case DayOfWeek.Wednesday:
                                if (datosCalendario != null && datosCalendario.EvaluarSiEsUnDiaFestivo(fechaDesde))
                                {
                                    continue;
                                }
                                horas += Ficha.DatosContrato.HorasDePresenciaMiercoles;
                                break;
                            case DayOfWeek.Thursday:
                                if (datosCalendario != null && datosCalendario.EvaluarSiEsUnDiaFestivo(fechaDesde))
                                {
                                    continue;
                                }
                                horas += Ficha.DatosContrato.HorasDePresenciaJueves;
                                break;
                            case DayOfWeek.Friday:
                                if (datosCalendario != null && datosCalendario.EvaluarSiEsUnDiaFestivo(fechaDesde))
                                {
                                    continue;
                                }
                                horas += Ficha.DatosContrato.HorasDePresenciaViernes;
                                break;
                            case DayOfWeek.Saturday:
                                if (datosCalendario != null && datosCalendario.EvaluarSiEsUnDiaFestivo(fechaDesde))
                                {
                                    continue;
                                }
                                horas += Ficha.DatosContrato.HorasDePresenciaSabado;
                                break;
                            case DayOfWeek.Sunday:
                                if (datosCalendario != null && datosCalendario.EvaluarSiEsUnDiaFestivo(fechaDesde))
                                {
                                    continue;
                                }
                                horas += Ficha.DatosContrato.HorasDePresenciaDomingo;
                                break;
                            // DayOfWeek has exactly seven values and all are handled above, so
                            // this branch adds nothing.
                            default:
                                break;
                        }
                    }
                }
            }
            else
            {
                // Stays empty when there is no VariacionHorasCotizadas, so the helper in the else
                // branch then treats every date in the range as worked.
                IList<DateTime> diasNoTrabajados = new List<DateTime>();
                if (VariacionHorasCotizadas != null)
                {
                    // Lists every date from fechaHasta.StartOfMonth() up to the day before
                    // fechaDesde, then every date after fechaHasta up to EndOfMonth, so the dates
                    // outside the requested range count as not worked; for a range of 10 to 20 the
                    // lists hold the days before the 10th and after the 20th.
                    DateTime fechaInicioPeriodo = fechaHasta.StartOfMonth();

                    while (fechaInicioPeriodo <= fechaDesde.AddDays(-1).StartOfDay())
                    {
                        diasNoTrabajados.Add(fechaInicioPeriodo);
                        fechaInicioPeriodo = fechaInicioPeriodo.AddDays(1);
                    }

                    fechaInicioPeriodo = fechaHasta.AddDays(1).StartOfDay();

                    while (fechaInicioPeriodo <= fechaHasta.EndOfMonth().StartOfDay())
                    {
                        diasNoTrabajados.Add(fechaInicioPeriodo);
                        fechaInicioPeriodo = fechaInicioPeriodo.AddDays(1);
                    }

                    // This calendar is chosen by Ejercicio of FechaInicio rather than reusing
                    // datosCalendario, and FirstOrDefault hands null to the helper when no year
                    // matches.
                    horas = DiasCalculoNominaHelper.ObtenerNumeroHorasDevengadosConDistribucionJornada(VariacionHorasCotizadas, Centro.DatosCalendarios.Where(c => c.Ejercicio == FechaInicio.Year).FirstOrDefault(), Ficha.DatosContrato, diasNoTrabajados);
                }
                else
                {
                    // Passes the range and datosCalendario, which may be null, together with the
                    // empty diasNoTrabajados list.
                    horas = DiasCalculoNominaHelper.ObtenerNumeroHorasDevengadosConDistribucionJornada(fechaDesde, fechaHasta, datosCalendario, Ficha.DatosContrato, diasNoTrabajados);
                }
            }
            return horas;
        }

        /// <summary>
        /// Training contracts go through the overridable ObtenerMinimoMesCalculadoCC hook, others
        /// straight to ObtenerMinimoCotizacionCC; either result is then scaled for part-time or
        /// Discontinuo contracts and rounded again.
        /// </summary>
        public virtual decimal ObtenerMinimoMesCalculadoCCVacaciones(decimal diasCotizadosAlta)
        {
            decimal minimo = 0;

            if (Trabajador.EsFormacion(Ficha))
            {
                minimo = ObtenerMinimoMesCalculadoCC(diasCotizadosAlta);
            }
            else
            {
                minimo = ObtenerMinimoCotizacionCC(diasCotizadosAlta);
            }

            // When ContratoTiempoParcial is false, Jornada.Value is read, and a Jornada without a
            // value throws InvalidOperationException; a true flag short-circuits past it.
            if (Ficha.DatosContrato.ContratoTiempoParcial || Ficha.DatosContrato.Contrato.Jornada.Value == JornadaContratoEnum.Discontinuo)
            {
                // The stored coefficient is divided by 10 here and by 100 below; for example a
                // coefficient of 500 gives 50, and a minimum of 1000 becomes 1000 × 50 / 100 =
                // 500. A coefficient giving zero or less leaves the minimum unscaled.
                decimal coeficienteJornada = Ficha.DatosContrato.CoeficienteTiempoParcial.Safe() / 10;

                if (coeficienteJornada > 0)
                {
                    minimo = minimo * coeficienteJornada / 100;
                }
            }

            return minimo.Redondear();
        }
        /// <summary>
        /// Training contracts get the vacation minimum as their maximum, so both limits coincide;
        /// others get the vacation CC maximum, which omits the ERE and IT deductions.
        /// </summary>
        public virtual decimal ObtenerMaximoMesCalculadoCCVacaciones(decimal diasCotizadosAlta)
        {
            if (Trabajador.EsFormacion(Ficha))
            {
                return ObtenerMinimoMesCalculadoCCVacaciones(diasCotizadosAlta);
            }
            return ObtenerMaximoCotizacionCCVacaciones(diasCotizadosAlta);
        }
        /// <summary>
        /// diasMes is forwarded only on the non-training path; unlike the CC variant, the scaled
        /// value is returned without a final Redondear call, although the inner minimum is already
        /// rounded.
        /// </summary>
        public virtual decimal ObtenerMinimoMesCalculadoCPVacaciones(decimal diasCotizadosAlta, int? diasMes = null)
        {
            decimal minimo = 0;

            if (Trabajador.EsFormacion(Ficha))
            {
                minimo = ObtenerMinimoMesCalculadoCP(diasCotizadosAlta);
            }
            else
            {
                minimo = ObtenerMinimoCotizacionCP(diasCotizadosAlta, diasMes);
            }

            if (Ficha.DatosContrato.ContratoTiempoParcial || Ficha.DatosContrato.Contrato.Jornada.Value == JornadaContratoEnum.Discontinuo)
            {
                decimal coeficienteJornada = Ficha.DatosContrato.CoeficienteTiempoParcial.Safe() / 10;

                if (coeficienteJornada > 0)
                {
                    minimo = minimo * coeficienteJornada / 100;
                }
            }

            return minimo;
        }
        /// <summary>
        /// For training contracts this returns the CC vacation minimum, the same value
        /// ObtenerMaximoMesCalculadoCCVacaciones gives them.
        /// </summary>
        public virtual decimal ObtenerMaximoMesCalculadoCPVacaciones(decimal diasCotizadosAlta)
        {
            if (Trabajador.EsFormacion(Ficha))
            {
                return ObtenerMinimoMesCalculadoCCVacaciones(diasCotizadosAlta);
            }
            return ObtenerMaximoCotizacionCPVacaciones(diasCotizadosAlta);
        }

        /// <summary>
        /// Overridable hook that returns the unscaled CC minimum; the vacation method calls it only
        /// for training contracts.
        /// </summary>
        public virtual decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            return ObtenerMinimoCotizacionCC(diasCotizadosAlta);
        }

        /// <summary>
        /// Overridable hook that returns the unscaled CP minimum; the vacation method calls it only
        /// for training contracts.
        /// </summary>
        public virtual decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            return ObtenerMinimoCotizacionCP(diasCotizadosAlta);
        }

        /// <summary>
        /// Diario multiplies MinimoDia by the days, and the other type prorates MinimoMes over 30
        /// days; a missing LimiteGrupoTarifa or limit value yields 0. Example: MinimoMes 1500 with
        /// 15 days gives 1500 / 30 × 15 = 750.
        /// </summary>
        internal decimal ObtenerMinimoCotizacionCC(decimal diasCotizados)
        {
            decimal minimo = 0;

            if (TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                if (LimiteGrupoTarifa != null)
                {
                    if (LimiteGrupoTarifa.MinimoDia.HasValue)
                    {
                        minimo = LimiteGrupoTarifa.MinimoDia.Value * diasCotizados;
                    }
                }
            }
            else
            {
                if (LimiteGrupoTarifa != null)
                {
                    if (LimiteGrupoTarifa.MinimoMes.HasValue)
                    {
                        minimo = (((LimiteGrupoTarifa.MinimoMes.Value / 30) * diasCotizados));
                    }
                }
            }

            return minimo.Redondear();
        }

        internal decimal ObtenerMinimoCotizacionCP(decimal diasCotizados, int? diasMes = null)
        {
            decimal minimo = 0;

            // An explicit diasMes overrides the DiasMes property as the month length.
            decimal diasCalcular = diasMes.HasValue ? diasMes.Value : DiasMes;

            // In Diario mode a full month gets the whole monthly minimum; a shorter month such as
            // February prorates over its own length and 30 or more days prorate over 30. With a
            // monthly minimum of 1200, February with 14 of 28 days gives 1200 / 28 × 14 = 600, and
            // 15 days of a 31-day month gives 1200 / 30 × 15 = 600.
            if (TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                if (diasCotizados == diasCalcular)
                {
                    minimo = Tarifa.ObtenerMinimoMensualDeMinimos();
                }
                else
                {
                    if (diasCalcular < 30)
                    {
                        minimo = (Tarifa.ObtenerMinimoMensualDeMinimos() / diasCalcular)
                            * diasCotizados;
                    }
                    else
                    {
                        minimo = (Tarifa.ObtenerMinimoMensualDeMinimos() / 30)
                            * diasCotizados;
                    }
                }

            }
            else
            {
                // Non-daily calculations always prorate over 30 days, whatever the month length.
                minimo = (Tarifa.ObtenerMinimoMensualDeMinimos() / 30)
                            * diasCotizados;
            }
            return minimo.Redondear();
        }

        /// <summary>
        /// Unlike the minimum, this dereferences LimiteGrupoTarifa without a null check, so it must
        /// be set before calling.
        /// </summary>
        internal decimal ObtenerMaximoCotizacionCC(decimal diasCotizados)
        {
            decimal maximo = 0;

            if (TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                if (LimiteGrupoTarifa.MaximoDia.HasValue)
                {
                    // MaximoDia × days is capped at MaximoMes, then cut further so that it plus
                    // the ERE base and the IT base for all days does not pass MaximoMes. Example:
                    // MaximoMes 4000, MaximoDia 140 and 20 days give 2800; with ERE 1000 and IT
                    // 500 the total 4300 exceeds 4000, so the maximum becomes 4000 − 1500 = 2500.
                    maximo = LimiteGrupoTarifa.MaximoDia.Value * diasCotizados;

                    if (LimiteGrupoTarifa.MaximoMes.HasValue)
                    {
                        if (maximo > LimiteGrupoTarifa.MaximoMes.Value)
                        {
                            maximo = LimiteGrupoTarifa.MaximoMes.Value;
                        }
                    }

                    var importeAcumulado = maximo + BCCDiasEre + (CalculoPrestacionesIT != null ? CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias : 0);
                    if (LimiteGrupoTarifa.MaximoMes.HasValue)
                    {
                        if (importeAcumulado > LimiteGrupoTarifa.MaximoMes.Value)
                        {
                            // No lower bound is applied, so ERE and IT bases that together exceed
                            // MaximoMes make the result negative.
                            maximo = LimiteGrupoTarifa.MaximoMes.Value - (BCCDiasEre + (CalculoPrestacionesIT != null ? CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias : 0));
                        }
                    }
                }
            }
            else
            {
                if (LimiteGrupoTarifa.MaximoMes.HasValue)
                {
                    // Non-daily calculations prorate MaximoMes over 30 days and apply no ERE or IT
                    // deduction.
                    maximo = (((LimiteGrupoTarifa.MaximoMes.Value / 30) * diasCotizados));
                }
            }

            return maximo.Redondear();
        }

        internal decimal ObtenerMaximoCotizacionCP(decimal diasCotizados)
        {
            decimal maximo = 0;

            // Prorates the monthly BAT limit over 30 days; a full February gets the whole limit
            // instead, because 28/30 would otherwise give less than a full month.
            maximo = ((PorcentajesCotizacion.LimiteMaximoMensualBAT / 30) * diasCotizados);

            if (FechaInicio.Month == 2 && DiasMes == diasCotizados)
            {
                maximo = PorcentajesCotizacion.LimiteMaximoMensualBAT;
            }

            if (TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                if (maximo > PorcentajesCotizacion.LimiteMaximoMensualBAT)
                {
                    maximo = PorcentajesCotizacion.LimiteMaximoMensualBAT;
                }
                // The total with the ERE and IT bases is compared against
                // LimiteGrupoTarifa.MaximoMes, whose Value throws if it has none, while the
                // reduction is taken from LimiteMaximoMensualBAT.
                var importeAcumulado = maximo + BCPDiasEre + (CalculoPrestacionesIT != null ? CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias : 0);

                if (importeAcumulado > LimiteGrupoTarifa.MaximoMes.Value)
                {
                    maximo = PorcentajesCotizacion.LimiteMaximoMensualBAT - (BCPDiasEre + (CalculoPrestacionesIT != null ? CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias : 0));
                }
            }

            return maximo.Redondear();
        }
        /// <summary>
        /// Mirrors ObtenerMaximoCotizacionCC without subtracting the ERE and IT bases, so the daily
        /// result is only capped at MaximoMes.
        /// </summary>
        internal decimal ObtenerMaximoCotizacionCCVacaciones(decimal diasCotizados)
        {
            decimal maximo = 0;

            if (TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                if (LimiteGrupoTarifa.MaximoDia.HasValue)
                {
                    maximo = LimiteGrupoTarifa.MaximoDia.Value * diasCotizados;

                    if (LimiteGrupoTarifa.MaximoMes.HasValue)
                    {
                        if (maximo > LimiteGrupoTarifa.MaximoMes.Value)
                        {
                            maximo = LimiteGrupoTarifa.MaximoMes.Value;
                        }
                    }

                    var importeAcumulado = maximo;
                    if (LimiteGrupoTarifa.MaximoMes.HasValue)
                    {
                        if (importeAcumulado > LimiteGrupoTarifa.MaximoMes.Value)
                        {
                            maximo = LimiteGrupoTarifa.MaximoMes.Value;
                        }
                    }
                }
            }
            else
            {
                if (LimiteGrupoTarifa.MaximoMes.HasValue)
                {
                    maximo = (((LimiteGrupoTarifa.MaximoMes.Value / 30) * diasCotizados));
                }
            }

            return maximo.Redondear();
        }

        /// <summary>
        /// Mirrors ObtenerMaximoCotizacionCP without the ERE and IT deductions; in Diario mode a
        /// value above the group's MaximoMes is set to LimiteMaximoMensualBAT, and MaximoMes must
        /// have a value.
        /// </summary>
        internal decimal ObtenerMaximoCotizacionCPVacaciones(decimal diasCotizados)
        {
            decimal maximo = 0;

            maximo = ((PorcentajesCotizacion.LimiteMaximoMensualBAT / 30) * diasCotizados);

            if (FechaInicio.Month == 2 && DiasMes == diasCotizados)
            {
                maximo = PorcentajesCotizacion.LimiteMaximoMensualBAT;
            }

            if (TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                if (maximo > PorcentajesCotizacion.LimiteMaximoMensualBAT)
                {
                    maximo = PorcentajesCotizacion.LimiteMaximoMensualBAT;
                }
                if (maximo > LimiteGrupoTarifa.MaximoMes.Value)
                {
                    maximo = PorcentajesCotizacion.LimiteMaximoMensualBAT;
                }
            }

            return maximo.Redondear();
        }

        /// <summary>
        /// Overridable hook returning the CC maximum, ERE and IT deductions included.
        /// </summary>
        public virtual decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            return ObtenerMaximoCotizacionCC(diasCotizadosAlta);
        }

        /// <summary>
        /// Overridable hook returning the CP maximum, ERE and IT deductions included.
        /// </summary>
        public virtual decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            return ObtenerMaximoCotizacionCP(diasCotizadosAlta);
        }

        /// <summary>
        /// Picks one of three counts: the workday-distribution days, the real-days or
        /// unpaid-practice days from the variation (0 when it or its Dias is missing), or the days
        /// of alta in the period, which may then be padded so a full month counts as 30.
        /// </summary>
        public decimal ObtenerDiasActivos(DateTime fechaInicio, DateTime fechaFin, bool esPagaExtra = false, bool esGarantia = false)
        {
            decimal dias_Activos = 0;
            if (AplicaCalculoImporteMensualDistribucionJornada())
            {
                dias_Activos = ObtenerDiasConDistribucionJornada(fechaInicio, fechaFin);
            }
            else if (EsCalculoCotizacionJornadasReales || AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (VariacionDiasJornadasRealesPracticas != null && VariacionDiasJornadasRealesPracticas.Dias != null)
                {
                    dias_Activos = Ficha.DiasAltaEnElPeriodoConJornadaRealPracticas(fechaInicio, fechaFin, VariacionDiasJornadasRealesPracticas.Dias);
                }
            }
            else
            {
                dias_Activos = Ficha.DiasAltaEnElPeriodo(fechaInicio, fechaFin, TipoCalculoNomina);
                // Padding adds 30 minus the length of fechaInicio's month: a 31-day month loses 1,
                // a 28-day February gains 2, a 29-day one gains 1, and 30-day months are
                // unchanged, so a full February of 28 alta days becomes 30.
                if (AplicaNormaAjusteA30Dias && !esGarantia)
                {
                    //Si no acaban de quedarse activos y entre los días dados de alta están el día 31 o el 28 o el 29 del mes febrero.
                    if (AjustarPeriodo())
                    {
                        if (!esPagaExtra)
                        {
                            // && binds tighter than ||, so this reads (agrarian and not real-days)
                            // or part-time; those cases are padded only when BuscarPeriodoAAjustar
                            // finds a period and the worker is not a part-timer with IT variations
                            // whose DiasBajaCotizadosIT differs from the month's length. Extra-pay
                            // calculations are always padded.
                            if (EsCalculoNominaRegimenAgrario && !EsCalculoCotizacionJornadasReales || this.Ficha.EsCalculoTiempoParcial)
                            {
                                if (!(BuscarPeriodoAAjustar() == null
                                    || (Ficha.EsCalculoTiempoParcial && variaciones != null
                                    && variaciones.OfType<VariacionPeriodoIT>().Any()
                                    && DiasBajaCotizadosIT != DateTime.DaysInMonth(FechaInicio.Year, FechaInicio.Month))))
                                    dias_Activos += 30 - fechaInicio.EndOfMonth().Day;
                            }
                            else
                                dias_Activos += 30 - fechaInicio.EndOfMonth().Day;
                        }
                        else
                            dias_Activos += 30 - fechaInicio.EndOfMonth().Day;
                    }
                }
            }

            return dias_Activos;
        }

        /// <summary>
        /// Same structure as ObtenerDiasActivos, but padding is gated by a Mensual calculation and
        /// AjustarPeriodoDevengo, and a non-agrarian part-timer falls to the unconditional padding
        /// branch.
        /// </summary>
        public decimal ObtenerDiasActivosParaDevengo(DateTime fechaInicio, DateTime fechaFin, bool esPagaExtra = false, bool esGarantia = false)
        {
            decimal dias_Activos = 0;
            if (AplicaCalculoImporteMensualDistribucionJornada())
            {
                dias_Activos = ObtenerDiasConDistribucionJornada(fechaInicio, fechaFin);
            }
            else if (EsCalculoCotizacionJornadasReales || AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (VariacionDiasJornadasRealesPracticas != null && VariacionDiasJornadasRealesPracticas.Dias != null)
                {
                    dias_Activos = Ficha.DiasAltaEnElPeriodoConJornadaRealPracticas(fechaInicio, fechaFin, VariacionDiasJornadasRealesPracticas.Dias);
                }
            }
            else
            {
                dias_Activos = Ficha.DiasAltaEnElPeriodo(fechaInicio, fechaFin, TipoCalculoNomina);
                if (TipoCalculoNomina == TipoCalculoNominaEnum.Mensual && !esGarantia)
                {
                    //Si no acaban de quedarse activos y entre los días dados de alta están el día 31 o el 28 o el 29 del mes febrero.
                    if (AjustarPeriodoDevengo())
                    {
                        if (!esPagaExtra)
                        {
                            if (EsCalculoNominaRegimenAgrario && !EsCalculoCotizacionJornadasReales)
                            {
                                if (BuscarPeriodoAAjustar() != null)
                                {
                                    // Pads unless the worker is part-time with IT variations whose
                                    // DiasBajaCotizadosIT differs from the month's length.
                                    if (!Ficha.EsCalculoTiempoParcial || variaciones == null || !variaciones.OfType<VariacionPeriodoIT>().Any() || DiasBajaCotizadosIT
                                        == DateTime.DaysInMonth(FechaInicio.Year, FechaInicio.Month))
                                        dias_Activos += 30 - fechaInicio.EndOfMonth().Day;
                                }
                            }
                            else
                                dias_Activos += 30 - fechaInicio.EndOfMonth().Day;
                        }
                        else
                            dias_Activos += 30 - fechaInicio.EndOfMonth().Day;
                    }
                }
            }
            return dias_Activos;
        }

        /// <summary>
        /// Converts the day count from Ficha to decimal for the month of FechaInicio under the
        /// current calculation type.
        /// </summary>
        public virtual decimal ObtenerDiasMes()
        {
            return (decimal)Ficha.ObtenerDiasDelMes(FechaInicio, TipoCalculoNomina, true);
        }

        /// <summary>
        /// Defaults worked days to the DiasActivos property; subclasses may override.
        /// </summary>
        protected virtual decimal ObtenerDiasTrabajados()
        {
            return DiasActivos;
        }
        /// <summary>
        /// Starts from the active days, optionally pads to 30 or replaces them with natural days,
        /// subtracts leave days and adjusted ERE days, and never returns less than zero.
        /// </summary>
        public virtual decimal ObtenerDiasDevengados(decimal dias_Activos)
        {
            decimal dias_Devengados = 0;

            decimal diasDevengados = dias_Activos;
            // Pads only when the active days equal FechaInicio.TotalDays(FechaFin); example: 31
            // active days in a 31-day month become 30.
            if ( AplicaNormaAjusteA30Dias && AplicaTrabajadorMensualAltaMes31Dias() && FechaInicio.TotalDays(FechaFin) == dias_Activos)
            {
                diasDevengados += 30 - FechaInicio.EndOfMonth().Day;
            }

            // When this applies, the natural day count between FechaInicio and FechaFin overwrites
            // any padding just added.
            if (AplicaTrabajadorMensualCalculoDevengoDiasNaturalesMenosDiasIT_ERE())
            {
                diasDevengados = DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas (FechaInicio, FechaFin);
            }

            decimal diasDevengadosERE = 0;
            if (AplicaTrabajadorMensualCalculoDevengoDiasActivosMensoDiasEREAjustado())
            {
                diasDevengadosERE = this.DiasAjustadosEnEre;
            }

            if (FechaInicio.Month == 2)
            {
                // Writes the DiasBajaDevengados property itself, so a full-February leave in
                // Mensual mode stays recorded as 30 for later readers; with 28 active days padded
                // to 30 the result is 30 − 30 = 0.
                if (DiasBajaDevengados == FechaInicio.EndOfMonth().Day &&
                    TipoCalculoNomina == TipoCalculoNominaEnum.Mensual)
                    DiasBajaDevengados = 30;
            }

            // Example: 31 active days padded to 30, 5 leave days and no ERE days give 25.
            dias_Devengados = (diasDevengados) - DiasBajaDevengados - diasDevengadosERE;

            if (dias_Devengados < 0)
                return 0;

            return dias_Devengados;
        }

        /// <summary>
        /// Builds a multi-line text from many computed properties, joined with a fixed "\n";
        /// CalculoPagasExtra is dereferenced, so a null value throws NullReferenceException.
        /// </summary>
        public override string ToString()
        {
            const string NuevaLinea = "\n";

            var texto = "class: " + GetType().Name + NuevaLinea;
            texto += "DiasActivos: " + DiasActivos + NuevaLinea;
            texto += "DiasTrabajados: " + DiasTrabajados + NuevaLinea;
            texto += "DiasDevengados: " + DiasDevengados + NuevaLinea;
            texto += "DiasCotizados: " + DiasCotizados + NuevaLinea;
            texto += "DiasMes: " + DiasMes + NuevaLinea;
            texto += "DiasDescanso: " + DiasDescanso + NuevaLinea;
            texto += "TotalDomingos: " + TotalDomingos + NuevaLinea;
            texto += "TotalFestivos: " + TotalFestivos + NuevaLinea;
            texto += "DiasLunesAViernes: " + DiasLunesAViernes + NuevaLinea;
            texto += "DiasLunesASabado: " + DiasLunesASabado + NuevaLinea;
            texto += "HorasTrabajadas: " + HorasTrabajadas + NuevaLinea;
            texto += "HorasComplementarias: " + HorasComplementariasTotal + NuevaLinea;
            texto += "HorasCotizadas: " + HorasCotizadas + NuevaLinea;
            texto += "CalculoPagasExtra.ImporteProrrata: " + CalculoPagasExtra.ImporteProrrata + NuevaLinea;
            texto += "CalculoPagasExtra.ImportePagasNoDistribuidas: " + CalculoPagasExtra.ImportePagasNoDistribuidas + NuevaLinea;
            texto += "CalculoPagasExtra.ImportePagasDistribuidas: " + ImportePagasDistribuidas + NuevaLinea;
            texto += "BC: " + BC + NuevaLinea;
            texto += "BCC: " + BCC + NuevaLinea;
            texto += "BCCNormalizada: " + BCCNormalizada + NuevaLinea;
            texto += "BCP: " + BCP + NuevaLinea;
            texto += "BCPNormalizada: " + BCPNormalizada + NuevaLinea;
            texto += "ImporteIrpf: " + ImporteIrpf + NuevaLinea;

            return texto;
        }


    }
}
