using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    /// <summary>
    /// A transfer of a worker's pay in a SEPA (Norma 34) remittance, kept as the history of the
    /// remittances generated: who paid whom, how much, for which period and which kinds of pay.
    /// </summary>
    public class TransferenciaSEPA : Entity
    {
        public DateTime FechaCreacion { get; set; }
        public DateTime Periodo { get; set; }

        public int EmpresaId { get; set; }
        public string EmpresaCodigo { get; set; }
        public string Empresa { get; set; }
        public int CentroId { get; set; }
        public string CentroCodigo { get; set; }
        public string Centro { get; set; }
        public string BICEmpresa { get; set; }
        public string IBANEmpresa { get; set; }

        public int TrabajadorId { get; set; }
        public string TrabajadorNombre { get; set; }
        public string TrabajadorNif { get; set; }
        public string TrabajadorCodigo { get; set; }
        public string TrabajadorBIC { get; set; }
        public string TrabajadorIBAN { get; set; }

        public TipoLiquidacionEnum TipoLiquidacion { get; set; }
        public decimal Importe { get; set; }
        public string Aviso { get; set; }

        public bool NominasDelPeriodo { get; set; }
        public bool PagasExtra { get; set; }
        public bool EmbargosJudiciales { get; set; }
        public bool FiniquitosImportesLiquidacion { get; set; }
        public bool FiniquitosImportesNominas { get; set; }
        public bool Atrasos { get; set; }
        public bool Bonus { get; set; }
        public bool Anticipos { get; set; }
    }
}
