using System.CodeDom.Compiler;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Propiedades del resultado de la invocación al metodo GettrabajadoresAsesoria
    /// </summary>
    public class DatosAsesoriaAsesorDesk : EntityAsesorDesk
    {
        /// <summary>
        /// Numero de trabajadores contratados
        /// </summary>
        public string Contratados { get; set; }
        /// <summary>
        /// Numero de trabajadores activos
        /// </summary>
        public string Activos { get; set; }
    }
}
