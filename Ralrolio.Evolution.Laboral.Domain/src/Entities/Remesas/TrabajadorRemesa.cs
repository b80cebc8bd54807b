/*
 * TrabajadorRemesa holds one worker's entry in a payment batch: the target IBAN and a total
 * Importe. Importe is broken down by source, such as payroll, extra pay, settlements, advances,
 * bonus, garnishments and arrears, with file and reference texts alongside. Nothing here derives
 * Importe from the breakdown; callers set the fields themselves.
 */
using Ralrolio.Core.Domain.Entities;
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Remesas
{
    public class TrabajadorRemesa : Entity
    {
        public int TrabajadorId { get; set; }

        public int? FichaId { get; set; }

        public string IBAN { get; set; }

        public decimal Importe { get; set; }

        public decimal ImporteNominas { get; set; }

        public decimal ImportePagasExtra { get; set; }

        public decimal ImporteFiniquitosLiquidacion { get; set; }

        public decimal ImporteFiniquitosNomina { get; set; }

        public decimal ImporteAnticipos { get; set; }

        public decimal ImporteBonus { get; set; }

        public decimal ImporteEmbargos { get; set; }

        public decimal ImporteAtrasos { get; set; }

        public decimal ImporteEmbargosDietas { get; set; }

        public decimal ImporteEmbargosSalarios { get; set; }

        public string Expediente { get; set; }

        public string ReferenciaDietas { get; set; }

        public string ReferenciaSueldos { get; set; }

    }
}
