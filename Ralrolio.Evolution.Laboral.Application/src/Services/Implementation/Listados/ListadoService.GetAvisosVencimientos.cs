/*
 * Builds one month's notice listing for a work centre. It loads every worker with a ficha in that
 * centre and keeps the fichas that overlap the month. For each worker's highest-numbered ficha it
 * emits one row per enabled check: contract or extension expiry, bonus expiry, bonus suspension
 * end, category change, seniority step, birthday and age threshold. Agreement revision and expiry
 * rows for the centre are added after all worker rows. One counter numbers every row in creation
 * order, and only the first row of each worker carries the worker label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Returns worker rows first and agreement rows after them. The list is empty when no flag
        /// is set or nothing falls in the month. mayoresDeValue is read only when mayoresDe is set.
        /// Most checks compare only periodo's month and year, but the age check compares against
        /// periodo itself.
        /// </summary>
        public IList<AvisosVencimientosListadoDto> GetAvisosVencimientos(CentroListadoDto centro, DateTime periodo, bool vencimientosContrato, bool vencimientosBonificaciones, bool finSuspensionBonificaciones, bool cambiosCategoria, bool cambiosAntiguedad, bool cumpleanios, bool mayoresDe, int mayoresDeValue, bool fechaCaducidadConvenio, bool fechaRevisionConvenio)
        {
            // Every row created below goes into this list in creation order, which is the order
            // returned.
            var result = new List<AvisosVencimientosListadoDto>();
            
            // The month window runs from the first day at start of day to the last day at end of
            // day. For periodo 15/02/2024, adding one month to 01/02/2024 and stepping back one
            // day gives 29/02/2024.
            var fechaInicio = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
            var fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();

            // A worker qualifies when any of its fichas points at the requested centre. The ficha
            // filter in the projection below tests dates only, so a qualifying worker's fichas are
            // kept by date whatever centre they belong to.
            var trabajadoresConFichaEnCentro = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>()
                .Where(trabajador => trabajador.Fichas.Count(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == centro.Id) > 0);

            // ToList materialises this projection before the loop, so everything below works on
            // in-memory data. A ficha is kept when its contract overlaps the month, and a missing
            // alta or baja counts as open-ended. For February 2024, a ficha with alta 10/03/2024
            // is dropped, and so is one with baja 31/01/2024.
            var queryResult = trabajadoresConFichaEnCentro.Select(t =>
                new
                {
                    t.Nombre,
                    t.Apellido,
                    t.SegundoApellido,
                    t.CodigoTrabajador,
                    t.FechaNacimiento,
                    Fichas = t.Fichas.Where(ficha => (!ficha.DatosContrato.FechaAlta.HasValue || ficha.DatosContrato.FechaAlta <= fechaFin) && (!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja >= fechaInicio)).OrderBy(f => f.Numero)
                        .Select(f => new
                        {
                            DatosContratoFechaPrimerVencimientoContrato = f.DatosContrato.FechaPrimerVencimientoContrato,
                            f.Numero,
                            f.DatosAntiguedad,
                            DatosContratoFechaAlta = f.DatosContrato.FechaAlta,
                            DatosContratoFechaBaja = f.DatosContrato.FechaBaja,
                            DatosContratoFechaAntiguedad = f.DatosContrato.FechaAntiguedad,
                            DatosContratoFechaCambioCategoria = f.DatosContrato.FechaCambioCategoria,
                            DatosContratoHistoricoDeProrrogas = f.DatosContrato.HistoricoDeProrrogas.OrderBy(x => x.Inicio).Select(h => new { h.Vencimiento }),
                            DatosContratoBonificaciones = f.DatosContrato.Bonificaciones.OrderBy(b => b.FechaConcesion).Select(b => new { b.FechaVencimiento, b.FinSuspension })
                        })
                }).ToList();

            // Shared row counter: every worker and agreement row takes ++id, so ids start at 1 and
            // rise by one across the whole result.
            var id = 0;

            // Empresa falls back to an empty string. Centro always contains the " - " separator,
            // so a centre with neither code nor name shows just " - ".
            var empresaDesc = string.Format("{0}", (!string.IsNullOrEmpty(centro.NombreEmpresa) ? centro.NombreEmpresa : string.Empty));
            var centroDesc = string.Format("{0} - {1}", (!string.IsNullOrEmpty(centro.CodigoCentro) ? centro.CodigoCentro : string.Empty),
                (!string.IsNullOrEmpty(centro.NombreCentro) ? centro.NombreCentro : string.Empty));

            foreach (var queryResultItem in queryResult)
            {
                // Reset for each worker. The first row emitted for the worker sets it and gets the
                // "code - full name" label; later rows for the same worker leave Trabajador unset.
                var trabajadorYaAgregado = false;
                // The three name parts are joined with single spaces, so a missing second surname
                // leaves a trailing space.
                var trabajadorDesc = string.Format("{0} {1} {2}", queryResultItem.Nombre, queryResultItem.Apellido,
                    queryResultItem.SegundoApellido);

                // Only the highest-numbered ficha among those overlapping the month is examined. A
                // worker with no overlapping ficha produces no rows at all.
                var ultimaFicha = queryResultItem.Fichas.OrderBy(x => x.Numero).LastOrDefault();
                if (ultimaFicha != null)
                {
                    #region Vencimientos Contrato

                    // Contract expiry reports either the first expiry date, when the ficha has no
                    // extensions, or the last extension's expiry. Because the two conditions
                    // exclude each other, at most one of them fires.
                    if (vencimientosContrato)
                    {
                        // Only month and year are compared. Example: a first expiry of 20/02/2024
                        // with an empty extension history gives a row dated 20/02/2024 for periodo
                        // February 2024.
                        if (ultimaFicha.DatosContratoFechaPrimerVencimientoContrato.HasValue &&
                            ultimaFicha.DatosContratoFechaPrimerVencimientoContrato.Value.Month == periodo.Month &&
                            ultimaFicha.DatosContratoFechaPrimerVencimientoContrato.Value.Year == periodo.Year && (ultimaFicha.DatosContratoHistoricoDeProrrogas == null||ultimaFicha.DatosContratoHistoricoDeProrrogas.Count()==0))
                        {
                            // Worker rows use an empty translation prefix. FechaAlta and FechaBaja
                            // show dd/MM/yyyy, or an empty string when the contract date is
                            // missing, and the same pattern repeats in every worker row below.
                            var avisoVto = new AvisosVencimientosListadoDto("")
                            {
                                Ficha = ultimaFicha.Numero.ToString(),
                                FechaAlta = ultimaFicha.DatosContratoFechaAlta != null
                                    ? ultimaFicha.DatosContratoFechaAlta.Value.ToString("dd/MM/yyyy")
                                    : string.Empty,
                                FechaBaja = ultimaFicha.DatosContratoFechaBaja != null
                                    ? ultimaFicha.DatosContratoFechaBaja.Value.ToString("dd/MM/yyyy")
                                    : string.Empty,
                                FechaAvisoVencimiento = ultimaFicha.DatosContratoFechaPrimerVencimientoContrato.Value.ToString("dd/MM/yyyy"),
                                AvisoVencimiento = ResourceProviderFactory.TranslateLabel("AvisoVencimientoContrato"),
                                Id = ++id,
                                Centro = centroDesc,
                                Empresa = empresaDesc
                            };

                            // The same guard repeats in every block. The block order (contract,
                            // bonuses, suspension end, category, seniority, birthday, age)
                            // therefore decides which row carries the worker label.
                            if (!trabajadorYaAgregado)
                            {
                                trabajadorYaAgregado = true;
                                avisoVto.Trabajador = string.Format("{0} - {1}",
                                    queryResultItem.CodigoTrabajador, trabajadorDesc);
                            }

                            // Rows are appended as soon as they are built, so the checks' order is
                            // the order the rows have in the result.
                            result.Add(avisoVto);
                        }
                        // This runs independently of the previous condition, which requires an
                        // empty history, so the two never both produce a row for one ficha.
                        if (ultimaFicha.DatosContratoHistoricoDeProrrogas != null &&
                            ultimaFicha.DatosContratoHistoricoDeProrrogas.Count() > 0)
                        {
                            // The history was ordered by Inicio in the projection, so this is the
                            // extension with the latest start. Earlier extensions that expire in
                            // the month are not reported.
                            var ultimaProrroga=ultimaFicha.DatosContratoHistoricoDeProrrogas.LastOrDefault();
                            if (ultimaProrroga.Vencimiento.HasValue
                                && ultimaProrroga.Vencimiento.Value.Month == periodo.Month 
                                && ultimaProrroga.Vencimiento.Value.Year == periodo.Year)
                            {
                                var avisoVto = new AvisosVencimientosListadoDto("")
                                {
                                    Ficha = ultimaFicha.Numero.ToString(),
                                    FechaAlta = ultimaFicha.DatosContratoFechaAlta != null
                                        ? ultimaFicha.DatosContratoFechaAlta.Value.ToString("dd/MM/yyyy")
                                        : string.Empty,
                                    FechaBaja = ultimaFicha.DatosContratoFechaBaja != null
                                        ? ultimaFicha.DatosContratoFechaBaja.Value.ToString("dd/MM/yyyy")
                                        : string.Empty,
                                    FechaAvisoVencimiento = ultimaProrroga.Vencimiento.Value.ToString("dd/MM/yyyy"),
                                    AvisoVencimiento = ResourceProviderFactory.TranslateLabel("AvisoVencimientoContrato"),
                                    Id = ++id,
                                    Centro = centroDesc,
                                    Empresa = empresaDesc
                                };

                                if (!trabajadorYaAgregado)
                                {
                                    trabajadorYaAgregado = true;
                                    avisoVto.Trabajador = string.Format("{0} - {1}",
                                        queryResultItem.CodigoTrabajador, trabajadorDesc);
                                }

                                result.Add(avisoVto);
                            }
                        }

                    }

                    #endregion

                    #region Vencimientos Bonificaciones concedidas

                    if (vencimientosBonificaciones)
                    {
                        // Each concession is tested on its own, so one ficha can yield several
                        // bonus rows in a month, listed in concession-date order.
                        foreach (var bonificacionConcedida in ultimaFicha.DatosContratoBonificaciones)
                        {
                            if (bonificacionConcedida.FechaVencimiento.HasValue &&
                                bonificacionConcedida.FechaVencimiento.Value.Month == periodo.Month &&
                                bonificacionConcedida.FechaVencimiento.Value.Year == periodo.Year)
                            {
                                var avisoVto = new AvisosVencimientosListadoDto("")
                                {
                                    Ficha = ultimaFicha.Numero.ToString(),
                                    FechaAlta = ultimaFicha.DatosContratoFechaAlta != null
                                        ? ultimaFicha.DatosContratoFechaAlta.Value.ToString("dd/MM/yyyy")
                                        : string.Empty,
                                    FechaBaja = ultimaFicha.DatosContratoFechaBaja != null
                                        ? ultimaFicha.DatosContratoFechaBaja.Value.ToString("dd/MM/yyyy")
                                        : string.Empty,
                                    FechaAvisoVencimiento = bonificacionConcedida.FechaVencimiento.Value.ToString("dd/MM/yyyy"),
                                    AvisoVencimiento = ResourceProviderFactory.TranslateLabel("AvisoVencimientoBonificacion"),
                                    Id = ++id,
                                    Centro = centroDesc,
                                    Empresa = empresaDesc
                                };

                                if (!trabajadorYaAgregado)
                                {
                                    trabajadorYaAgregado = true;
                                    avisoVto.Trabajador = string.Format("{0} - {1}",
                                        queryResultItem.CodigoTrabajador, trabajadorDesc);
                                }

                                result.Add(avisoVto);
                            }
                        }
                    }

                    #endregion
                    #region Fin suspensión Bonificaciones concedidas

                    // Walks the same concession list but tests FinSuspension, so one concession
                    // can produce both an expiry row and a suspension-end row.
                    if (finSuspensionBonificaciones)
                    {
                        foreach (var bonificacionConcedida in ultimaFicha.DatosContratoBonificaciones)
                        {
                            if (bonificacionConcedida.FinSuspension.HasValue &&
                                bonificacionConcedida.FinSuspension.Value.Month == periodo.Month &&
                                bonificacionConcedida.FinSuspension.Value.Year == periodo.Year)
                            {
                                var avisoVto = new AvisosVencimientosListadoDto("")
                                {
                                    Ficha = ultimaFicha.Numero.ToString(),
                                    FechaAlta = ultimaFicha.DatosContratoFechaAlta != null
                                        ? ultimaFicha.DatosContratoFechaAlta.Value.ToString("dd/MM/yyyy")
                                        : string.Empty,
                                    FechaBaja = ultimaFicha.DatosContratoFechaBaja != null
                                        ? ultimaFicha.DatosContratoFechaBaja.Value.ToString("dd/MM/yyyy")
                                        : string.Empty,
                                    FechaAvisoVencimiento = bonificacionConcedida.FinSuspension.Value.ToString("dd/MM/yyyy"),
                                    AvisoVencimiento = ResourceProviderFactory.TranslateLabel("AvisoFinSuspensionBonificacion"),
                                    Id = ++id,
                                    Centro = centroDesc,
                                    Empresa = empresaDesc
                                };

                                if (!trabajadorYaAgregado)
                                {
                                    trabajadorYaAgregado = true;
                                    avisoVto.Trabajador = string.Format("{0} - {1}",
                                        queryResultItem.CodigoTrabajador, trabajadorDesc);
                                }

                                result.Add(avisoVto);
                            }
                        }
                    }

                    #endregion
                    #region Cambio Categoria
                    // Category change yields at most one row per ficha.
                    if (cambiosCategoria)
                    {
                        // vtoAntiguedad holds the ficha's category-change date here and is
                        // compared by month and year only.
                        var vtoAntiguedad = ultimaFicha.DatosContratoFechaCambioCategoria;
                        if (vtoAntiguedad.HasValue &&
                            vtoAntiguedad.Value.Month == periodo.Month &&
                            vtoAntiguedad.Value.Year == periodo.Year)
                        {
                            var avisoVto = new AvisosVencimientosListadoDto("")
                            {
                                Ficha = ultimaFicha.Numero.ToString(),
                                FechaAlta = ultimaFicha.DatosContratoFechaAlta != null
                                    ? ultimaFicha.DatosContratoFechaAlta.Value.ToString("dd/MM/yyyy")
                                    : string.Empty,
                                FechaBaja = ultimaFicha.DatosContratoFechaBaja != null
                                    ? ultimaFicha.DatosContratoFechaBaja.Value.ToString("dd/MM/yyyy")
                                    : string.Empty,
                                FechaAvisoVencimiento = vtoAntiguedad.Value.ToString("dd/MM/yyyy"),
                                AvisoVencimiento = ResourceProviderFactory.TranslateLabel("AvisoCambioCategoria"),
                                Id = ++id,
                                Centro = centroDesc,
                                Empresa = empresaDesc
                            };

                            if (!trabajadorYaAgregado)
                            {
                                trabajadorYaAgregado = true;
                                avisoVto.Trabajador = string.Format("{0} - {1}",
                                    queryResultItem.CodigoTrabajador, trabajadorDesc);
                            }

                            result.Add(avisoVto);
                        }
                    }
                    #endregion
                    #region Cambio de Antigüedad

                    // Seniority yields at most one row per ficha, however many lines report a
                    // change.
                    if (cambiosAntiguedad)
                    {
                        //Cambios de trienios por convenio
                        var sistemaCambioAntiguedad = new AntiguedadHelper(RepositoryFactory);

                        // The seniority date falls back to the contract start date when the ficha
                        // has none.
                        var fAntiguedadFicha = ultimaFicha.DatosContratoFechaAntiguedad;
                        if (!fAntiguedadFicha.HasValue)
                            fAntiguedadFicha = ultimaFicha.DatosContratoFechaAlta;
                        var tocaCambioAntiguedad = false;
                        // Without seniority data, lines or a change period, no line is tested and
                        // no seniority row is produced.
                        if (ultimaFicha.DatosAntiguedad != null && 
                            ultimaFicha.DatosAntiguedad.Lineas != null && 
                            ultimaFicha.DatosAntiguedad.PeriodoCambioAntiguedad != null)
                        {
                            // dateAntiguedad is a running start date. Each line is tested from it,
                            // then it is replaced with what anyadirAntiguedad returns for that
                            // line's period type and count. Later lines are therefore evaluated
                            // from a start that earlier lines have moved.
                            var dateAntiguedad = fAntiguedadFicha;
                            foreach (var lineaAntiguedad in ultimaFicha.DatosAntiguedad.Lineas)
                            {
                                // Lines without a period type are never tested. AntiguedadHelper
                                // decides whether this line's step lands in periodo.
                                if (lineaAntiguedad.TipoPeriodoAntiguedad.HasValue &&
                                    sistemaCambioAntiguedad.TocaCambioAntiguedad(ultimaFicha.DatosAntiguedad,
                                        dateAntiguedad,
                                        periodo,
                                        lineaAntiguedad.NumeroPeriodos,
                                        lineaAntiguedad.TipoPeriodoAntiguedad.Value))
                                {
                                    tocaCambioAntiguedad = true;
                                }
                                // Lines without a period type also leave the running date
                                // unchanged.
                                if (lineaAntiguedad != null && lineaAntiguedad.TipoPeriodoAntiguedad != null)
                                    dateAntiguedad = anyadirAntiguedad(dateAntiguedad, lineaAntiguedad.TipoPeriodoAntiguedad.Value, lineaAntiguedad.NumeroPeriodos);
                            }
                        }

                        // A row is built only if at least one line matched.
                        if (tocaCambioAntiguedad)
                        {
                            // The notice date keeps the seniority day, capped at the month's
                            // length. Example: seniority 31/01/2010 with periodo February 2024
                            // gives 29/02/2024.
                            var fechaCambioAntiguedad = new DateTime(periodo.Year, periodo.Month, Math.Min(fAntiguedadFicha.Value.Day, DateTime.DaysInMonth(periodo.Year, periodo.Month)));
                            // The years shown are a plain year difference, for example 2024 - 2010
                            // = 14, whatever the day or month.
                            var years = periodo.Year - fAntiguedadFicha.Value.Year;
                            // The AvisoCambioAntiguedad label is used as a format string that
                            // receives the years.
                            var avisoVto = new AvisosVencimientosListadoDto("")
                            {
                                Ficha = ultimaFicha.Numero.ToString(),
                                FechaAlta = ultimaFicha.DatosContratoFechaAlta != null
                                    ? ultimaFicha.DatosContratoFechaAlta.Value.ToString("dd/MM/yyyy")
                                    : string.Empty,
                                FechaBaja = ultimaFicha.DatosContratoFechaBaja != null
                                    ? ultimaFicha.DatosContratoFechaBaja.Value.ToString("dd/MM/yyyy")
                                    : string.Empty,
                                FechaAvisoVencimiento = fechaCambioAntiguedad.ToString("dd/MM/yyyy"),
                                AvisoVencimiento = string.Format(ResourceProviderFactory.TranslateLabel("AvisoCambioAntiguedad"), years),
                                Id = ++id,
                                Centro = centroDesc,
                                Empresa = empresaDesc
                            };

                            if (!trabajadorYaAgregado)
                            {
                                trabajadorYaAgregado = true;
                                avisoVto.Trabajador = string.Format("{0} - {1}",
                                    queryResultItem.CodigoTrabajador, trabajadorDesc);
                            }

                            result.Add(avisoVto);
                        }

                    }

                    #endregion
                    #region Cumpleaños
                    
                    // Birthday rows compare only the birth month, so a worker is listed in that
                    // month every year.
                    if (cumpleanios)
                    {
                        var fechaNac = queryResultItem.FechaNacimiento;
                        if (fechaNac.HasValue && fechaNac.Value.Month == periodo.Month)
                        {

                            //Aviso cumpleaños (para el mes facilitado)
                            var fechaCumpleanios = DateTime.Now;
                            // A birth day that does not exist in periodo's year, such as 29
                            // February in a non-leap year, makes the constructor throw. The row
                            // then moves to the first of the next month, so a birth date of
                            // 29/02/2000 with periodo February 2023 gives 01/03/2023. Both
                            // branches replace the DateTime.Now start value.
                            try { fechaCumpleanios = new DateTime(periodo.Year, periodo.Month, fechaNac.Value.Day); }
                            catch (ArgumentOutOfRangeException) { fechaCumpleanios = new DateTime(periodo.Year, periodo.Month + 1, 1); }
                            // This is the age reached during periodo's year: born 1990 with
                            // periodo 2024 gives 34.
                            var years = periodo.Year - fechaNac.Value.Year;
                            // AvisoCumpleanios is used as a format string with the age as its
                            // argument.
                            var avisoCumple = new AvisosVencimientosListadoDto("")
                            {
                                Ficha = ultimaFicha.Numero.ToString(),
                                FechaAlta = ultimaFicha.DatosContratoFechaAlta != null
                                    ? ultimaFicha.DatosContratoFechaAlta.Value.ToString("dd/MM/yyyy")
                                    : string.Empty,
                                FechaBaja = ultimaFicha.DatosContratoFechaBaja != null
                                    ? ultimaFicha.DatosContratoFechaBaja.Value.ToString("dd/MM/yyyy")
                                    : string.Empty,
                                FechaAvisoVencimiento = fechaCumpleanios.ToString("dd/MM/yyyy"),
                                AvisoVencimiento = string.Format(ResourceProviderFactory.TranslateLabel("AvisoCumpleanios"), years),
                                Id = ++id,
                                Centro = centroDesc,
                                Empresa = empresaDesc
                            };

                            if (!trabajadorYaAgregado)
                            {
                                trabajadorYaAgregado = true;
                                avisoCumple.Trabajador = string.Format("{0} - {1}",
                                    queryResultItem.CodigoTrabajador, trabajadorDesc);
                            }

                            result.Add(avisoCumple);
                        }
                    }

                    #endregion
                    #region Mayores de

                    // Unlike the birthday check, this one runs for every worker with a birth date,
                    // whatever the birth month.
                    if (mayoresDe)
                    {
                        var fechaNac = queryResultItem.FechaNacimiento;

                        //usamos DaysInMonth y DaysInYear para no tener problemas en los aï¿½os bisiestos, o cuando el 
                        //periodo lo pone sobre febrero y la fecha de nacimiento es de 31, pero en febrero no hay
                        //dï¿½as superiores a 28 o 29 (Problemï¿½s).
                        if (fechaNac.HasValue)
                        {
                            //Aviso cumpleaños (para el mes facilitado)
                            var fechaCumpleanios = new DateTime(periodo.Year, periodo.Month, Math.Min(fechaNac.Value.Day, DateTime.DaysInMonth(periodo.Year, periodo.Month)));
                            // years starts as the plain year difference and is corrected on the
                            // next line.
                            var years = periodo.Year - fechaNac.Value.Year;

                            // Subtracts one when periodo, including its day and time, falls before
                            // this year's birthday. Example: born 15/06/1960 with periodo
                            // 01/03/2025 gives 65, then 64, because 15/06/2025 is later.
                            if (periodo < fechaNac.Value.AddYears(years)) years--;

                            // The threshold is inclusive, so with mayoresDeValue 65 a worker who
                            // is exactly 65 at periodo is listed and the 64-year-old above is not.
                            if (years >= mayoresDeValue)
                            {
                                // The row's date is this year's birthday in periodo's month, not
                                // the date the threshold was reached.
                                var avisoCumple = new AvisosVencimientosListadoDto("")
                                {
                                    Ficha = ultimaFicha.Numero.ToString(),
                                    FechaAlta = ultimaFicha.DatosContratoFechaAlta != null
                                        ? ultimaFicha.DatosContratoFechaAlta.Value.ToString("dd/MM/yyyy")
                                        : string.Empty,
                                    FechaBaja = ultimaFicha.DatosContratoFechaBaja != null
                                        ? ultimaFicha.DatosContratoFechaBaja.Value.ToString("dd/MM/yyyy")
                                        : string.Empty,
                                    FechaAvisoVencimiento = fechaCumpleanios.ToString("dd/MM/yyyy"),
                                    AvisoVencimiento = string.Format(ResourceProviderFactory.TranslateLabel("AvisoMayorDe"), years),
                                    Id = ++id,
                                    Centro = centroDesc,
                                    Empresa = empresaDesc
                                };

                                if (!trabajadorYaAgregado)
                                {
                                    trabajadorYaAgregado = true;
                                    avisoCumple.Trabajador = string.Format("{0} - {1}",
                                        queryResultItem.CodigoTrabajador, trabajadorDesc);
                                }

                                result.Add(avisoCumple);
                            }
                        }
                    }

                    #endregion
                }
            }

            #region Vencimientos Convenio
            // Agreement rows depend only on the centre and are added after every worker row,
            // continuing the same id sequence.
            if (fechaCaducidadConvenio || fechaRevisionConvenio)
            {
                // The centre entity is found by the Id of the centre passed in, and its agreements
                // are copied to a list that both loops below reuse.
                var centroConvenios = RepositoryFactory.GetAll<Domain.Entities.Empresas.Centro>()
                    .FirstOrDefault(x => x.Id == centro.Id).Convenios.ToList();
                // Revision rows are added before expiry rows, so an agreement with both dates in
                // the month appears twice, revision first.
                if (fechaRevisionConvenio)
                {
                    foreach (var convenio in centroConvenios)
                    {
                        if (convenio.FechaRevision.HasValue &&
                            convenio.FechaRevision.Value.Year == periodo.Year &&
                            convenio.FechaRevision.Value.Month == periodo.Month)
                        {
                            // Agreement rows use the "Convenio" prefix and put the agreement
                            // description in the Trabajador column. Ficha is empty and FechaAlta
                            // and FechaBaja stay unset.
                            var avisoConvenio = new AvisosVencimientosListadoDto("Convenio");
                            avisoConvenio.Trabajador = convenio.Descripcion;
                            avisoConvenio.Ficha = string.Empty;
                            avisoConvenio.FechaAvisoVencimiento = convenio.FechaRevision.Value.ToString("dd/MM/yyyy");
                            // The notice text is a fixed Spanish string built from the already
                            // formatted date, not a translated label.
                            avisoConvenio.AvisoVencimiento = string.Format("Fecha de revisión: {0}", avisoConvenio.FechaAvisoVencimiento);
                            avisoConvenio.Id = ++id;
                            avisoConvenio.Centro = centroDesc;
                            avisoConvenio.Empresa = empresaDesc;
                            result.Add(avisoConvenio);
                        }
                    }
                    
                }

                // Same month-and-year match as the revision loop, applied to FechaCaducidad.
                if (fechaCaducidadConvenio)
                {
                    foreach (var convenio in centroConvenios)
                    {
                        if (convenio.FechaCaducidad.HasValue &&
                            convenio.FechaCaducidad.Value.Year == periodo.Year &&
                            convenio.FechaCaducidad.Value.Month == periodo.Month)
                        {
                            // Same row shape as the revision rows; only the date and the fixed
                            // text differ.
                            var avisoConvenio = new AvisosVencimientosListadoDto("Convenio");
                            avisoConvenio.Trabajador = convenio.Descripcion;
                            avisoConvenio.Ficha = string.Empty;
                            avisoConvenio.FechaAvisoVencimiento = convenio.FechaCaducidad.Value.ToString("dd/MM/yyyy");
                            avisoConvenio.AvisoVencimiento = string.Format("Fecha de caducidad: {0}", avisoConvenio.FechaAvisoVencimiento);
                            avisoConvenio.Id = ++id;
                            avisoConvenio.Centro = centroDesc;
                            avisoConvenio.Empresa = empresaDesc;
                            result.Add(avisoConvenio);
                        }
                    }
                }
            }
            #endregion

            // Ids in the returned list are consecutive from 1 in list order.
            return result;
        }
    }
}
