/*
 * A serializable data contract mapped from Layout: a named layout of one user for one grid on one
 * screen. It holds the layout itself as a string, plus active, default and original flags.
 */
using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Entities.SaveLayouts;

namespace Ralrolio.Core.Application.Dto.SaveLayout
{
    /// <summary>
    /// A saved grid layout as the screens and services exchange it.
    /// </summary>
    [MapFrom(typeof(Layout))]
    [DataContract]
    [Serializable]
    public class LayoutDto : BaseDto
    {
        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string Grid { get; set; }

        [DataMember]
        public string Screen { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string StreamLayout { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        [DataMember]
        public bool IsOriginalLayout { get; set; }

        /// <summary>
        /// Lists and combo boxes show the layout's name; a null Name gives null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
