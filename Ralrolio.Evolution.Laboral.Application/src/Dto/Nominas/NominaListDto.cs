/*
 * Holds one payroll row for a list: company, centre, worker code, name and NIF, dates, totals,
 * flags, child receipts and an optional settlement receipt. Only Selected and CodigoTrabajador
 * raise change notifications; the rest are plain auto-properties.
 * RecibosPagaExtraConReciboSeparado filters the child receipts, and HasRecibosPagaExtra is built
 * on that filter.
 */
using Ralrolio.Core.Application.Dto.Base;

using Caliburn.Micro;

using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    public class NominaListDto : BaseDto
    {
        private bool isSelected;

        public bool Selected
        {
            get { return this.isSelected; }
            set
            {
                if (value != this.isSelected)
                {
                    this.isSelected = value;
                    this.NotifyOfPropertyChange(() => Selected);
                }
            }
        }

        public string Empresa { get; set; }

        public string Centro { get; set; }

        private string codigoTrabajador;

        /// <summary>
        /// The getter normalises the stored code. Null or empty becomes four spaces, and a shorter
        /// code is left-padded with spaces to four characters, so "12" becomes "  12"; a longer
        /// code is returned unchanged. The padded value is written back to the field without a
        /// notification.
        /// </summary>
        public string CodigoTrabajador
        {
            get
            {
                if (string.IsNullOrEmpty(this.codigoTrabajador))
                    this.codigoTrabajador = "    ";

                while (this.codigoTrabajador.Length < 4)
                    this.codigoTrabajador = " " + this.codigoTrabajador;

                return this.codigoTrabajador;
            }
            set
            {
                // Compares with the stored value, which an earlier read may already have padded,
                // so setting "12" after the field holds "  12" counts as a change and notifies.
                if (this.codigoTrabajador == value)
                    return;

                this.codigoTrabajador = value;
                this.NotifyOfPropertyChange(() => CodigoTrabajador);
            }
        }

        public string Trabajador { get; set; }

        public string TrabajadorNif { get; set; }

        public System.DateTime FechaInicio { get; set; }

        public System.DateTime FechaFin { get; set; }

        public decimal LiquidoPercibir { get; set; }

        public decimal TotalDeducciones { get; set; }

        public decimal ImporteIrpf { get; set; }

        public decimal TotalAportaciones { get; set; }

        public decimal ImporteBonificaciones
        {
            get
            {
                return 0;
            }
        }

        public IList<NominaListDto> RecibosPagaExtra { get; set; }

        public IList<NominaListDto> RecibosPagaExtraConReciboSeparado
        {
            get
            {
                // Builds a new list on every read, keeping only items with ReciboSeparado set; a
                // null RecibosPagaExtra gives an empty list, not null.
                return RecibosPagaExtra == null ? new List<NominaListDto>() : RecibosPagaExtra.Where(p => p.ReciboSeparado).ToList();
            }
        }

        /// <summary>
        /// Counts only receipts with ReciboSeparado, so it is false when RecibosPagaExtra has items
        /// but none of them is a separate receipt.
        /// </summary>
        public bool HasRecibosPagaExtra { get { return this.RecibosPagaExtraConReciboSeparado.Count() > 0; } }

        public decimal ImporteFiniquito { get; set; }

        public decimal Indeminizacion { get; set; }

        public decimal TotalDevengos { get; set; }

        public decimal ImporteProrrata { get; set; }

        public decimal BCC { get; set; }

        public decimal BCP { get; set; }

        public decimal PorcentajeIrpf { get; set; }

        public string CodigoContrato { get; set; }

        public int FichaId { get; set; }

        public bool HasFiniquito { get; set; }

        public bool HasReciboFiniquito { get; set; }

        public bool ReciboSeparado { get; set; }

        public NominaDto ReciboFiniquito { get; set; }
    }
}
