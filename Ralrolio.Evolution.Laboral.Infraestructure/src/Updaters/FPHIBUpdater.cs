/*
 * Recomputes the FLC employer quota on 2023 pay records whose work centre is flagged FPHIB. It
 * loads the 2023 pay records and the 2023 general-regime contribution rows once. For each
 * qualifying record it picks the rate row in force for the record's start month and multiplies a
 * contribution base by that row's FPHIB employer percentage. Payslips use their BCP, settlement
 * receipts use the summed base of employer contributions coded 610, and any other pay record type
 * gets zero.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class FPHIBUpdater : IUpdater
    {
        /// <summary>
        /// Fecha Ultima Actualizacion 
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2023, 5, 24, 10, 0, 0);
        
        /// <summary>
        /// Actualizar las cuotas FLC del FPHIB
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Filtered by start year only, so every 2023 record is recomputed on each run, while
            // records outside FPHIB centres are left untouched.
            IList<Sueldo> lSueldos = context.Set<Sueldo>().Where(x => x.FechaInicio.Year == 2023).ToList();
            IList<CotizacionRegimenGeneral> lCotizaciones = context.Set<CotizacionRegimenGeneral>().Where(x => x.Ejercicio == 2023).ToList();
            foreach (Sueldo sueldo in lSueldos) {
                // Each link of the chain is checked, so records with no file, identification data
                // or work centre are skipped instead of throwing.
                if (sueldo.Ficha != null && sueldo.Ficha.DatosIdentificacion != null && sueldo.Ficha.DatosIdentificacion.CentroTrabajo != null && sueldo.Ficha.DatosIdentificacion.CentroTrabajo.FPHIB)
                {
                    if (sueldo is Nomina)
                    {
                        decimal? lBCP = (sueldo as Nomina).BCP;
                        // Takes the highest MesInicioAplicacion not after the payslip month; First
                        // throws if no 2023 rate qualifies, so the null check below never sees
                        // null.
                        CotizacionRegimenGeneral mes = lCotizaciones.Where(x => sueldo.FechaInicio.Month >= x.MesInicioAplicacion).OrderByDescending(x => x.MesInicioAplicacion).First();
                        if (mes != null)
                        {
                            // A missing BCP counts as zero; for example, a BCP of 2000 times a
                            // stored percentage of 0.1 gives a quota of 200.
                            sueldo.CuotaFLC = (lBCP ?? 0) * mes.PorcentajeCotizacionEmpresaModeloFPHIB;
                        }
                    }
                    else if (sueldo is ReciboFiniquito)
                    {
                        // Sum yields 0 when no contribution line has code 610, so the quota then
                        // becomes zero.
                        decimal lBCP = (sueldo as ReciboFiniquito).AportacionesEmpresa.Where(y => y.Codigo == (610).ToString()).Select(x => x.Base).Sum();
                        CotizacionRegimenGeneral mes = lCotizaciones.Where(x => sueldo.FechaInicio.Month >= x.MesInicioAplicacion).OrderByDescending(x => x.MesInicioAplicacion).First();
                        if (mes != null)
                        {
                            sueldo.CuotaFLC = lBCP * mes.PorcentajeCotizacionEmpresaModeloFPHIB;
                        }
                    }
                    else {
                        sueldo.CuotaFLC = 0;
                    }
                    
                }
            }
        }
    }
}
