using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Core.Application.Dto
{
    /// <summary>
    /// A stored file as the screens and services exchange it.
    /// </summary>
    [MapFrom(typeof(File))]
    [DataContract]
    [Serializable]
    public class FileDto : BaseDto
    {
        [DataMember]
        public string Nombre { get; set; }

        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public string Ruta { get; set; }
    }
}
