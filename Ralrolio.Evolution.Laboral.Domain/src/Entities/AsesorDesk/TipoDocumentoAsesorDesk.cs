using System.CodeDom.Compiler;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Clase de Entidad para la carga del documento correspondiente
    /// </summary>
    public class TipoDocumentoAsesorDesk : BaseObject
    {
        /// <summary>
        /// Id del tipo de documento
        /// </summary>
        public string IdTipo { get; set; }
        /// <summary>
        /// Nombre del documento
        /// </summary>
        public string Nombre { get; set; }
        /// <summary>
        /// Orden del dato
        /// </summary>
        public int Orden { get; set; }
    }
}
