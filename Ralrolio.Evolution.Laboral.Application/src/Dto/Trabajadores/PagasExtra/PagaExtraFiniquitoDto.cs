/*
 * Holds a pending extra pay of a settlement, meaning its PagaExtraDto, days and amount, behind
 * setters that store and notify only on a real change. PagaExtraId is a separate plain property.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra
{
    /// <summary>
    /// Paga extra pendiente de un finiquito, con sus días e importe.
    /// </summary>
    [MapFrom(typeof(PagaExtraFiniquito))]
    public class PagaExtraFiniquitoDto : BaseDto
    {
        private PagaExtraDto pagaExtra;
        private decimal dias;
        private decimal importe;

        /// <summary>
        /// Setting PagaExtra leaves PagaExtraId untouched; the two agree only if whoever fills the
        /// object sets both.
        /// </summary>
        public PagaExtraDto PagaExtra
        {
            get { return this.pagaExtra; }
            set
            {
                if (Equals(value, this.pagaExtra)) return;
                this.pagaExtra = value;
                this.NotifyOfPropertyChange(() => this.PagaExtra);
            }
        }

        public decimal Dias
        {
            get { return this.dias; }
            set
            {
                // Equals on boxed decimals compares value, not scale. With dias at 1.0, setting
                // 1.00 returns early, keeps 1.0 and raises nothing; Importe behaves the same.
                if (Equals(value, this.dias)) return;
                this.dias = value;
                this.NotifyOfPropertyChange(() => this.Dias);
            }
        }

        public decimal Importe
        {
            get { return this.importe; }
            set
            {
                if (Equals(value, this.importe)) return;
                this.importe = value;
                this.NotifyOfPropertyChange(() => this.Importe);
            }
        }

        /// <summary>
        /// Id of the extra pay (flattened from PagaExtra by the mapping).
        /// </summary>
        public int PagaExtraId { get; set; }
    }
}
