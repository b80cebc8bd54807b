/*
 * Carries one salary row for a worker's listing: gross, SS, IRPF and other deductions, and net
 * amounts, each kept separately for the regular payroll and the extra pay. No member computes one
 * amount from another, so every value is exactly what callers set. A row can hold child rows of
 * its own type in SueldoLineas, which lets a summary row and its detail lines share one shape.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class SueldoTrabajadorListadoDto : BaseDto
    {
        private string periodo;
        public string Periodo
        {
            get { return periodo; }
            set { periodo = value; }
        }

        private decimal brutoNomina;
        public decimal BrutoNomina
        {
            get { return brutoNomina; }
            set { brutoNomina = value; }
        }

        private decimal brutoPagaExtra;
        public decimal BrutoPagaExtra
        {
            get { return brutoPagaExtra; }
            set { brutoPagaExtra = value; }
        }

        private decimal descuentosSS;
        public decimal DescuentosSS
        {
            get { return descuentosSS; }
            set { descuentosSS = value; }
        }

        private decimal descuentosIRPF;
        public decimal DescuentosIRPF
        {
            get { return descuentosIRPF; }
            set { descuentosIRPF = value; }
        }

        private decimal descuentosOtros;
        public decimal DescuentosOtros
        {
            get { return descuentosOtros; }
            set { descuentosOtros = value; }
        }

        private decimal netoNomina;
        public decimal NetoNomina
        {
            get { return netoNomina; }
            set { netoNomina = value; }
        }

        private decimal netoPagaExtra;
        public decimal NetoPagaExtra
        {
            get { return netoPagaExtra; }
            set { netoPagaExtra = value; }
        }

        /// <summary>
        /// Stays null until a caller assigns a list. Nothing here fills it or checks that the child
        /// rows add up to this row's amounts.
        /// </summary>
        private IList<SueldoTrabajadorListadoDto> sueldoLineas;
        public IList<SueldoTrabajadorListadoDto> SueldoLineas
        {
            get { return sueldoLineas; }
            set { sueldoLineas = value; }
        }
    }
}
