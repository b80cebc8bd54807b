using System;
using System.CodeDom.Compiler;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Resultado de la invocación al método SetConceptosSalariales
    /// </summary>
    public class ConceptoSalarialAsesorDeskResult : EntityAsesorDeskResult
    {
        /// <summary>
        /// Código del concepto correspondiente para la Asesoría y Cliente
        /// </summary>
        public String CodigoConcepto { get; set; }
    }
}
