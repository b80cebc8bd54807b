/*
 * Creates ERE procedure entities with each nested collection already initialised empty, so a
 * procedure, its workers, their calendar data and each suspension or reduction period can be
 * filled in without null checks.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores
{
    public class EREFactory
    {
        public static ProcedimientoERE CreateProcedimientoERE()
        {
            return new ProcedimientoERE { Trabajadores = new List<TrabajadorERE>() };
        }

        public static TrabajadorERE CreateTrabajadorERE()
        {
            // Goes through CreateDatosCalendarioTrabajadorERE so that the calendar's period list
            // is also ready.
            return new TrabajadorERE { DatosCalendario = CreateDatosCalendarioTrabajadorERE() };
        }

        public static DatosCalendarioTrabajadorERE CreateDatosCalendarioTrabajadorERE()
        {
            return new DatosCalendarioTrabajadorERE { PeriodosSuspReduc = new List<PeriodoSuspReduc>() };
        }

        public static PeriodoSuspReduc CreatePeriodoSuspReduc()
        {
            return new PeriodoSuspReduc { HorariosReduccion = new List<HorarioReduccion>() };
        }
    }
}
