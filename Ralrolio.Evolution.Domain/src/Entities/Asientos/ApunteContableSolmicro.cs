/*
 * Holds one accounting entry line with separate decimal debit and credit amounts and string codes
 * for entry type, account, management centre and cost centre. The date and the analytic amount are
 * strings, so their format is left to whoever fills them.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class ApunteContableSolmicro : BaseObject
    {
        #region Exportation Properties

        public string FechaApunte { get; set; }
        public string IDTipoApunte { get; set; }
        public string IDCContable { get; set; }
        public string DescApunte { get; set; }
        public decimal ImpDebeA { get; set; }
        public decimal ImpHaberA { get; set; }
        public string IDCentroGestion { get; set; }
        public string IDCentroCoste { get; set; }
        public string ImpAnaliticaA { get; set; }

        #endregion
    }
}
