/*
 * Holds one accounting entry line as plain public properties: a payment date, a debit/credit
 * marker, an amount, an employee type, a description, cost-centre fields and account codes. Each
 * property has a Description attribute with an upper-case label that differs from the property
 * name and can be read by reflection.
 */
using Ralrolio.Core.Domain.Entities;
using System.ComponentModel;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class ApunteContableBelvarex : BaseObject
    {
        #region Exportation Properties

        [Description("FECHA DE PAGO")]
        public string FechaPago { get; set; }

        [Description("DEBE/HABER")]
        public string DebeHaber { get; set; }

        /// <summary>
        /// Valor is the only numeric field. The date and the debit/credit side are plain strings,
        /// so nothing here checks their format or allowed values.
        /// </summary>
        [Description("VALOR")]
        public decimal Valor { get; set; }

        [Description("TIPO DE EMPLEADO")]
        public string TipoEmpleado { get; set; }

        [Description("DESCRIPCION")]
        public string Descripcion { get; set; }

        [Description("ID CECO PRINCIPAL")]
        public string IdCeCoPrincipal { get; set; }

        [Description("CECO PRINCIPAL")]
        public string CeCoPrincipal { get; set; }

        [Description("EQUIV 4 DIG")]
        public string Equiv4Dig { get; set; }

        [Description("EQUIV C CONTA")]
        public string EquivCConta { get; set; }

        [Description("CUENTA")]
        public string Cuenta { get; set; }

        #endregion
    }
}
