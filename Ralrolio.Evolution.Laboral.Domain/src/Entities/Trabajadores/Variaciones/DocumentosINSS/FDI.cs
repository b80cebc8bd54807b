using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Emisión del FDI del trabajador 
    /// </summary>
    public class FDI : Entity
    {
        /// <summary>
        /// The constructor leaves every segment null. Callers must assign the company,
        /// self-employed and worker segments before use.
        /// </summary>
        public FDI() {}

        /// <summary>
        /// EmpresaRegimen
        /// </summary>
        public virtual EMP IdentificadorEmpresa { get; set; }

        /// <summary>
        /// Empresario / Autónomo
        /// </summary>
        public virtual EAU EmpresarioAutonomo { get; set; }

        /// <summary>
        /// Datos Trabajador
        /// </summary>
        public virtual DatosTrabajadorFDI DatosTrabajador { get; set; }

        /// <summary>
        /// Estado del la comunicación
        /// </summary>
        public EstadoEnum Estado { get; set; }

        /// <summary>
        /// Action for the whole communication. It is separate from the Accion carried inside the
        /// DIT, DMP and DRC segments.
        /// </summary>
        public AccionINSSEnum Accion { get; set; }
    }
}
