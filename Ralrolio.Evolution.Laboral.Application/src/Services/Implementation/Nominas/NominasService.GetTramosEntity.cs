/*
 * Collects the Tramo entities that belong to one ficha in the month containing a given date, as
 * part of the partial NominasService class. Four queries each select a different kind of record by
 * its own date rule, and their tramos are joined into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService : BaseService<Nomina, NominaDto>, INominasService
    {
        private List<Tramo> GetTramosEntity(int fichaId, DateTime periodo)
        {
            // The month end is derived from the computed start, not from periodo itself.
            var fechaInicio = periodo.StartOfMonth();
            var fechaFin = fechaInicio.EndOfMonth();

            // Standard nominas count when their period overlaps the month at all, so a nomina
            // running 20 February to 10 March is included for a March periodo.
            var tramosStandard = RepositoryFactory.GetAll<Nomina>().Where(s =>
                                        s.Ficha.Id == fichaId &&
                                        s.FechaInicio <= fechaFin &&
                                        s.FechaFin >= fechaInicio &&
                                        s.TipoLiquidacion == TipoLiquidacionEnum.Standard
                                        ).SelectMany(n => n.Tramos).ToList();

            // APagar nominas are matched by delivery date falling inside the month, regardless of
            // the period they cover.
            var tramosAPagar = RepositoryFactory.GetAll<Nomina>().Where(s =>
                                        s.Ficha.Id == fichaId &&
                                        s.FechaEntrega <= fechaFin &&
                                        s.FechaEntrega >= fechaInicio &&
                                        s.TipoLiquidacion == TipoLiquidacionEnum.APagar
                                        ).SelectMany(n => n.Tramos).ToList();

            // Atrasos are matched by creation date, with both month bounds inclusive.
            var tramosAtrasos = RepositoryFactory.GetAll<Atraso>().Where(s =>
                                        s.Ficha.Id == fichaId &&
                                        s.FechaCreacion <= fechaFin &&
                                        s.FechaCreacion >= fechaInicio
                                        ).SelectMany(n => n.Tramos).ToList();

            // Liquidaciones use the same creation-date rule as atrasos.
            var tramosLiquidaciones = RepositoryFactory.GetAll<Liquidacion>().Where(s =>
                                        s.Ficha.Id == fichaId &&
                                        s.FechaCreacion <= fechaFin &&
                                        s.FechaCreacion >= fechaInicio
                                        ).SelectMany(n => n.Tramos).ToList();

            // The result keeps source order: standard, then APagar, then atrasos, then
            // liquidaciones. If nothing matches, the result is an empty list rather than null.
            var tramos = new List<Tramo>();
            if (tramosStandard != null && tramosStandard.Any()) tramos.AddRange(tramosStandard);
            if (tramosAPagar != null && tramosAPagar.Any()) tramos.AddRange(tramosAPagar);
            if (tramosAtrasos != null && tramosAtrasos.Any()) tramos.AddRange(tramosAtrasos);
            if (tramosLiquidaciones != null && tramosLiquidaciones.Any()) tramos.AddRange(tramosLiquidaciones);

            return tramos;
        }
    }
}
