/*
 * Produces a fiscal-year entity filled with starting defaults. Each listed tax model gets its own
 * ModeloAPresentar, and both settle-to-compensate flags are turned on. Both taxation states are
 * set to 100, and both date ranges cover the current calendar year.
 */
using System;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;

namespace Ralrolio.Evolution.Domain.Factories.Empresas
{
    public class EjercicioFiscalFactory
    {
        /// <summary>
        /// Static and stateless, so each call returns a separate entity that the caller can change.
        /// </summary>
        public static EjercicioFiscal CreateEjercicioFiscal()
        {
            // Each model gets a separate instance, so editing one model's settings leaves the
            // others unchanged. The dates take their year from the local clock through
            // DateTime.Now. A call made during year Y gives Desde1 and Desde2 as midnight on 1
            // January Y, and Hasta1 and Hasta2 as midnight on 31 December Y.
            return new EjercicioFiscal
            {
                Modelo111 = new ModeloAPresentar(),
                Modelo115 = new ModeloAPresentar(),
                Modelo123 = new ModeloAPresentar(),
                Modelo130 = new ModeloAPresentar(),
                Modelo131 = new ModeloAPresentar(),
                Modelo140 = new ModeloAPresentar(),
                Modelo180 = new ModeloAPresentar(),
                Modelo184 = new ModeloAPresentar(),
                Modelo190 = new ModeloAPresentar(),
                Modelo193 = new ModeloAPresentar(),
                Modelo202 = new ModeloAPresentar(),
                Modelo216 = new ModeloAPresentar(),
                Modelo296 = new ModeloAPresentar(),
                Modelo303 = new ModeloAPresentar(),
                Modelo322 = new ModeloAPresentar(),
                Modelo340 = new ModeloAPresentar(),
                Modelo347 = new ModeloAPresentar(),
                Modelo349 = new ModeloAPresentar(),
                Modelo353 = new ModeloAPresentar(),
                Modelo390 = new ModeloAPresentar(),
                Modelo410 = new ModeloAPresentar(),
                Modelo411 = new ModeloAPresentar(),
                Modelo415 = new ModeloAPresentar(),
                Modelo420 = new ModeloAPresentar(),
                Modelo421 = new ModeloAPresentar(),
                Modelo425 = new ModeloAPresentar(),

                IGICLiquidacionACompensar = true,
                IVALiquidacionACompensar = true,

                TributacionEstadoDefinitivo = 100,
                TributacionEstadoProvisional = 100,
                Desde1 = new DateTime(DateTime.Now.Year, 1, 1),
                Desde2 = new DateTime(DateTime.Now.Year, 1, 1),
                Hasta1 = new DateTime(DateTime.Now.Year, 12, 31),
                Hasta2 = new DateTime(DateTime.Now.Year, 12, 31),
            };
        }
    }
}
