/*
 * Builds one bank-transfer order sheet for a single paying account, summarising the workers paid
 * from it and composing the heading text shown on the listing.
 */
using Ralrolio.Evolution.Application.Dto.Bancos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoTransferenciaNorma34SEPA01Dto
    {
        /// <summary>
        /// Key is the paying account and Value its workers; the count and summed Importe come from
        /// the list, and company name, CIF and Expediente come from its first worker, so an empty
        /// list gives zero totals with empty strings.
        /// </summary>
        public ListadoTransferenciaNorma34SEPA01Dto(KeyValuePair<CuentaBancoDto, List<TrabajadorListadoDto>> keyValue, DateTime PeriodoInicial)
        {
            this.Trabajadores = keyValue.Value;
            this.NumTransferencias = keyValue.Value.Count;
            this.TotalImporte = keyValue.Value.Sum(t => t.Importe);
            this.Empresa = keyValue.Value.Count > 0 ? keyValue.Value[0].NombreEmpresa : string.Empty;
            this.CifEmpresa = keyValue.Value.Count > 0 ? keyValue.Value[0].CifEmpresa : string.Empty;
            this.Entidad = keyValue.Key.Banco != null ? string.Format("{0} - {1}", keyValue.Key.Banco.Nombre, keyValue.Key.Banco.SWIFTBIC): string.Empty;
            // The period prints as a two-digit month and the year, so a PeriodoInicial in March
            // reads "03/" followed by the year.
            this.TituloCuenta = string.Format("Les rogamos que con cargo a nuestra Cuenta número {0} emitan las siguientes transferencias de Nómina en Euros del periodo {1}/{2}", keyValue.Key.IBAN, PeriodoInicial.Month.ToString("00"), PeriodoInicial.Year);
            this.Expediente = keyValue.Value.Count > 0 ? keyValue.Value[0].Expediente : string.Empty;

        }

        public List<TrabajadorListadoDto> Trabajadores { get; set; }
        public int NumTransferencias { get; set; }
        public decimal  TotalImporte { get; set; }
        public string Empresa { get; set; }
        public string CifEmpresa { get; set; }
        public string Entidad { get; set; }
        public string TituloCuenta { get; set; }
        public string Expediente { get; set; }
    }
}
