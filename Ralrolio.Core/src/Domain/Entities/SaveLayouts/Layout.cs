using System;

namespace Ralrolio.Core.Domain.Entities.SaveLayouts
{
    /// <summary>
    /// A saved arrangement of a grid: per user, grid and screen, under a name; at most one of a
    /// key is active. <see cref="StreamLayout"/> holds the grid's own layout text (XML).
    /// </summary>
    [Serializable]
    public class Layout : Entity
    {
        [DomainSignature]
        public int UserId { get; set; }

        [DomainSignature]
        public string Grid { get; set; }

        [DomainSignature]
        public string Screen { get; set; }

        [DomainSignature]
        public string Name { get; set; }

        public string StreamLayout { get; set; }

        public bool IsActive { get; set; }

        public bool IsDefault { get; set; }

        /// <summary>
        /// A layout the application made (the default or the grid's first one), which is never
        /// deleted.
        /// </summary>
        public bool IsOriginalLayout { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
