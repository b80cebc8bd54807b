using System.CodeDom.Compiler;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Clase de Entidad de los conceptos de la Asesoría y Cliente
    /// </summary>
    public class ConceptoSalarialAsesorDesk : EntityAsesorDesk
    {
        /// <summary>
        /// CIF del cliente en la plataforma
        /// </summary>
        public string CIFCliente { get; set; }
        /// <summary>
        /// Código del concepto en la plataforma. Este dato no puede modificarse
        /// </summary>
        public string Codigo { get; set; }
        /// <summary>
        /// Descripción del concepto
        /// </summary>
        public string Nombre { get; set; }
        /// <summary>
        /// Unidades o Importe del concepto
        /// </summary>
        public string UdsImporte { get; set; }
        /// <summary>
        /// Código del convenio sino pasa nada
        /// </summary>
        public string CodigoConvenio { get; set; }
        /// <summary>
        /// Indica si esta activo o no
        /// </summary>
        public string Activo { get; set; }
    }
}
