using System;

using Ralrolio.Core.Domain.Entities;
using System.CodeDom.Compiler;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Contratos
{
    /// <summary>
    /// Entidad de una Titulación Academica
    /// </summary>
    public class TitulacionAcademica : Entity
    {
        /// <summary>
        /// Constructor vacío requerido por EF
        /// </summary>
        protected internal TitulacionAcademica() { }

        /// <summary>
        /// Codigo de la titulación
        /// </summary>
        public String Codigo { get; set; }
        /// <summary>
        /// Descripción de la titulación
        /// </summary>
        public String Descripcion { get; set; }
    }
}
