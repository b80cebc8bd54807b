/*
 * Removes every dot from IBAN strings held in three entity sets: bank accounts, Embargo records
 * and DatosCCCPago payment data. Each set is loaded whole into memory and edited through change
 * tracking. Each set is then committed with its own SaveChanges, so a failure in a later set
 * leaves the earlier sets already saved. Null or empty values are skipped, and a value such as
 * "AB12.34.56" becomes "AB123456".
 */
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class IBANUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2018, 4, 4, 9, 0, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {

            // ToList loads all rows, and the context tracks them, so the assignments below are
            // what SaveChanges writes.
            IList<CuentaBanco> cuentasBanco = context.Set<CuentaBanco>().ToList();
            if (cuentasBanco != null)
            {
                foreach (CuentaBanco cuenta in cuentasBanco)
                {
                    // Only values that actually contain a dot are reassigned, so other rows are
                    // not marked modified.
                    if (!string.IsNullOrEmpty(cuenta.IBAN) && cuenta.IBAN.Contains('.'))
                    {
                        cuenta.IBAN = cuenta.IBAN.Replace(".", "");
                    }
                }
                context.SaveChanges();
            }

            // Same cleanup for the Embargo.CodigoIBAN field, saved separately from the bank
            // accounts.
            IList<Evolution.Laboral.Domain.Entities.Trabajadores.Deudas.Embargo> embargos = context.Set<Evolution.Laboral.Domain.Entities.Trabajadores.Deudas.Embargo>().ToList<Evolution.Laboral.Domain.Entities.Trabajadores.Deudas.Embargo>();
            if (cuentasBanco != null)
            {
                foreach (Evolution.Laboral.Domain.Entities.Trabajadores.Deudas.Embargo embargo in embargos)
                {
                    if (!string.IsNullOrEmpty(embargo.CodigoIBAN) && embargo.CodigoIBAN.Contains('.'))
                    {
                        embargo.CodigoIBAN = embargo.CodigoIBAN.Replace(".", "");
                    }
                }
                context.SaveChanges();
            }

            // Same cleanup for DatosCCCPago.CodigoIban, with a third, separate SaveChanges.
            IList<Evolution.Laboral.Domain.Entities.Trabajadores.Parametros.DatosCCCPago> datosCCCPago = context.Set<Evolution.Laboral.Domain.Entities.Trabajadores.Parametros.DatosCCCPago>().ToList<Evolution.Laboral.Domain.Entities.Trabajadores.Parametros.DatosCCCPago>();
            if (cuentasBanco != null)
            {
                foreach (Evolution.Laboral.Domain.Entities.Trabajadores.Parametros.DatosCCCPago datosCCC in datosCCCPago)
                {
                    if (!string.IsNullOrEmpty(datosCCC.CodigoIban) && datosCCC.CodigoIban.Contains('.'))
                    {
                        datosCCC.CodigoIban = datosCCC.CodigoIban.Replace(".", "");
                    }
                }
                context.SaveChanges();
            }
        }
    }
}
