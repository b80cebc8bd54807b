/*
 * Holds the coded details of a work-accident report, mapped from the DatosParteAccidente entity.
 * Three string properties hold reference and diagnosis codes. The remaining properties each hold
 * one lookup DTO describing the accident step by step, from place and type of work through
 * physical activity, deviation and manner of injury to the injury itself and the body part. Each
 * of the three AgenteMaterialDto slots pairs with the property declared just before it. Every
 * setter returns on an unchanged value and otherwise stores it and notifies, using the property
 * name as a literal string.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DatosParte;

    /// <summary>
    /// MapFrom names DatosParteAccidente as the source type for this DTO.
    /// </summary>
    [MapFrom(typeof(DatosParteAccidente))]
    public class DatosParteAccidenteDto : BaseDto
    {
        /// <summary>
        /// No length or required attribute is declared for this or any other property in the class.
        /// </summary>
        private string numeroReferenciaDeltaDelParteDeAccidente;
        public string NumeroReferenciaDeltaDelParteDeAccidente
        {
            get { return this.numeroReferenciaDeltaDelParteDeAccidente; }
            set
            {
                if (this.numeroReferenciaDeltaDelParteDeAccidente == value)
                    return;

                this.numeroReferenciaDeltaDelParteDeAccidente = value;
                // The literal must match the property name; a rename that misses this string
                // leaves bindings without updates.
                this.NotifyOfPropertyChange("NumeroReferenciaDeltaDelParteDeAccidente");
            }
        }

        private string numExpedienteAsignadoPorLaMutua;
        public string NumExpedienteAsignadoPorLaMutua
        {
            get { return this.numExpedienteAsignadoPorLaMutua; }
            set
            {
                if (this.numExpedienteAsignadoPorLaMutua == value)
                    return;

                this.numExpedienteAsignadoPorLaMutua = value;
                this.NotifyOfPropertyChange("NumExpedienteAsignadoPorLaMutua");
            }
        }

        /// <summary>
        /// Diagnosis code held as free text alongside the two reference numbers.
        /// </summary>
        private string codigoDiagnostico;
        public string CodigoDiagnostico
        {
            get { return this.codigoDiagnostico; }
            set
            {
                if (this.codigoDiagnostico == value)
                    return;

                this.codigoDiagnostico = value;
                this.NotifyOfPropertyChange("CodigoDiagnostico");
            }
        }

        private LugarAccidenteDto lugarAccidente;
        public LugarAccidenteDto LugarAccidente
        {
            get { return this.lugarAccidente; }
            set
            {
                // For these DTO types, == compares references unless the type overloads the
                // operator, so assigning an equal but separate instance still stores it and
                // notifies.
                if (this.lugarAccidente == value)
                    return;

                this.lugarAccidente = value;
                this.NotifyOfPropertyChange("LugarAccidente");
            }
        }

        /// <summary>
        /// The field carries a Dto suffix, but the notification must use the property name
        /// TipoTrabajo, not the field name.
        /// </summary>
        private TipoTrabajoDto tipoTrabajoDto;
        public TipoTrabajoDto TipoTrabajo
        {
            get { return this.tipoTrabajoDto; }
            set
            {
                if (this.tipoTrabajoDto == value)
                    return;

                this.tipoTrabajoDto = value;
                this.NotifyOfPropertyChange("TipoTrabajo");
            }
        }

        private ActividadFisicaDto actividadFisicaDto;
        public ActividadFisicaDto ActividadFisica
        {
            get { return this.actividadFisicaDto; }
            set
            {
                if (this.actividadFisicaDto == value)
                    return;

                this.actividadFisicaDto = value;
                this.NotifyOfPropertyChange("ActividadFisica");
            }
        }

        /// <summary>
        /// Material agent tied to ActividadFisica; it shares its type with the two later agent
        /// slots, so only the property chosen tells them apart.
        /// </summary>
        private AgenteMaterialDto agenteMaterialActividadDto;
        public AgenteMaterialDto AgenteMaterialActividadFisica
        {
            get { return this.agenteMaterialActividadDto; }
            set
            {
                if (this.agenteMaterialActividadDto == value)
                    return;

                this.agenteMaterialActividadDto = value;
                this.NotifyOfPropertyChange("AgenteMaterialActividadFisica");
            }
        }

        private DesviacionDto desviacionDto;
        public DesviacionDto Desviacion
        {
            get { return this.desviacionDto; }
            set
            {
                if (this.desviacionDto == value)
                    return;

                this.desviacionDto = value;
                this.NotifyOfPropertyChange("Desviacion");
            }
        }

        /// <summary>
        /// Material agent tied to Desviacion.
        /// </summary>
        private AgenteMaterialDto agenteMaterialDesviacion;
        public AgenteMaterialDto AgenteMaterialDesviacion
        {
            get { return this.agenteMaterialDesviacion; }
            set
            {
                if (this.agenteMaterialDesviacion == value)
                    return;

                this.agenteMaterialDesviacion = value;
                this.NotifyOfPropertyChange("AgenteMaterialDesviacion");
            }
        }

        private ComoSeHaLesionadoDto comoSeHaLesionadoDto;
        public ComoSeHaLesionadoDto ComoSeHaLesionado
        {
            get { return this.comoSeHaLesionadoDto; }
            set
            {
                if (this.comoSeHaLesionadoDto == value)
                    return;

                this.comoSeHaLesionadoDto = value;
                this.NotifyOfPropertyChange("ComoSeHaLesionado");
            }
        }

        /// <summary>
        /// Material agent tied to ComoSeHaLesionado; the property is spelled AgenteMateriaLesion,
        /// and its notification string matches that spelling.
        /// </summary>
        private AgenteMaterialDto agenteMateriaLesion;
        public AgenteMaterialDto AgenteMateriaLesion
        {
            get { return this.agenteMateriaLesion; }
            set
            {
                if (this.agenteMateriaLesion == value)
                    return;

                this.agenteMateriaLesion = value;
                this.NotifyOfPropertyChange("AgenteMateriaLesion");
            }
        }

        /// <summary>
        /// Describes the injury; ParteDelCuerpo below records where on the body it occurred.
        /// </summary>
        private LesionDto lesionDto;
        public LesionDto Lesion
        {
            get { return this.lesionDto; }
            set
            {
                if (this.lesionDto == value)
                    return;

                this.lesionDto = value;
                this.NotifyOfPropertyChange("Lesion");
            }
        }

        private ParteDelCuerpoDto parteDelCuerpoDto;
        public ParteDelCuerpoDto ParteDelCuerpo
        {
            get { return this.parteDelCuerpoDto; }
            set
            {
                if (this.parteDelCuerpoDto == value)
                    return;

                this.parteDelCuerpoDto = value;
                this.NotifyOfPropertyChange("ParteDelCuerpo");
            }
        }
    }
}
