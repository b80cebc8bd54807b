/*
 * Creates calculation-request files and their per-company entries. The full overload starts from
 * an empty FicheroSolicitudCalculos and chains With calls for the autorizado, both period bounds,
 * the TipoLiquidacion and the PeriodoDevengo. It attaches companies only when a list is given.
 * Company entries are built separately by CreateEmpresaSolicitudCalculos and passed in.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra
{
    public class FicheroSolicitudCalculosFactory
    {
        public static FicheroSolicitudCalculos CreateFicheroSolicitudCalculos()
        {
            return new FicheroSolicitudCalculos();
        }

        public static FicheroSolicitudCalculos CreateFicheroSolicitudCalculos(AutorizadoSistemaRed autorizado, DateTime periodoDesde, DateTime periodoHasta,
            TipoLiquidacionEnum tipoLiquidacion, DateTime periodoDevengo, IList<EmpresaSolicitudCalculos> empresas = null)
        {
            FicheroSolicitudCalculos fichero = CreateFicheroSolicitudCalculos().WithAutorizado(autorizado)
                .WithPeriodoDesde(periodoDesde)
                .WithPeriodoHasta(periodoHasta)
                .WithTipoLiquidacion(tipoLiquidacion)
                .WithPeriodoDevengo(periodoDevengo);
            // A null list skips WithEmpresas, so the fichero keeps whatever companies it was
            // created with; an empty list is still passed through.
            if (empresas != null)
            {
                fichero = fichero.WithEmpresas(empresas);
            }
            return fichero;
        }

        /// <summary>
        /// With no argument, IndicadorCalculosDesglosados is false.
        /// </summary>
        public static EmpresaSolicitudCalculos CreateEmpresaSolicitudCalculos(bool indicadorCalculosDesglosados = false)
        {
            return new EmpresaSolicitudCalculos
            {
                IndicadorCalculosDesglosados = indicadorCalculosDesglosados
            };
        }
    }
}
