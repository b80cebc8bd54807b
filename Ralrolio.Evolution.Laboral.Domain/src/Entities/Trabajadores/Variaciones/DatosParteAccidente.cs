/*
 * A data-only entity that records the details of a workplace accident report. It holds two
 * reference strings and a diagnosis code, plus navigation properties to the classification
 * entities for each stage of the accident. The AgenteMaterial type is reused for three distinct
 * roles: the physical activity, the deviation and the injury.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DatosParte;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    public class DatosParteAccidente : Entity
    {
        public string NumeroReferenciaDeltaDelParteDeAccidente { get; set; }
        public string NumExpedienteAsignadoPorLaMutua { get; set; }
        public string CodigoDiagnostico { get; set; }
        public virtual LugarAccidente LugarAccidente { get; set; }
        public virtual TipoTrabajo TipoTrabajo { get; set; }
        public virtual ActividadFisica ActividadFisica { get; set; }
        /// <summary>
        /// This is the same AgenteMaterial type as the two properties below. Only the property name
        /// tells which stage of the accident it belongs to.
        /// </summary>
        public virtual AgenteMaterial AgenteMaterialActividadFisica { get; set; }
        public virtual Desviacion Desviacion { get; set; }
        public virtual AgenteMaterial AgenteMaterialDesviacion { get; set; }
        public virtual ComoSeHaLesionado ComoSeHaLesionado { get; set; }
        public virtual AgenteMaterial AgenteMateriaLesion { get; set; }
        public virtual Lesion Lesion { get; set; }
        public virtual ParteDelCuerpo ParteDelCuerpo { get; set; }
    }
}
