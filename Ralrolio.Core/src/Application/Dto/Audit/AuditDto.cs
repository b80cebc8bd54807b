/*
 * A serializable data contract mapped from the Audit entity. It carries one audited action with
 * its date, the int codes TipoCambio and Entidad, the user, the client signature id, and the
 * affected key and values.
 */
using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Core.Application.Dto.Audit
{
    /// <summary>
    /// A recorded change as the audit screens receive it.
    /// </summary>
    [MapFrom(typeof(Domain.Entities.Audit.Audit))]
    [DataContract]
    [Serializable]
    public class AuditDto : BaseDto
    {
        [DataMember]
        public string ActionName { get; set; }

        [DataMember]
        public DateTime AuditDate { get; set; }

        [DataMember]
        public int TipoCambio { get; set; }

        [DataMember]
        public int Entidad { get; set; }

        [DataMember]
        public string Usuario { get; set; }

        /// <summary>
        /// The key, old and new values travel as single strings, not as structured data.
        /// </summary>
        [DataMember]
        public string KeyValuesString { get; set; }

        [DataMember]
        public string OldValuesString { get; set; }

        [DataMember]
        public string NewValuesString { get; set; }

        [DataMember]
        public int ClientSignatureId { get; set; }
    }
}
