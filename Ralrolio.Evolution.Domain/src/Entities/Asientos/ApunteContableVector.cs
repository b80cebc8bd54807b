/*
 * Holds one numbered accounting entry line with separate debit and credit decimals, a subaccount,
 * a description and a cost centre. Nothing here links the debit amount to the credit amount.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class ApunteContableVector : BaseObject
    {
        #region Exportation Properties

        public int Apunte { get; set; }
        public decimal Debe { get; set; }
        public decimal Haber { get; set; }
        public string Subcuenta { get; set; }
        public string Descripcion { get; set; }
        public string CentroDeCoste { get; set; }

        #endregion
    }
}
