using System;

namespace Ralrolio.Core.Domain.Entities
{
    /// <summary>
    /// A stored file: its name, contents and where it came from; <see cref="Guid"/> identifies it
    /// across copies.
    /// </summary>
    [Serializable]
    public class File : Entity
    {
        public string Nombre { get; set; }

        public Guid Guid { get; set; }

        public byte[] Data { get; set; }

        public string Ruta { get; set; }
    }
}
