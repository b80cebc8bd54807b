/*
 * Builds FicheroSolicitudBorrador objects and the EmpresaSolicitudBorrador items they hold. The
 * filled overload starts from an empty instance and chains the With methods for the authorized
 * user, period, settlement type and RNT reception flag. It adds companies only when a list is
 * given. The overload taking aceptarBasesMesAnterior reuses that path and applies its flag
 * afterwards, so both overloads set the shared values in the same order.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra
{
    public static class FicheroSolicitudBorradorFactory
    {
        public static FicheroSolicitudBorrador CreateFicheroSolicitudBorrador()
        {
            return new FicheroSolicitudBorrador();
        }

        /// <summary>
        /// empresas defaults to null, and in that case WithEmpresas is never called.
        /// </summary>
        public static FicheroSolicitudBorrador CreateFicheroSolicitudBorrador(AutorizadoSistemaRed autorizado, DateTime periodoDesde,
            DateTime periodoHasta, TipoLiquidacionEnum tipoLiquidacion, bool solicitudRecepcionRNT, IList<EmpresaSolicitudBorrador> empresas = null)
        {
            FicheroSolicitudBorrador result = CreateFicheroSolicitudBorrador()
                .WithAutorizado(autorizado)
                .WithPeriodoDesde(periodoDesde)
                .WithPeriodoHasta(periodoHasta)
                .WithTipoLiquidacion(tipoLiquidacion)
                .WithSolicitudRecepcionRNT(solicitudRecepcionRNT);

            // Empresas
            if (empresas != null)
            {
                // The result is reassigned from WithEmpresas's return value. An empty but non-null
                // list is still passed on.
                result = result.WithEmpresas(empresas);
            }

            return result;
        }

        /// <summary>
        /// As above, each company accepting (or not) the bases of the month before.
        /// </summary>
        public static FicheroSolicitudBorrador CreateFicheroSolicitudBorrador(AutorizadoSistemaRed autorizado, DateTime periodoDesde,
            DateTime periodoHasta, TipoLiquidacionEnum tipoLiquidacion, bool solicitudRecepcionRNT, bool aceptarBasesMesAnterior,
            IList<EmpresaSolicitudBorrador> empresas)
        {
            // The flag is set on the result of the shorter overload, so it is applied after the
            // companies.
            return CreateFicheroSolicitudBorrador(autorizado, periodoDesde, periodoHasta, tipoLiquidacion, solicitudRecepcionRNT, empresas)
                .WithAceptarBasesMesAnterior(aceptarBasesMesAnterior);
        }

        public static EmpresaSolicitudBorrador CreateEmpresaSolicitudBorrador()
        {
            return new EmpresaSolicitudBorrador();
        }
    }
}
