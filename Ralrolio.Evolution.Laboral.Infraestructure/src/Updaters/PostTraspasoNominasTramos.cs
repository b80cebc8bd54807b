/*
 * Recomputes the quoted days (DiasCotizados) of payrolls whose total no longer equals Alta days
 * plus IT days, then spreads that total across the payroll's Tramos. Update calls
 * ArregloDiasCotizadosNominaYTramos, which filters the Nominas in the query and fixes each
 * payroll's total. It then copies Dias into DiasCotizados for every tramo and puts any remaining
 * difference on a single tramo. SetTipoTramo classifies one tramo from the payroll's
 * VariacionPeriodoIT entries and the IT window they define. A single SaveChanges commits the
 * changes.
 */
using System;
using System.Transactions;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Internal updater for payroll day counts; Update runs one pass over the affected Nominas.
    /// </summary>
    internal class PostTraspasoNominasTramos : IUpdater
    {
        #region Propiedades

        /// <summary>
        /// fecha en la que se ha actualizado por ultima vez los datos
        /// </summary>
        public DateTime UltimaActualizacion
        {
            // Same constant value on every read.
            get { return new DateTime(2020, 5, 12, 10, 0, 0); }
        }
        #endregion

        #region Implementacion Interfaces

        /// <summary>
        /// Metodo que realiza las acctualizaciones de la base de datos
        /// </summary>
        /// <param name="context"></param>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            ArregloDiasCotizadosNominaYTramos(context);
        }

        #endregion

        #region Metodos privados


        /// <summary>
        /// Actualización de los DiasCotizados en las Nominas y sus Tramos
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        private static void ArregloDiasCotizadosNominaYTramos<TContext>(TContext context)
            where TContext : DbContext
        {
            DbSet<Nomina> repo = context.Set<Nomina>();
            // The filter runs in the database and loads only payrolls with DiasCotizadosIT > 0
            // whose DiasCotizados differs from DiasCotizadosAlta + DiasCotizadosIT. Payrolls with
            // no IT days are left untouched even when their totals differ.
            IList<Nomina> nominas =
                repo.Where(x => x.DiasCotizados != (x.DiasCotizadosAlta + x.DiasCotizadosIT) &&
                                x.DiasCotizadosIT > 0).ToList();


            foreach (Nomina nomina in nominas)
            {
                // Example: Alta 20 and IT 10 set DiasCotizados to 30, whatever value was stored.
                nomina.DiasCotizados = nomina.DiasCotizadosAlta + nomina.DiasCotizadosIT;

                // Sums Dias over the L00 tramos, counting a null Dias as 0; this runs once per
                // payroll, before any tramo is modified.
                decimal diasCotizadosDesdobles = nomina.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00)
                    .Sum(x => x.Dias.HasValue
                        ? x.Dias.Value
                        : 0);

                // Iterates a snapshot sorted by FechaInicio; assignments to the tramos do not
                // change this list.
                foreach (Tramo tramo in nomina.Tramos.OrderBy(x=> x.FechaInicio).ToList())
                {
                    //El valor de los DiasCotizados es el de Dias en todos los tramos.
                    tramo.DiasCotizados = tramo.Dias;

                    // The value is the same on every iteration, because neither operand changes
                    // inside the loop. Example: a total of 30 with 28 L00 days gives 2. A total of
                    // 27 gives −1, which is applied too.
                    decimal diferencia = nomina.DiasCotizados - diasCotizadosDesdobles;

                    if (diferencia != 0 && tramo.TipoLiquidacion == TipoLiquidacionEnum.L00 &&
                        tramo.TipoTramo != TipoTramoEnum.NoCotizado)
                    {
                        // The target is the latest-starting tramo that is not NoCotizado, of any
                        // TipoLiquidacion. It is adjusted only if it is also the current L00
                        // tramo.
                        var ultimoTramoDesdoble =
                            nomina.Tramos
                                .OrderBy(x => x.FechaInicio)
                                .Where(x => x.TipoTramo != TipoTramoEnum.NoCotizado)
                                .LastOrDefault();

                        // This reference comparison matches only that single tramo, so the
                        // difference is applied once per payroll. Example: a last tramo with Dias
                        // 10 and a difference of 2 ends with DiasCotizados 12, DiasDeAjuste 2 and
                        // AjustadoA30Dias set to true.
                        if (ultimoTramoDesdoble != null && ultimoTramoDesdoble == tramo)
                        {
                            tramo.DiasCotizados = tramo.DiasCotizados + diferencia;
                            tramo.DiasDeAjuste = diferencia;
                            tramo.AjustadoA30Dias = true;
                        }
                    }
                }
            }

            // Runs even when no payroll matched; one call saves the totals and the tramo changes
            // together.
            context.SaveChanges();
        }

        /// <summary>
        /// Sets tramo.TipoTramo from the VariacionPeriodoIT entries whose FechaBajaInicial appears
        /// among ImportesPeriodoIT and whose Mes equals the payroll's start month. Each matching
        /// variation can overwrite the result of an earlier one, so the last applicable one wins.
        /// </summary>
        private static void SetTipoTramo(Nomina nomina, Tramo tramo)
        {
            IList<DateTime?> fechasBajaInicial = nomina.DatosCalculoNomina
                .ImportesPeriodoIT.Select(x => x.FechaBajaInicial).ToList();

            foreach (VariacionPeriodoIT variacion in nomina.Ficha.Variaciones.OfType<VariacionPeriodoIT>()
                .ToList().Where(x => fechasBajaInicial.Contains(x.FechaBajaInicial))
                .Where(x => x.Mes == nomina.FechaInicio.Month).ToList())
            {
                // The IT window defaults to the whole payroll. FechaFin + 1 day − 1 second turns a
                // midnight end date into 23:59:59 of that same day.
                DateTime fechaIniIT = nomina.FechaInicio; 
                DateTime fechaFinIT = nomina.FechaFin.AddDays(1).AddSeconds(-1);
                if (variacion.FechaBajaInicial.HasValue && variacion.FechaBajaInicial.Value >= nomina.FechaInicio && 
                    variacion.FechaBajaInicial.Value <= nomina.FechaFin)
                {
                    // A baja inside the payroll period moves the window start to the baja date; a
                    // baja before the period keeps the payroll start.
                    fechaIniIT = variacion.FechaBajaInicial.Value;
                }

                if (variacion.FechaAlta.HasValue)
                {
                    // An alta date ends the window at the last second of that day, even when that
                    // falls after the payroll's end.
                    fechaFinIT = variacion.FechaAlta.Value.AddDays(1).AddSeconds(-1);
                }

                VariacionPeriodoIT variacionPeriodoIt = variacion;

                // Only tramos lying entirely inside the window are counted; their number and order
                // drive the InicioIT branch.
                var tramos = nomina.Tramos.Where(x => x.FechaInicio >= fechaIniIT && x.FechaFin <= fechaFinIT)
                        .OrderBy(x => x.FechaInicio)
                        .ToList();

                // Requires a windowed tramo that ends no later than the current tramo; the current
                // tramo itself need not lie inside the window.
                if (variacionPeriodoIt != null && tramos != null &&
                    tramos.Any(x => x.FechaInicio >= fechaIniIT && x.FechaFin <= tramo.FechaFin))
                {
                    if (variacionPeriodoIt.Tipo == TipoSituacionPeriodoEnum.FinIT)
                    {
                        // PagoDirecto, SinPrestacion, HasRegimenAgrario or HasRegimenArtistas make
                        // an end of IT PrestacionSS; otherwise it is FinIT.
                        if ((variacionPeriodoIt.PagoDirecto.HasValue && variacionPeriodoIt.PagoDirecto.Value) ||
                            (variacionPeriodoIt.SinPrestacion.HasValue && variacionPeriodoIt.SinPrestacion.Value) ||
                            nomina.Ficha.HasRegimenAgrario || nomina.Ficha.HasRegimenArtistas)
                        {
                            tramo.TipoTramo = TipoTramoEnum.PrestacionSS;
                        }
                        else
                        {
                            tramo.TipoTramo = TipoTramoEnum.FinIT;
                        }
                    }
                    else if (variacionPeriodoIt.Tipo == TipoSituacionPeriodoEnum.InicioIT)
                    {
                        // The same conditions make a start of IT Comunes_IT.
                        if ((variacionPeriodoIt.PagoDirecto.HasValue && variacionPeriodoIt.PagoDirecto.Value) ||
                            (variacionPeriodoIt.SinPrestacion.HasValue && variacionPeriodoIt.SinPrestacion.Value) ||
                            nomina.Ficha.HasRegimenAgrario || nomina.Ficha.HasRegimenArtistas)
                        {
                            tramo.TipoTramo = TipoTramoEnum.Comunes_IT;
                        }
                        else if (tramos.Count == 2)
                        {
                            // With two tramos in the window, the first becomes InicioIT and any
                            // other becomes IT, including a tramo that is absent from the list
                            // (IndexOf −1).
                            if (tramos.IndexOf(tramo) == 0)
                            {
                                tramo.TipoTramo = TipoTramoEnum.InicioIT;
                            }
                            else
                            {
                                tramo.TipoTramo = TipoTramoEnum.IT;
                            }
                        }
                        else if (tramos.Count == 1)
                        {
                            // With one tramo, the result is InicioIT only when the baja falls in
                            // the payroll's start month, and IT otherwise. With three or more
                            // tramos, TipoTramo is left unchanged.
                            if (variacionPeriodoIt.FechaBajaInicial.Value.Month ==
                                nomina.FechaInicio.Month)
                            {
                                tramo.TipoTramo = TipoTramoEnum.InicioIT;
                            }
                            else
                            {
                                tramo.TipoTramo = TipoTramoEnum.IT;
                            }
                        }
                    }
                    else if (variacionPeriodoIt.Tipo == TipoSituacionPeriodoEnum.TrabajoParcial)
                    {
                        // For partial work, a positive PorcentajeITParcial gives ITParcial; zero
                        // or less gives IT_Parcial.
                        if (variacionPeriodoIt.PorcentajeITParcial > 0)
                            tramo.TipoTramo = TipoTramoEnum.ITParcial;
                        else
                            tramo.TipoTramo = TipoTramoEnum.IT_Parcial;
                    }
                }
            }
        }
        #endregion
    }
}
