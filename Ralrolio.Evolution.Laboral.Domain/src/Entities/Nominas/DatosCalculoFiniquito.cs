/*
 * Gathers the figures of a settlement calculation: unused holiday days and their amount, plus
 * lists of compensation amounts and pending extra payments. The two internal add methods fill
 * those lists: each throws on a null item, creates its list on first use, and skips an item the
 * list already contains, so adding the same item twice leaves one entry.
 */
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class DatosCalculoFiniquito : Entity
    {        
        public decimal DiasVacacionesNoDisfrutadas { get; set; }
        public decimal ImporteVacacionesNoDisfrutadas { get; set; }

        public virtual IList<DatosImporteIndemnizacion> ImportesIndemnizacion
        {
            // The protected setter stops outside code from replacing this list; it starts null
            // until AnyadirImporteIndeminizacion first creates it.
            get; protected set;
        }

        public virtual IList<DatosPagasExtrasPendientes> PagasExtraPendientes { get; set; }

        internal void AnyadirImporteIndeminizacion(DatosImporteIndemnizacion importe)
        {
            if (importe == null)
            {
                throw new System.ArgumentNullException("importe");
            }
            if (ImportesIndemnizacion == null)
            {
                ImportesIndemnizacion = new List<DatosImporteIndemnizacion>();
            }
            if (!ImportesIndemnizacion.Contains(importe))
            {
                ImportesIndemnizacion.Add(importe);
            }
        }
        internal void AnyadirPagaExtraPendiente(DatosPagasExtrasPendientes pagaExtra)
        {
            if (pagaExtra == null)
            {
                throw new System.ArgumentNullException("pagaExtra");
            }

            // Unlike ImportesIndemnizacion, this list has a public setter, so it may also have
            // been assigned, or reset to null, from outside before this call.
            if (PagasExtraPendientes == null)
            {
                PagasExtraPendientes = new List<DatosPagasExtrasPendientes>();
            }

            if (!PagasExtraPendientes.Contains(pagaExtra))
            {
                PagasExtraPendientes.Add(pagaExtra);
            }
        }
    }
}
