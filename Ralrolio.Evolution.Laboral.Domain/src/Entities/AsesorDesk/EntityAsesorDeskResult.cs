using System.CodeDom.Compiler;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Resultado de la invocación al método SetTrabajador, SetBajaTrabajador, SetConceptoSalarial
    /// </summary>
    public class EntityAsesorDeskResult : BaseObject
    {
        /// <summary>
        /// Código de retorno de la invocación al método correspondiente
        /// </summary>
        public string Codigo { get; set; }
        /// <summary>
        /// Mensaje de error en caso de que se produzca alguno en el Codigo
        /// </summary>
        public string Mensaje { get; set; }

    }
}
