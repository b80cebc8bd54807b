/*
 * Seeds and corrects yearly reference data in an Entity Framework DbContext: IRPF percentage
 * tables, regional holiday calendars, worker and company calculation-condition descriptions, IRPF
 * perception keys and subkeys, bank rows sharing a code, and CNAE percentages. Update is the
 * single entry point and calls one private step per area in a fixed order. Each step first queries
 * the current state and writes only when that state shows its change is still pending, so the
 * whole sequence can run on every start without piling up duplicate rows. Most steps commit with
 * their own SaveChanges, so a failure part-way keeps what earlier steps already saved. The IRPF
 * and CNAE steps build a new year by copying the previous year's rows, which makes call order
 * matter there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System.Data.Entity.Migrations;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Actualización de datos de la versión 2017
    /// </summary>
    public class Actualizacion2017Updater : IUpdater
    {
        /// <summary>
        /// Última actualización del programa
        /// </summary>
        public DateTime UltimaActualizacion { get { return new DateTime(2017, 12, 27, 11, 0, 0); } }

        #region Public and Internal Methods

        /// <summary>
        /// Update de initial data in context
        /// </summary>
        /// <param name="context"></param>
        /// <typeparam name="TContext"></typeparam>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {            
            // The 2017 IRPF step must run before the 2018 one, because AgregarPorcentajesIRPF2018
            // copies from the 2017 rows and that step has already saved them by the time the next
            // one queries. On a database that holds only 2016 tables, this order lets a single
            // call produce both years.
            this.AgregarPorcentajesIRPF2017(context);
            this.AgregarPorcentajesIRPF2018(context);
            // The remaining steps each work on their own tables and read nothing written by one
            // another. Each one checks its own state before writing, so a step that finds nothing
            // pending returns without touching the context.
            this.UpdateCalendarios(context);
            this.UpdateTipoCondicionCalculoTrabajador(context);
            this.UpdateClavesYSubclavesDePercepcion(context);
            this.UpdateBancosRepetidos(context);
            this.UpdateCodigosCNAE(context);
        }

        #endregion Public and Internal Methods


        #region Private methods

        #region Actualización Porcentajes IRPF

        /// <summary>
        ///     Agrega los porcentajes de irpf del año 2017
        /// </summary>
        /// <param name="context">Contexto</param>
        private void AgregarPorcentajesIRPF2017(DbContext context)
        {
            // Counts the stored 2017 IRPF headers. The copy below creates one header per
            // DiputacionEnum value it handles, four in all, and the count chooses between a reset,
            // a full copy, a partial copy or no change.
            int numPorcentajes = context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2017).Count();

            // A count above the four headers the copy creates means the year holds extra rows.
            // Every 2017 header is marked for removal and the count is forced to zero, so the
            // full-copy branch rebuilds the year from 2016. The removal is queued only here; it is
            // committed by the SaveChanges inside that branch.
            if (numPorcentajes > 4)
            {
                context.Set<PorcentajeIRPF>().RemoveRange(context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2017));
                // Forcing zero sends execution straight into the full-copy branch below. Without
                // it the removed headers would not be replaced, and the year would be left empty
                // after the save.
                numPorcentajes = 0;
            }

            // Counts of 2, 3 or 4 match neither branch and leave the stored 2017 tables exactly as
            // they are.
            if (numPorcentajes == 0)
            {
                // Each header is copied from the 2016 header of the same Diputacion. If one
                // Diputacion has no 2016 row, CopiarPorcentajeIRPF still returns a bare 2017
                // header for it, so this branch always queues four rows.
                PorcentajeIRPF pgen = CopiarPorcentajeIRPF(context, 2016, 2017, DiputacionEnum.Generalitat);
                PorcentajeIRPF palava = CopiarPorcentajeIRPF(context, 2016, 2017, DiputacionEnum.AL);
                PorcentajeIRPF pviz = CopiarPorcentajeIRPF(context, 2016, 2017, DiputacionEnum.Bizkaia);
                PorcentajeIRPF pgui = CopiarPorcentajeIRPF(context, 2016, 2017, DiputacionEnum.Gipuzkoa);
                // AddOrUpdate from System.Data.Entity.Migrations matches each entity on its key
                // and then inserts or updates it. Nothing is written until the SaveChanges below.
                context.Set<PorcentajeIRPF>().AddOrUpdate(pgen);
                context.Set<PorcentajeIRPF>().AddOrUpdate(palava);
                context.Set<PorcentajeIRPF>().AddOrUpdate(pviz);
                context.Set<PorcentajeIRPF>().AddOrUpdate(pgui);
                // A single SaveChanges commits the four new headers together with any removals
                // queued by the reset above, so the year is replaced in one step.
                context.SaveChanges();
            }
            else if (numPorcentajes == 1)
            {
                // With exactly one 2017 header stored, only Generalitat, AL and Bizkaia are copied
                // and Gipuzkoa gets no new table in this branch. Afterwards the year holds four
                // headers (one plus three), so later runs fall into the no-change case.
                PorcentajeIRPF pgen = CopiarPorcentajeIRPF(context, 2016, 2017, DiputacionEnum.Generalitat);
                PorcentajeIRPF palava = CopiarPorcentajeIRPF(context, 2016, 2017, DiputacionEnum.AL);
                PorcentajeIRPF pviz = CopiarPorcentajeIRPF(context, 2016, 2017, DiputacionEnum.Bizkaia);
                context.Set<PorcentajeIRPF>().AddOrUpdate(pgen);
                context.Set<PorcentajeIRPF>().AddOrUpdate(palava);
                context.Set<PorcentajeIRPF>().AddOrUpdate(pviz);
                // Commits the three copies. Nothing checks which Diputacion the single existing
                // header belonged to.
                context.SaveChanges();
            }
        }

        /// <summary>
        ///     Agrega o actualiza los porcentajes de irpf del año 2018
        /// </summary>
        /// <param name="context">Contexto</param>
        private void AgregarPorcentajesIRPF2018(DbContext context)
        {
            // The 2018 tables are created only when the year has no header at all. Unlike the 2017
            // step, there is no reset for a year with too many headers and no partial copy for one
            // with too few.
            int numPorcentajes = context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2018).Count();
            if (numPorcentajes == 0)
            {
                // Sources are the 2017 headers, including any the previous step wrote in this same
                // call. A Diputacion with no 2017 header yields a bare 2018 header with no lines.
                PorcentajeIRPF pgen = CopiarPorcentajeIRPF(context, 2017, 2018, DiputacionEnum.Generalitat);
                PorcentajeIRPF palava = CopiarPorcentajeIRPF(context, 2017, 2018, DiputacionEnum.AL);
                PorcentajeIRPF pviz = CopiarPorcentajeIRPF(context, 2017, 2018, DiputacionEnum.Bizkaia);
                PorcentajeIRPF pgui = CopiarPorcentajeIRPF(context, 2017, 2018, DiputacionEnum.Gipuzkoa);
                context.Set<PorcentajeIRPF>().AddOrUpdate(pgen);
                context.Set<PorcentajeIRPF>().AddOrUpdate(palava);
                context.Set<PorcentajeIRPF>().AddOrUpdate(pviz);
                context.Set<PorcentajeIRPF>().AddOrUpdate(pgui);
                // All four 2018 headers are committed together. A later run sees a count above
                // zero and skips this branch.
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Crea una copia del porcentaje IRPF del año origen
        /// </summary>
        /// <param name="context"></param>
        /// <param name="anyoDesde"></param>
        /// <param name="anyoHasta"></param>
        /// <param name="diputacion"></param>
        /// <returns></returns>
        private PorcentajeIRPF CopiarPorcentajeIRPF(DbContext context, int anyoDesde, int anyoHasta, DiputacionEnum diputacion)
        {
            // Takes the first source header for the year and Diputacion. The query has no
            // ordering, so if several match, which one is copied depends on the database.
            PorcentajeIRPF porDesde = context.Set<PorcentajeIRPF>().Where(c => c.Anyo == anyoDesde && c.Diputacion == diputacion).FirstOrDefault();
            // The target header comes from the factory for the target year and is never looked up
            // in the context. Each call therefore returns a fresh, unsaved object, whatever
            // already exists for that year.
            PorcentajeIRPF porHasta = PorcentajeIRPFFactory.CreatePorcentajeIRPF(anyoHasta, 1);           
            porHasta.SetDiputacion(diputacion);

            // When there is no source header, or it has no Lineas collection, the method skips all
            // copying. It returns the header with only its year and Diputacion set, and the caller
            // still adds and saves it.
            if (porDesde != null && porDesde.Lineas != null)
            {
                // Each income bracket is rebuilt as a new line instead of reusing the source line.
                // This leaves the source year's lines attached to their own header rather than
                // moving them to the new year.
                foreach (LineaPorcentajeIRPF lineaDesde in porDesde.Lineas)
                {
                    // Only the two bracket bounds are copied onto the new line. The per-child
                    // percentages are filled into entries the new line already holds.
                    LineaPorcentajeIRPF nuevaLinea = PorcentajeIRPFFactory.CreateLineaPorcentajeIRPF();
                    nuevaLinea.DesdeRetribucionBrutaAnual = lineaDesde.DesdeRetribucionBrutaAnual;
                    nuevaLinea.HastaRetribucionBrutaAnual = lineaDesde.HastaRetribucionBrutaAnual;
                    nuevaLinea.PorcentajeIrpf = porHasta;
                    // The per-child entries are not created here. The loop looks up an entry with
                    // the same NumeroHijos on the new line, so it depends on the factory having
                    // built one entry for every child count the source uses. Example: source
                    // entries for 0, 1 and 2 children copy their Porcentaje into the new line's 0,
                    // 1 and 2 entries.
                    foreach (PorcentajeIRPFPorNumeroHijos porcentaje in lineaDesde.PorcentajePorNumeroHijos)
                    {
                        PorcentajeIRPFPorNumeroHijos lineaDestino = nuevaLinea.PorcentajePorNumeroHijos.Where(p => p.NumeroHijos == porcentaje.NumeroHijos).FirstOrDefault();
                        lineaDestino.Porcentaje = porcentaje.Porcentaje;
                        // Points the entry back at its new line, so both ends of the relation
                        // agree before the header is added to the context.
                        lineaDestino.LineaPorcentajeIrpf = nuevaLinea;
                    }
                    // Adds the finished line to the new header through its own method rather than
                    // by setting a collection directly.
                    porHasta.AddLineaPorcentaje(nuevaLinea);
                }

                // The disability reductions are copied in the same way as the brackets: new range
                // objects carry the source bounds, and their points go into entries on the new
                // object that match by PorcentajeDiscapacidad.
                foreach (MinoracionDiscapacitados minoracionDesde in porDesde.MinoracionDiscapacitados)
                {
                    MinoracionDiscapacitados nuevaMinoracionDiscapacitados = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                    nuevaMinoracionDiscapacitados.DesdeRendimientoAnual = minoracionDesde.DesdeRendimientoAnual;
                    nuevaMinoracionDiscapacitados.HastaRendimientoAnual = minoracionDesde.HastaRendimientoAnual;
                    nuevaMinoracionDiscapacitados.PorcentajeIrpf = porHasta;
                    foreach (PuntosMinoracionPorDiscapacidad puntos in minoracionDesde.PuntosMinoracionPorPorcentajeDiscapacidad)
                    {
                        // As with the child percentages, the matching entry must already exist on
                        // the factory-made object for each PorcentajeDiscapacidad found in the
                        // source.
                        PuntosMinoracionPorDiscapacidad lineaDestino = nuevaMinoracionDiscapacitados.PuntosMinoracionPorPorcentajeDiscapacidad.Where(p => p.PorcentajeDiscapacidad == puntos.PorcentajeDiscapacidad).FirstOrDefault();
                        lineaDestino.MinoracionDiscapacitados = nuevaMinoracionDiscapacitados;
                        lineaDestino.Puntos = puntos.Puntos;
                    }
                    // Adds the copied reduction through the header's own method, like the bracket
                    // lines above.
                    porHasta.AddMinoracionDiscapacitados(nuevaMinoracionDiscapacitados);
                }                
            }
            // The returned header is not yet tracked by the context. The caller adds it with
            // AddOrUpdate and commits it.
            return porHasta;
        }
        #endregion Actualización Porcentajes IRPF


        #region Actualización Calendarios
        /// <summary>
        /// Actualizar calendarios oficiales
        /// </summary>
        /// <param name="context"></param>
        private void UpdateCalendarios(DbContext context)
        {
            // Counts the 2017 calendars. The block below knows 19 region codes, so the per-region
            // lookups are skipped only once 19 or more calendars exist for the year. With 18,
            // every region is looked up again and only the missing one is created.
            int numCalendarios = context.Set<Calendario>().Where(x => x.Anyo == 2017).Count();
            // The Estatal holiday type is loaded once and reused for most dates below. The
            // Comunitaria type is queried again at each date that uses it.
            TipoFestivo noLaboral = context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Estatal);
            Calendario calendario;
            if (numCalendarios < 19)
            {
                // Each region is looked up by code and year and created only when absent. An
                // existing calendar is never changed by this block, even if its holidays differ
                // from the list written here.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("AN") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    // Only the AN, AR, AS, CL, ML and MU lists begin with the AÑO NUEVO entry; the
                    // other regions start at EPIFANIA DEL SEÑOR. Every date in this method passes
                    // false as the last factory argument.
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 2), "AÑO NUEVO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    // Each region marks its own days with the Comunitaria type and the shared ones
                    // with the Estatal type held in noLaboral. AN has one Comunitaria day.
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 2, 28), "DIA DE ANDALUCIA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    // The factory builds the calendar from code, year, display name and holiday
                    // list. AddOrUpdate followed at once by SaveChanges commits each region on its
                    // own, so a failure in a later region keeps the regions already saved.
                    calendario = CalendarioFactory.CreateCalendario("AN", 2017, "ANDALUCIA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // Same pattern for AR: ten dates, including the AÑO NUEVO entry and one
                // Comunitaria day.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("AR") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 2), "AÑO NUEVO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 24), "FIESTA DE ARAGON", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("AR", 2017, "ARAGON", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // AS follows the same pattern with ten dates and a single Comunitaria day.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("AS") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 2), "AÑO NUEVO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 9, 8), "DIA DE ASTURIAS", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("AS", 2017, "ASTURIAS", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // BA has no AÑO NUEVO entry and adds LUNES DE PASCUA, which here uses the Estatal
                // type, unlike the regions below that mark the same name as Comunitaria.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("BA") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 3, 1), "DIAS DE BALEARES", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 17), "LUNES DE PASCUA", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("BA", 2017, "BALEARES", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // CA holds eleven dates, the most of any list in this block. It is the only one
                // with SAN JUAN and NATIVIDAD DEL SEÑOR, and it marks two days as Comunitaria.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("CA") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 17), "LUNES DE PASCUA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 6, 24), "SAN JUAN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 9, 11), "DIA DE CATALUÑA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 25), "NATIVIDAD DEL SEÑOR", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("CA", 2017, "CATALUÑA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // CC holds nine dates, the fewest here. It is the only list in this 19-region
                // block that includes CONSTITUCION.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("CC") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 30), "DIA DE CANARIAS", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 6), "CONSTITUCION", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("CC", 2017, "CANARIAS", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // CE marks two consecutive days as Comunitaria. ML below shares the first of them
                // under the same name.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("CE") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 9, 1), "PASCUA SACRIFICIO", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 9, 2), "DIA DE CEUTA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("CE", 2017, "CEUTA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // CL has ten dates, including the AÑO NUEVO entry and one Comunitaria day.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("CL") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 2), "AÑO NUEVO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 24), "FIESTA COMUNIDAD", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("CL", 2017, "CASTILLA Y LEON", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // CM marks two days as Comunitaria, one of them CORPUS CHRISTI.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("CM") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 31), "DIA CASTILLA MANCHA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 6, 15), "CORPUS CHRISTI", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("CM", 2017, "CASTILLA LA MANCHA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // CN has two Comunitaria days and no AÑO NUEVO entry.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("CN") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 7, 28), "DIA CANTABRIA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 9, 15), "BIEN APARECIDA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("CN", 2017, "CANTABRIA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // CV, like EU, LR and NA below, marks LUNES DE PASCUA as Comunitaria and adds one
                // more Comunitaria day of its own.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("CV") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 17), "LUNES DE PASCUA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 9), "DIA C. VALENCIANA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("CV", 2017, "COMUNIDAD VALENCIANA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // EU shares SANTIAGO APOSTOL as a Comunitaria day with GA and NA.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("EU") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 17), "LUNES DE PASCUA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 7, 25), "SANTIAGO APOSTOL", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("EU", 2017, "PAIS VASCO", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // EX gives SAN JOSE the Estatal type, while M below gives the same date and name
                // the Comunitaria type.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("EX") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 3, 20), "SAN JOSE", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 9, 8), "DIA EXTREMADURA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("EX", 2017, "EXTREMADURA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // GA has two Comunitaria days and no LUNES DE PASCUA.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("GA") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 17), "DIA LETRAS", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 7, 25), "SANTIAGO APOSTOL", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("GA", 2017, "GALICIA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // LR has two Comunitaria days. MU below uses the same month and day for its own
                // Comunitaria day.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("LR") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 17), "LUNES DE PASCUA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 6, 9), "DIA LA RIOJA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("LR", 2017, "LA RIOJA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }

                // A Madrid calendar created here has ten dates. The two December dates checked
                // after the block are then added separately, so it ends with twelve.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("M") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 3, 20), "SAN JOSE", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 2), "DIA DE MADRID", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("M", 2017, "COMUNIDAD DE MADRID", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }
                // ML has ten dates, including the AÑO NUEVO entry and a single Comunitaria day.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("ML") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 2), "AÑO NUEVO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 9, 1), "PASCUA SACRIFICIO", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("ML", 2017, "MELILLA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }
                // MU has ten dates, including the AÑO NUEVO entry and one Comunitaria day.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("MU") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 2), "AÑO NUEVO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 6, 9), "DIA COMUNIDAD", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("MU", 2017, "MURCIA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }
                // NA is the last region. After it, the variable calendario holds the NA calendar,
                // not Madrid's.
                calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("NA") && x.Anyo == 2017);
                if (calendario == null)
                {
                    IList<Festivo> festivos = new List<Festivo>();
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 1, 6), "EPIFANIA DEL SEÑOR", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 13), "JUEVES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 14), "VIERNES SANTO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 4, 17), "LUNES DE PASCUA", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 5, 1), "FIESTA DEL TRABAJO", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 7, 25), "SANTIAGO APOSTOL", context.Set<TipoFestivo>().FirstOrDefault(t => t.Value == TipoFestivoEnum.Comunitaria), false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 8, 15), "ASUNCION VIRGEN", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 10, 12), "FIESTA NACIONAL", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 11, 1), "TODOS LOS SANTOS", noLaboral, false));
                    festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 8), "INMACULADA CONCEP.", noLaboral, false));
                    calendario = CalendarioFactory.CreateCalendario("NA", 2017, "NAVARRA", festivos);
                    context.Set<Calendario>().AddOrUpdate(calendario);
                    context.SaveChanges();
                }
            }

            #region Actualizar Madrid 25 y 6 de diciembre
            // Runs whether or not the 19-region block ran, so a Madrid calendar saved by earlier
            // runs without these dates still receives them. The lookup goes back to the context
            // instead of reusing the variable, because the variable holds whichever region was
            // looked up last.
            calendario = context.Set<Calendario>().FirstOrDefault(x => x.Codigo.Equals("M") && x.Anyo == 2017);
            if (calendario != null)
            {
                // Matches on month and day only, ignoring the year and name. Any existing entry on
                // that day, of any type, stops a second one from being added.
                if (!calendario.Festivos.Any(f => f.Fecha.Month == 12 && f.Fecha.Day == 25))
                {
                    // The new holiday is added through the calendar's Festivos collection and
                    // saved straight away. A rerun then finds it and adds nothing.
                    calendario.Festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 25), "NATIVIDAD DEL SEÑOR", noLaboral, false));
                    context.SaveChanges();
                }
            }

            // Reuses the Madrid calendar fetched above. The second date is checked and saved on
            // its own, so a calendar holding only one of the two dates receives just the missing
            // one.
            if (calendario != null)
            {
                if (!calendario.Festivos.Any(f => f.Fecha.Month == 12 && f.Fecha.Day == 6))
                {
                    // The same month-and-day check as above guards this insert, so the date is
                    // added at most once per calendar.
                    calendario.Festivos.Add(CalendarioFactory.CreateFestivo(new DateTime(2017, 12, 6), "CONSTITUCIÓN", noLaboral, false));
                    context.SaveChanges();
                }
            }
            #endregion
        }
        #endregion Actualización Calendarios

        #region Actualizar tipo de trabajador 12 y 13
        /// <summary>
        /// Actualiza los códigos de pagas extras en el tipo de trabajador
        /// </summary>
        /// <param name="context"></param>
        private void UpdateTipoCondicionCalculoTrabajador(DbContext context)
        {
            // The whole step runs only while the system clock is before the fixed date in this
            // condition. After that date the method does nothing, whatever the stored descriptions
            // are.
            if (DateTime.Now < new DateTime(2017, 2, 15))
            {
                TipoCondicionCalculoTrabajador tipotrabajador = context.Set<TipoCondicionCalculoTrabajador>().Where(c => c.Codigo.Equals("13")).FirstOrDefault();
                // The StartsWith test on the code-13 description makes the rewrite happen once.
                // After the new text is saved, the description no longer starts with that prefix,
                // so later runs inside the window skip it.
                if (tipotrabajador != null && tipotrabajador.Descripcion.StartsWith("Calculo de Pagas Extras"))
                {
                    tipotrabajador.Descripcion = "Trabajador excluido de calculo de Pagas Extras por % sobre salarios.";
                    // The code-12 worker type and the code-12 company type are changed only inside
                    // the code-13 case. The worker type is matched on a string code and the
                    // company type on an integer code.
                    tipotrabajador = context.Set<TipoCondicionCalculoTrabajador>().Where(c => c.Codigo.Equals("12")).FirstOrDefault();
                    tipotrabajador.Descripcion = "Incluir Pagas Extras distribuidas de Bruto/Liquido codificado en el Trabajador.";
                    context.Set<TipoCondicionCalculoEmpresa>().Where(c => c.Codigo == 12).FirstOrDefault().Descripcion = "Incluir Pagas Extras distribuidas de Bruto/Liquido codificado en el Trabajador.";
                    // One SaveChanges commits all three description changes together.
                    context.SaveChanges();
                }
            }

        }
        #endregion Actualizar tipo de trabajador 12 y 13

        #region Actualizar Claves y SubClaves Percepción
        /// <summary>
        /// Actualiza Claves y SubClaves de percepción según nueva normativa
        /// </summary>
        /// <param name="context">Contexto</param>
        private void UpdateClavesYSubclavesDePercepcion(DbContext context)
        {
            // Actualiza el 15% reducción en la clave G-01 (antes 45%)
            // Actualiza el 7% reducción en la clave G-02 y G-03 (antes 45%)
            if (context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "01" && s.ClavePercepcionIrpf.Codigo == "G").Select(s => s.PorcentajeReduccion).FirstOrDefault() != 15)
            {
                // The enclosing condition reads only the G-01 reduction. Any value other than 15,
                // including the default returned when no G-01 row exists, runs this whole block.
                // Once G-01 holds 15, the block is skipped on every later run, even if other
                // subkeys have changed since.
                SubClavePercepcionIrpf subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "01" && s.ClavePercepcionIrpf.Codigo == "G").FirstOrDefault();
                if (subClave != null)
                {
                    subClave.PorcentajeReduccion = 15;
                    subClave.Descripcion = "Al tipo general establecido en el art. 95.1 del RIRPF";
                }
                // G-02 and G-03 both get 7. Each lookup is null-checked on its own, so a missing
                // subkey is skipped without stopping the rest.
                subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "02" && s.ClavePercepcionIrpf.Codigo == "G").FirstOrDefault();
                if (subClave != null)
                {
                    subClave.PorcentajeReduccion = 7;
                    subClave.Descripcion = "A recaudadores municipales, mediadores de seguros y delegados del LAE";
                }
                subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "03" && s.ClavePercepcionIrpf.Codigo == "G").FirstOrDefault();
                if (subClave != null)
                {
                    subClave.PorcentajeReduccion = 7;
                    subClave.Descripcion = "Al tipo reducido establecido en el art. 95.1 del RIRPF";
                }


                // Clave H:
                // Actualiza el 2% y el 1% en reducción en las subclaves
                subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "01" && s.ClavePercepcionIrpf.Codigo == "H").FirstOrDefault();
                // Within key H, subkeys 01 and 03 get 2 and subkeys 02 and 04 get 1, each with its
                // own description.
                if (subClave != null)
                {
                    subClave.PorcentajeReduccion = 2;
                    subClave.Descripcion = "Al tipo general establecido en el art. 95.4.2.º del RIRPF";
                }
                // The H-02 update is gated on H-01 having been found, not on H-02 itself. The same
                // pattern gates I-02 on I-01 and F-02 on F-01 below.
                if (subClave != null)
                {
                    subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "02" && s.ClavePercepcionIrpf.Codigo == "H").FirstOrDefault();
                    subClave.PorcentajeReduccion = 1;
                    subClave.Descripcion = "Al tipo del art. 95.4.1.º RIRPF para activ. ganaderas de engorde de porcino y avicultura";
                }
                subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "03" && s.ClavePercepcionIrpf.Codigo == "H").FirstOrDefault();
                if (subClave != null)
                {
                    subClave.PorcentajeReduccion = 2;
                    subClave.Descripcion = "Al tipo específico para activ. forestales (art. 95.5 del RIRPF)";
                }
                subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "04" && s.ClavePercepcionIrpf.Codigo == "H").FirstOrDefault();
                if (subClave != null)
                {
                    subClave.PorcentajeReduccion = 1;
                    subClave.Descripcion = "Al tipo específico para activ. económicas en EO (art. 95.6.2.º del RIRPF)";
                }
                // Key I: subkey 01 gets 24 and subkey 02 gets 19.
                subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "01" && s.ClavePercepcionIrpf.Codigo == "I").FirstOrDefault();
                if (subClave != null)
                {
                    subClave.PorcentajeReduccion = 24;
                    subClave.Descripcion = "Al tipo específico rendimientos cesión del derecho de imagen";
                }

                if (subClave != null)
                {
                    subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "02" && s.ClavePercepcionIrpf.Codigo == "I").FirstOrDefault();
                    subClave.PorcentajeReduccion = 19;
                    subClave.Descripcion = "Al tipo específico para cualquier otro de los conceptos del art. 75.2, letra b, del RIRPF";
                }

                // Clave F:
                // Actualiza el 15% en reducción en las subclaves 01 y 02 (antes 30 %)
                subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "01" && s.ClavePercepcionIrpf.Codigo == "F").FirstOrDefault();
                if (subClave != null)
                {
                    subClave.PorcentajeReduccion = 15;
                    subClave.Descripcion = "Percepciones de premios literarios, científicos o artísticos no exentos (art. 12.1, letra g, RIRPF)";
                }
                if (subClave != null)
                {
                    subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "02" && s.ClavePercepcionIrpf.Codigo == "F").FirstOrDefault();
                    subClave.PorcentajeReduccion = 15;
                    subClave.Descripcion = "Percepciones distintas de las que deban relacionarse en la subclave 01.";
                }

                // Clave K: 
                // Actualiza el 19% en la subclave 01 y 02 (antes 30%)
                // Incluye la subclave 03 al 19%
                subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "01" && s.ClavePercepcionIrpf.Codigo == "K").FirstOrDefault();
                // K-01 and K-02 are set to 19 only when they exist. K-03 is handled differently
                // just below.
                if (subClave != null)
                {
                    subClave.PorcentajeReduccion = 19;
                    subClave.Descripcion = "Premios de juegos, rifas o combinaciones aleatorias (art. 3.a, Ley 13/2011)";
                }
                subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "02" && s.ClavePercepcionIrpf.Codigo == "K").FirstOrDefault();
                if (subClave != null)
                {
                    subClave.PorcentajeReduccion = 19;
                    subClave.Descripcion = "Ganancias patrimoniales de aprovechamientos forestales en montes públicos";
                }
                subClave = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "03" && s.ClavePercepcionIrpf.Codigo == "K").FirstOrDefault();
                // K-03 is created when absent and updated otherwise, so either way it ends with 19
                // and the same description.
                if (subClave == null)
                {
                    // The factory creates an empty subkey. WithClavePercepcionIrpf attaches it to
                    // key K and its return value is used from then on, and Add queues it for the
                    // SaveChanges at the end of the block.
                    subClave = DatosIrpfFactory.CreateSubClavePercepcionIrpf();
                    subClave.Codigo = "03";
                    subClave = subClave.WithClavePercepcionIrpf(context.Set<ClavePercepcionIrpf>().Where(s => s.Codigo == "K").FirstOrDefault());
                    subClave.PorcentajeReduccion = 19;
                    subClave.Descripcion = "Premios concursos o comb. aleatorias no incuidos art. 3.a, Ley 13/2011 y los incluidos art. 3.i) Ley 13/2011.";
                    context.Set<SubClavePercepcionIrpf>().Add(subClave);
                }
                else
                {
                    subClave.PorcentajeReduccion = 19;
                    subClave.Descripcion = "Premios concursos o comb. aleatorias no incuidos art. 3.a, Ley 13/2011 y los incluidos art. 3.i) Ley 13/2011.";
                }

                // Clave J:
                // Actualiza el 24% en reducción en la subclave 01 (antes 7%) -> Clave I
                ClavePercepcionIrpf clave = context.Set<ClavePercepcionIrpf>().Where(s => s.Codigo == "J").FirstOrDefault();
                if (clave != null)
                {
                    clave.PorcentajeReduccion = 24;
                    clave.Descripcion = "Imputación de rentas por la cesión de derechos de imagen";
                }

                // One SaveChanges commits every change of this first block together, including the
                // new K-03.
                context.SaveChanges();
            }


            // This second block is gated on key A having no subkeys at all, and once the two A
            // subkeys below are saved it never runs again. Its gate does not depend on the first
            // one, so it can run on a database where G-01 already holds 15.
            if (context.Set<SubClavePercepcionIrpf>().Where(s => s.ClavePercepcionIrpf.Codigo == "A").FirstOrDefault() == null)
            {
                ClavePercepcionIrpf clavePercepcion = context.Set<ClavePercepcionIrpf>().Where(s => s.Codigo == "A").FirstOrDefault();
                // New subkeys here are built with object initialisers rather than the factory. For
                // A, B and L no PorcentajeReduccion is set, so they keep the property's default.
                context.Set<SubClavePercepcionIrpf>().Add(new SubClavePercepcionIrpf { ClavePercepcionIrpf = clavePercepcion, Codigo = "01", Descripcion = "Percepciones distintas de las que deben relacionarse bajo la subclave 02" });
                context.Set<SubClavePercepcionIrpf>().Add(new SubClavePercepcionIrpf { ClavePercepcionIrpf = clavePercepcion, Codigo = "02", Descripcion = "Percepciones en concepto de incapacidad laboral abonadas directamente por el empleador cuando exista colaboración obligatoria" });

                // The stored B-02 is renumbered to 04 before a new B-02 is queued, so the two rows
                // do not share code 02. The lookup queries the database, so it finds only the
                // stored row, never the unsaved one added afterwards.
                SubClavePercepcionIrpf subClaveIrpf = context.Set<SubClavePercepcionIrpf>().Where(s => (s.Codigo == "02" && s.ClavePercepcionIrpf.Codigo == "B")).FirstOrDefault();
                if (subClaveIrpf != null)
                {
                    subClaveIrpf.Codigo = "04";
                    subClaveIrpf.Descripcion = "Percepciones distintas de las que deban relacionarse bajo las subclaves 01, 02 y 03";
                }

                // Clave B:
                // Se crea la nueva subclave 02
                context.Set<SubClavePercepcionIrpf>().Add(new SubClavePercepcionIrpf { ClavePercepcionIrpf = context.Set<ClavePercepcionIrpf>().Where(s => s.Codigo == "B").FirstOrDefault(), Codigo = "02", Descripcion = "Percepciones en concepto de incapacidad laboral abonadas directamente al trabajador por alguno de los regímenes públicos de la S.S. o clases pasivas" });

                // Clave E:
                // Se crean las subclaves 02 y 03, se actualiza la subclave 01
                SubClavePercepcionIrpf subClaveIP = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "01" && s.ClavePercepcionIrpf.Codigo == "E").FirstOrDefault();
                // Key E is reshaped: the stored 01 keeps its code with a new text and 35, the
                // stored 02 moves to 04 with 35, and new 02 and 03 are added with 19. Trace: E
                // holds 01 and 02 before, and 01, 02, 03 and 04 after the save.
                if (subClaveIP != null)
                {
                    subClaveIP.Descripcion = "Consejeros o administradores inc. en el R.General de la S.Social como trab. asimilados a trab. por cuenta ajena con ingresos superiores a 100.000,00€";
                    subClaveIP.PorcentajeReduccion = 35;
                }
                SubClavePercepcionIrpf subClaveIG = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "02" && s.ClavePercepcionIrpf.Codigo == "E").FirstOrDefault();
                if (subClaveIG != null)
                {
                    // The renumbering to 04 frees code 02 for the subkey added just below, in the
                    // same way as for key B.
                    subClaveIG.Codigo = "04";
                    subClaveIG.Descripcion = "Otras percepciones distintas de las reflejadas en la subclave '01', '02' y '03'";
                    subClaveIG.PorcentajeReduccion = 35;
                }
                // Both new E subkeys look up key E again with their own query rather than sharing
                // a single fetched key.
                context.Set<SubClavePercepcionIrpf>().Add(new SubClavePercepcionIrpf { ClavePercepcionIrpf = context.Set<ClavePercepcionIrpf>().Where(s => s.Codigo == "E").FirstOrDefault(), Codigo = "02", Descripcion = "Consejeros o administradores inc. en el R.General de la S.Social como trab. asimilados a trab. por cuenta ajena con ingresos inferiores a 100.000,00€", PorcentajeReduccion = 19 });
                context.Set<SubClavePercepcionIrpf>().Add(new SubClavePercepcionIrpf { ClavePercepcionIrpf = context.Set<ClavePercepcionIrpf>().Where(s => s.Codigo == "E").FirstOrDefault(), Codigo = "03", Descripcion = "Consejeros o administradores inc. en el R.General de la S.Social como trabajadors autónomos con ingresos inferiores a 100.000,00€", PorcentajeReduccion = 19 });

                // Clave F: Actualiza el 15% en reducción en las subclaves 01 y 02 (antes 30 %)
                SubClavePercepcionIrpf subClaveIC = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "01" && s.ClavePercepcionIrpf.Codigo == "F").FirstOrDefault();
                // F-01 gets a different description from the one set in the first block. When both
                // blocks run in one call, this later assignment is the value that gets saved.
                if (subClaveIC != null)
                {
                    subClaveIC.Descripcion = "Percepciones por premios literarios, científicos o artísticos no exentos del Impuesto a que se refiere el artículo 11.1 letra G";
                    subClaveIC.PorcentajeReduccion = 15;
                }

                // F-02 keeps its description here; only its reduction is set to 15 again.
                SubClavePercepcionIrpf subClaveID = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "02" && s.ClavePercepcionIrpf.Codigo == "F").FirstOrDefault();
                if (subClaveID != null)
                {
                    subClaveID.PorcentajeReduccion = 15;
                }

                // Clave L
                // Se crean las subclaves 21, 22, 23, 24, la anterior 21 pasa a ser la 25
                ClavePercepcionIrpf clavePercepcionL = context.Set<ClavePercepcionIrpf>().Where(s => s.Codigo == "L").FirstOrDefault();
                // The L renumbering and the new subkeys happen only when key L exists. The stored
                // 21 moves to 25 and then 21 to 24 are added, so after the save L holds 21 to 25,
                // with the former 21's content under 25.
                if (clavePercepcionL != null)
                {

                    SubClavePercepcionIrpf subClavePercepcionL21 = context.Set<SubClavePercepcionIrpf>().Where(s => s.Codigo == "21" && s.ClavePercepcionIrpf.Codigo == "L").FirstOrDefault();
                    if (subClavePercepcionL21 != null)
                    {
                        subClavePercepcionL21.Codigo = "25";
                    }

                    context.Set<SubClavePercepcionIrpf>().Add(new SubClavePercepcionIrpf { ClavePercepcionIrpf = clavePercepcionL, Codigo = "21", Descripcion = "Pensiones y haberes pasivos" });
                    context.Set<SubClavePercepcionIrpf>().Add(new SubClavePercepcionIrpf { ClavePercepcionIrpf = clavePercepcionL, Codigo = "22", Descripcion = "Retribuciones de administradores y miembros de consejos de Administración" });
                    context.Set<SubClavePercepcionIrpf>().Add(new SubClavePercepcionIrpf { ClavePercepcionIrpf = clavePercepcionL, Codigo = "23", Descripcion = "Rendimientos derivados de operaciones de reaseguros" });
                    context.Set<SubClavePercepcionIrpf>().Add(new SubClavePercepcionIrpf { ClavePercepcionIrpf = clavePercepcionL, Codigo = "24", Descripcion = "Entidades de navegación marítima o aérea" });

                }
                // All changes of the second block are committed by this single SaveChanges.
                context.SaveChanges();
            }
        }

        #endregion Actualizar Claves y SubClaves Percepción

        #region Actualizar bancos semejantes
        /// <summary>
        /// Actualiza los códigos de los bancos repetidos (mismo código con distintas descripciones)
        /// </summary>
        /// <param name="context"></param>
        private void UpdateBancosRepetidos(DbContext context)
        {
            // The step runs only when more than one bank row has the code "008". Once the
            // duplicates are removed, at most one such row remains, so later runs skip the step.
            if (context.Set<Banco>().Where(b => b.Codigo.Equals("008")).Count() > 1)
            {
                // ToList loads the distinct codes before any removal is queued, so the code list
                // does not change while the loop runs.
                foreach (string codigo in context.Set<Banco>().Select(b => b.Codigo).Distinct().ToList())
                {
                    // For each code the Ids are sorted ascending and the first is kept, so the row
                    // with the lowest Id survives. Example: rows with Ids 5, 9 and 12 for one code
                    // keep 5 and remove 9 and 12. The list is never empty, because every code
                    // comes from an existing row.
                    List<int> bancosCodigo = context.Set<Banco>().Where(b => b.Codigo.Equals(codigo)).OrderBy(b => b.Id).Select(b => b.Id).ToList();
                    int bancoACopiar = bancosCodigo[0];
                    foreach (int banco in bancosCodigo)
                    {
                        if (banco != bancoACopiar)
                        {
                            // Each duplicate is loaded by Id and marked for removal. Nothing is
                            // deleted until the single SaveChanges after all codes are processed.
                            Banco bancoDup = context.Set<Banco>().Where(b => b.Id == banco).FirstOrDefault();
                            if (bancoDup != null)
                            {
                                context.Set<Banco>().Remove(bancoDup);
                            }
                        }
                    }
                }
                // Commits every removal across all codes at once.
                context.SaveChanges();
            }
        }
        #endregion Actualizar bancos semejantes

        #region Actualizar CNAE
        /// <summary>
        /// Actualizar códigos CNAE tras reestructuración de la AGC
        /// </summary>
        /// <param name="context"></param>
        private void UpdateCodigosCNAE(DbContext context)
        {
            // A CNAE line qualifies when it has at least one 2016 percentage and none for 2017.
            // The count only decides whether the copy runs; the same filter is evaluated again for
            // the loop.
            int numCodigosCNAE2017 = context.Set<LineaCodigoCNAE>().Where(l => l.PorcentajesCNAE.Where(p => p.Anyo == 2017).Count() == 0 && l.PorcentajesCNAE.Where(p => p.Anyo == 2016).Count() > 0).Count();
            if (numCodigosCNAE2017 > 0)
            {
                // ToList loads the qualifying lines before the loop adds to their PorcentajesCNAE
                // collections, so the query is not being enumerated while its results are changed.
                foreach (LineaCodigoCNAE cpm in context.Set<LineaCodigoCNAE>().Where(l => l.PorcentajesCNAE.Where(p => p.Anyo == 2017).Count() == 0 && l.PorcentajesCNAE.Where(p => p.Anyo == 2016).Count() > 0).ToList())
                {
                    // When a line has several 2016 entries, the first one is the source. Only
                    // PorcentajeIMS and PorcentajeIT carry over to the new year.
                    PorcentajeCNAE pcnae = cpm.PorcentajesCNAE.Where(p => p.Anyo == 2016).FirstOrDefault();
                    PorcentajeCNAE nuevoPorcentajeCNAE = CodigoCNAEFactory.CreatePorcentajeCNAE(2017, pcnae.PorcentajeIMS, pcnae.PorcentajeIT);
                    // The new entry is linked to its line on both sides, through this reference
                    // and through the collection Add below.
                    nuevoPorcentajeCNAE.LineaCodigoCnae = cpm;
                    cpm.PorcentajesCNAE.Add(nuevoPorcentajeCNAE);
                }
                // Saving here lets the 2018 pass see the new 2017 rows, because its filter is
                // evaluated by the database. Example: a line holding only a 2016 entry comes out
                // of this method with 2016, 2017 and 2018 entries.
                context.SaveChanges();
            }

            // The same copy one year ahead: lines with 2017 data and no 2018 entry get a 2018
            // entry with the same IMS and IT values.
            int numCodigosCNAE2018 = context.Set<LineaCodigoCNAE>().Where(l => l.PorcentajesCNAE.Where(p => p.Anyo == 2018).Count() == 0 && l.PorcentajesCNAE.Where(p => p.Anyo == 2017).Count() > 0).Count();
            if (numCodigosCNAE2018 > 0)
            {
                foreach (LineaCodigoCNAE cpm in context.Set<LineaCodigoCNAE>().Where(l => l.PorcentajesCNAE.Where(p => p.Anyo == 2018).Count() == 0 && l.PorcentajesCNAE.Where(p => p.Anyo == 2017).Count() > 0).ToList())
                {
                    // The first 2017 entry is the source. That includes entries created by the
                    // 2017 pass just above.
                    PorcentajeCNAE pcnae = cpm.PorcentajesCNAE.Where(p => p.Anyo == 2017).FirstOrDefault();
                    PorcentajeCNAE nuevoPorcentajeCNAE = CodigoCNAEFactory.CreatePorcentajeCNAE(2018, pcnae.PorcentajeIMS, pcnae.PorcentajeIT);
                    pcnae.LineaCodigoCnae = cpm;
                    // The new 2018 entry is attached to its line through the collection and
                    // committed by the SaveChanges below.
                    cpm.PorcentajesCNAE.Add(nuevoPorcentajeCNAE);
                }
                context.SaveChanges();
            }
        }
        #endregion Actualizar CNAE

        #endregion Private methods
    }
}
