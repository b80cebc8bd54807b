/*
 * A serializable data contract mapped from UserActivity. It records an activity and page with
 * entry and exit dates, the time spent, a process type and the user's id.
 */
using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Entities.Audit;

namespace Ralrolio.Core.Application.Dto.Audit
{
    /// <summary>
    /// A user's stay on a screen as the activity screens receive it.
    /// </summary>
    [MapFrom(typeof(UserActivity))]
    [DataContract]
    [Serializable]
    public class UserActivityDto : BaseDto
    {
        [DataMember]
        public string Activity { get; set; }

        [DataMember]
        public string Page { get; set; }

        [DataMember]
        public DateTime EntryDate { get; set; }

        /// <summary>
        /// Nullable, so a record can be sent while no exit date is set.
        /// </summary>
        [DataMember]
        public DateTime? OutDate { get; set; }

        [DataMember]
        public long TimePage { get; set; }

        [DataMember]
        public string ProcessType { get; set; }

        [DataMember]
        public int IdUsuario { get; set; }
    }
}
