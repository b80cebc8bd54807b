using Ralrolio.Core.Infraestructure.Utils;
using System;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Ficheros
{
    /// <summary>
    /// DTO de totales en GEROA
    /// </summary>
    [DataContract]
    public class TotalesGeroaDto
    {
        /// <summary>
        /// Tipo de registro
        /// </summary>
        public string TipoRegistro { get { return "TOT"; } }

        /// <summary>
        /// NIF de la empresa
        /// </summary>
        [DataMember]
        public string NifEmpresa { get; set; }

        /// <summary>
        /// Período de aportación
        /// </summary>
        [DataMember]
        public DateTime PeriodoAportacion { get; set; }

        /// <summary>
        /// Fecha de pago
        /// </summary>
        [DataMember]
        public DateTime FechaPago { get; set; }

        /// <summary>
        /// Número de registros de tipo APO
        /// </summary>
        [DataMember]
        public int NumeroRegistrosTipoAPO { get; set; }

        /// <summary>
        /// Importe total de las aportaciones de la empresa
        /// </summary>
        [DataMember]
        public decimal ImporteTotalAportacionEmpresa { get; set; }

        /// <summary>
        /// Importe total de las aportaciones del trabajador
        /// </summary>
        [DataMember]
        public decimal ImporteTotalAportacionTrabajador { get; set; }

        /// <summary>
        /// Cargo en cuenta
        /// </summary>
        [DataMember]
        public string CargoCuenta { get; set; }

        /// <summary>
        /// Número de cuenta corriente antiguo
        /// </summary>
        public string NumeroCuentaCorrienteAntiguo
        {
            // The old account number is always 20 blanks; the account travels in IBAN and BIC.
            get { return string.Empty.PadRight(20); }
        }

        /// <summary>
        /// IBAN
        /// </summary>
        [DataMember]
        public string IBAN { get; set; }

        /// <summary>
        /// BIC
        /// </summary>
        [DataMember]
        public string BIC { get; set; }

        /// <summary>
        /// Reservado
        /// </summary>
        [DataMember]
        public string Reservado
        {
            // 222 blanks close the TOT record.
            get { return string.Empty.PadRight(222); }
            private set { }
        }

        /// <summary>
        /// Retorna la representación en cadena de este elemento
        /// </summary>
        /// <returns>Representación en cadena de este elemento</returns>
        public override string ToString()
        {
            // Fixed-width TOT record: 347 characters plus the payment date as ValorSiltra formats
            // it: 3 type, 10 NIF, 6 period, 10 APO count, two 15-character totals, 1 CargoCuenta,
            // 20 old account, 34 IBAN, 11 BIC, 222 reserved. The count is zero-padded, so 42 gives
            // "0000000042". Count and totals are written as set, not summed here.
            return TipoRegistro + NifEmpresa.Safe().PadRight(10) +
                PeriodoAportacion.ToString("yyyyMM") + FechaPago.ValorSiltra()
                + NumeroRegistrosTipoAPO.ToString().PadLeft(10, '0')
                + ImporteTotalAportacionEmpresa.ValorSiltra(2).PadLeft(15, '0')
                + ImporteTotalAportacionTrabajador.ValorSiltra(2).PadLeft(15, '0')
                + CargoCuenta.Safe().PadRight(1)
                + NumeroCuentaCorrienteAntiguo
                + IBAN.Safe().PadRight(34)
                + this.BIC.Safe().PadRight(11)
                + Reservado;
        }
    }

}
