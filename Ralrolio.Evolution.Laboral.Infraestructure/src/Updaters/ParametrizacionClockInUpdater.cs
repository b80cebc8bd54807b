/*
 * Ensures that five clock-in parameter rows exist, one for each source type, each paired with a
 * fixed destination day-and-hour type. Rows that are missing are added, existing rows are left as
 * they are, and everything is saved in one call at the end.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class ParametrizacionClockInUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2024, 04, 23, 10, 0, 0);

        public void Update<TContext>(TContext context)
            where TContext : DbContext
        {
            // All parameters are loaded into memory once, so the five checks below run against
            // this list and not the database.
            List<ParametroClockIn> list = context.Set<ParametroClockIn>().ToList();

            // Only rows whose TipoOrigen is missing are created. An existing row keeps its
            // TipoDestino even if it differs from the value set here.
            if (!list.Any(x => x.TipoOrigen == TipoParametroClockInEnum.ClockIn))
            {
                ParametroClockIn parametro = new ParametroClockIn();
                parametro.TipoOrigen = TipoParametroClockInEnum.ClockIn;
                parametro.TipoDestino = TipoDiaYHoraEnum.Entrada;

                context.Set<ParametroClockIn>().Add(parametro);
            }

            // NuevoClockIn maps to Salida, the same destination as ClockOut, so two source types
            // share one destination.
            if (!list.Any(x => x.TipoOrigen == TipoParametroClockInEnum.NuevoClockIn))
            {
                ParametroClockIn parametro = new ParametroClockIn();
                parametro.TipoOrigen = TipoParametroClockInEnum.NuevoClockIn;
                parametro.TipoDestino = TipoDiaYHoraEnum.Salida;

                context.Set<ParametroClockIn>().Add(parametro);
            }

            if (!list.Any(x => x.TipoOrigen == TipoParametroClockInEnum.ClockOut))
            {
                ParametroClockIn parametro = new ParametroClockIn();
                parametro.TipoOrigen = TipoParametroClockInEnum.ClockOut;
                parametro.TipoDestino = TipoDiaYHoraEnum.Salida;

                context.Set<ParametroClockIn>().Add(parametro);
            }

            // Entrada and Salida map to the start and end of a paid non-attendance cause, not to
            // plain entry and exit.
            if (!list.Any(x => x.TipoOrigen == TipoParametroClockInEnum.Entrada))
            {
                ParametroClockIn parametro = new ParametroClockIn();
                parametro.TipoOrigen = TipoParametroClockInEnum.Entrada;
                parametro.TipoDestino = TipoDiaYHoraEnum.InicioCausaNoAsistenciaRetribuida;

                context.Set<ParametroClockIn>().Add(parametro);
            }

            if (!list.Any(x => x.TipoOrigen == TipoParametroClockInEnum.Salida))
            {
                ParametroClockIn parametro = new ParametroClockIn();
                parametro.TipoOrigen = TipoParametroClockInEnum.Salida;
                parametro.TipoDestino = TipoDiaYHoraEnum.FinCausaNoAsistenciaRetribuida;

                context.Set<ParametroClockIn>().Add(parametro);
            }

            // This runs even when nothing was added; with no pending changes, EF writes nothing.
            context.SaveChanges();
        }
    }
}
