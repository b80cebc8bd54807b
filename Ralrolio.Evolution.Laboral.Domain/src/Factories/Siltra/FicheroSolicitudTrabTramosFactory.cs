/*
 * Creates FicheroSolicitudTrabTramos objects and their company entries. The full overload follows
 * the same pattern as the calculation-request factory, but it sets a FechaControl where that
 * factory sets a PeriodoDevengo. Companies are attached only when a list is supplied.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra
{
    public static class FicheroSolicitudTrabTramosFactory
    {
        public static FicheroSolicitudTrabTramos CreateFicheroSolicitudTrabTramos()
        {
            return new FicheroSolicitudTrabTramos();
        }

        public static FicheroSolicitudTrabTramos CreateFicheroSolicitudTrabTramos(AutorizadoSistemaRed autorizado, DateTime periodoDesde, DateTime periodoHasta,
           TipoLiquidacionEnum tipoLiquidacion, DateTime fechaControl, IList<EmpresaSolicitudTrabTramos> empresas = null)
        {
            // Each With result feeds the next call, so the object returned is whatever the last
            // With in the chain yields.
            FicheroSolicitudTrabTramos fichero = CreateFicheroSolicitudTrabTramos().WithAutorizado(autorizado)
                .WithPeriodoDesde(periodoDesde)
                .WithPeriodoHasta(periodoHasta)
                .WithTipoLiquidacion(tipoLiquidacion)
                .WithFechaControl(fechaControl);
            // A null list skips WithEmpresas, so the fichero keeps whatever companies it was
            // created with.
            if (empresas != null)
            {
                fichero = fichero.WithEmpresas(empresas);
            }
            return fichero;
        }


        /// <summary>
        /// Nothing is assigned here. Callers fill each entry before adding it to the list for the
        /// full overload.
        /// </summary>
        public static EmpresaSolicitudTrabTramos CreateEmpresaSolicitudTrabTramos()
        {
            return new EmpresaSolicitudTrabTramos();
        }
    }
}
