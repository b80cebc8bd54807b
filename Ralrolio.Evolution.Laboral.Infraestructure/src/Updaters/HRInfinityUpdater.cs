/*
 * Clears HRInfinity interoperability data for a fixed set of companies, then marks stale
 * HRInfinity submissions as expired. Companies matched by code and tax identifier have their
 * transaction identifier reset, and the HRInfinity rows of their workers are removed, with a save
 * after each company. Every row still Enviado, Pendiente or Erroneo then has its SND_Id read as a
 * timestamp. If that timestamp is earlier than the current local time, the row becomes Expirado,
 * and a single save follows.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    ///     Actualizador HRInfinity
    /// </summary>
    public class HRInfinityUpdater : IUpdater
    {
        /// <summary>
        /// Fecha Ultima Actualizacion 
        /// </summary>


        public DateTime UltimaActualizacion => new DateTime(2025, 2, 20, 13, 0, 0);

        /// <summary>
        /// Actualizar los estados expirados de HRINFINITY
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // A company qualifies only if both its code and its tax identifier match one pair; two
            // of the codes share the same identifier.
            IList<Empresa> empresaEspeciales = context.Set<Empresa>().Where(x=>
                ( x.Codigo == "3" && x.NifCif == "B80813959") ||
                ( x.Codigo == "5" && x.NifCif == "B87203048") ||
                ( x.Codigo == "6" && x.NifCif == "B75135947" ) ||
                ( x.Codigo == "7" && x.NifCif == "B80813959")
             ).ToList();
            if (empresaEspeciales != null ? empresaEspeciales.Count > 0 : false) {
                foreach (Empresa empresa in empresaEspeciales)
                {
                    {
                        empresa.IdentificadorTransacionDatosHRInfinity = null;
                        //Eliminar datos envios interoperatividad
                        HashSet<int> idsTrabajadores = context.Set<Trabajador>().Where(x => x.Empresa.Empresa.Id == empresa.Id).Select(x => x.Id).ToHashSet();
                        // Rows are found through the ids of workers whose company's Empresa is
                        // this company.
                        IList<HRInfinity> hrinfinity = context.Set<HRInfinity>().Where(x => idsTrabajadores.Contains(x.Trabajador.Id)).ToList();

                        //8.Borramos interoperabilidades
                        context.Set<HRInfinity>().RemoveRange(hrinfinity);
                    }
                    // Saving here commits the removals before the expiry pass queries HRInfinity
                    // again, so deleted rows are not revisited.
                    context.SaveChanges();
                }
            }

            //9.Recorremos y actualizaos estados expirados enviaos
            foreach (HRInfinity item in context.Set<HRInfinity>()
                    .Where(x => x.Estado == EstadoEnum.Enviado || x.Estado == EstadoEnum.Pendiente || x.Estado == EstadoEnum.Erroneo).ToList())
            {
                try
                {
                    CultureInfo provider = CultureInfo.InvariantCulture;
                    string format = "yyyyMMddHHmmssffff";
                    DateTime dt;
                    // A null SND_Id, or one not in the 18-character pattern running from year down
                    // to ten-thousandths of a second, fails the parse and keeps its state.
                    if (DateTime.TryParseExact(item.SND_Id, format,provider, DateTimeStyles.None, out dt ) && dt < DateTime.Now)
                    {
                        item.Estado = EstadoEnum.Expirado;
                    }
                }
                catch (Exception ex)
                {

                }
            }

            // Persists all expired states in one save after the loop.
            context.SaveChanges();
        }
    }
}
