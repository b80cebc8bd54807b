using System;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Core.Domain.Entities.Audit
{
    /// <summary>
    /// A user's stay on a screen (Page): when they entered and left, how long (TimePage) and
    /// what they did. Columns as the UserActivities table holds them.
    /// </summary>
    [Serializable]
    public class UserActivity : Entity
    {
        [Required, StringLength(500)]
        public string Activity { get; set; }

        [Required, StringLength(500)]
        public string Page { get; set; }

        public DateTime EntryDate { get; set; }

        public DateTime? OutDate { get; set; }

        public long TimePage { get; set; }

        [Required, StringLength(50)]
        public string ProcessType { get; set; }

        public int IdUsuario { get; set; }
    }
}
