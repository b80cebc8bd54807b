/*
 * A data-transfer object mapped from ClausulaContratoTrabajador that links a master contract
 * clause to an applied flag and an ordering number. Each setter stores a new value only when it
 * differs from the current one and then raises a property-change notification through the base
 * class. New instances start with IsApplied true, and ToString shows the master clause's text or
 * an empty string.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Represents a clausula contrato trabajador dto
    /// </summary>
    [MapFrom(typeof(ClausulaContratoTrabajador))]
    public class ClausulaContratoTrabajadorDto : BaseDto
    {
        private ClausulaContratoDto clausulaContratoMaestro;

        private bool isApplied;

        private int numeroOrden;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClausulaContratoTrabajadorDto" /> class
        /// </summary>
        public ClausulaContratoTrabajadorDto()
        {
            // Assigning through the property rather than the field raises an IsApplied
            // notification during construction, because the field starts false.
            this.IsApplied = true;
        }

        /// <summary>
        /// Gets or sets the clausula contrato maestro
        /// </summary>
        [Required(ErrorMessage = "Debe seleccionar una cláusula maestra")]
        [ExplicitExpansion]
        public ClausulaContratoDto ClausulaContratoMaestro
        {
            get
            {
                return this.clausulaContratoMaestro;
            }

            set
            {
                // The comparison is by reference, so the same instance assigned again raises
                // nothing. Null is ignored, so once a clause is set this setter cannot clear it.
                if ((object)value != (object)this.clausulaContratoMaestro && value != null)
                {
                    this.clausulaContratoMaestro = value;
                    this.NotifyOfPropertyChange("ClausulaContratoMaestro");
                }
            }
        }

        /// <summary>
        /// Gets or sets the is applied
        /// </summary>
        public bool IsApplied
        {
            get
            {
                return this.isApplied;
            }

            set
            {
                // Unchanged values are skipped so listeners only hear about real changes.
                if (value != this.isApplied)
                {
                    this.isApplied = value;
                    this.NotifyOfPropertyChange("IsApplied");
                }
            }
        }

        /// <summary>
        /// Gets or sets the numero orden
        /// </summary>
        public int NumeroOrden
        {
            get
            {
                return this.numeroOrden;
            }

            set
            {
                // Setting 3 when the order is already 3 raises no notification.
                if (value != this.numeroOrden)
                {
                    this.numeroOrden = value;
                    this.NotifyOfPropertyChange("NumeroOrden");
                }
            }
        }

        /// <summary>
        /// To string info
        /// </summary>
        /// <returns>The string</returns>
        public override string ToString()
        {
            if (this.ClausulaContratoMaestro != null)
            {
                // The master clause's own ToString is the only content of the result.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, this.ClausulaContratoMaestro.ToString());
            }

            // Without a master clause the display text is empty rather than null.
            return string.Empty;
        }
    }
}
