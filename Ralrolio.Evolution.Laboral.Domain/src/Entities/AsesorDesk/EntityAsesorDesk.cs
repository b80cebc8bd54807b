using System.CodeDom.Compiler;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Propiedades básicas para interactuar con los webservices de Asesor Desk
    /// </summary>
    public class EntityAsesorDesk : BaseObject
    {
        /// <summary>
        /// CIF de la Asesoria en la plataforma
        /// </summary>
        public string CIFAsesoria { get; set; }
    }
}
