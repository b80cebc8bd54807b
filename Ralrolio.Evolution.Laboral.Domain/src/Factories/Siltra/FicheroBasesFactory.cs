/*
 * Builds FicheroBases objects, either empty or filled from the values passed in. The shorter
 * filled overload forwards to the fuller one with a null RectificacionFueraPlazo. The fuller one
 * starts from the empty instance and applies each With method in turn, keeping the value each call
 * returns. Tramos are applied last, and only when the list is not null.
 */
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra
{
    public static class FicheroBasesFactory
    {
        public static FicheroBases CreateFicheroBases()
        {
            return new FicheroBases();
        }

        public static FicheroBases CreateFicheroBases(AutorizadoSistemaRed autorizado, DateTime periodoDesde,
            DateTime periodoHasta, TipoLiquidacionEnum tipoLiquidacion, TipoLiquidacionEnum? tipoLiquidacion2,
            bool indicadorRectificacion, bool solicitudRecepcionRNT, IList<Tramo> tramos)
        {
            // Passing null for the out-of-time rectification lets callers without one share the
            // single construction path below.
            return CreateFicheroBases(autorizado, periodoDesde, periodoHasta, tipoLiquidacion, tipoLiquidacion2, indicadorRectificacion,
                solicitudRecepcionRNT, null, tramos);
        }

        public static FicheroBases CreateFicheroBases(AutorizadoSistemaRed autorizado, DateTime periodoDesde,
            DateTime periodoHasta, TipoLiquidacionEnum tipoLiquidacion, TipoLiquidacionEnum? tipoLiquidacion2,
            bool indicadorRectificacion, bool solicitudRecepcionRNT, RectificacionFueraPlazo rectificacionFueraPlazo,
            IList<Tramo> tramos)
        {
            // Each With call runs on the object the previous one returned. tipoLiquidacion2 and
            // rectificacionFueraPlazo are passed on even when null.
            FicheroBases result = CreateFicheroBases()
                .WithAutorizado(autorizado)
                .WithPeriodoDesde(periodoDesde)
                .WithPeriodoHasta(periodoHasta)
                .WithTipoLiquidacion(tipoLiquidacion)
                .WithTipoLiquidacion2(tipoLiquidacion2)
                .WithIndicadorRectificacion(indicadorRectificacion)
                .WithSolicitudRecepcionRNT(solicitudRecepcionRNT)
                .WithRectificacionFueraPlazo(rectificacionFueraPlazo);
            // Tramos
            if (tramos != null)
            {
                // The result is reassigned from WithTramos's return value. An empty but non-null
                // list is still passed on.
                result = result.WithTramos(tramos);
            }

            // With a null tramos list, this is exactly what the last With call in the chain
            // returned.
            return result;
        }
    }
}
