using System;

namespace Ralrolio.Core.Domain.Entities.Audit
{
    /// <summary>
    /// One recorded change of a stored entity: who made it, when, to which entity and key, and
    /// the values before and after (as text). Columns as the Audits table holds them.
    /// </summary>
    [Serializable]
    public class Audit : Entity
    {
        public string ActionName { get; set; }

        public DateTime AuditDate { get; set; }

        public int TipoCambio { get; set; }

        public int Entidad { get; set; }

        public string Usuario { get; set; }

        public string KeyValuesString { get; set; }

        public string OldValuesString { get; set; }

        public string NewValuesString { get; set; }

        public int ClientSignatureId { get; set; }
    }
}
