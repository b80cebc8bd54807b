using System.CodeDom.Compiler;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Resultado de la invocación al método SetTrabajador, SetBajaTrabajador
    /// </summary>
    public class TrabajadorAsesorDeskResult : EntityAsesorDeskResult
    {
        /// <summary>
        /// NIF del empleado si la operación ha ido bien
        /// </summary>
        public string NIFEmpleado { get; set; }
        /// <summary>
        /// Plataforma de origen
        /// </summary>
        public string Plataforma { get; set; }
        /// <summary>
        /// Id de Laboral que se utilizará en caso de no ser creado en la plataforma
        /// </summary>
        public string IdLaboral { get; set; }
    }
}
