/*
 * Marked as mapped from ClausulaAsignadaContrato. The object holds the master clause assigned to a
 * contract, raises a change notification when a different clause is set, and shows that clause's
 * text.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores {
    [MapFrom(typeof (ClausulaAsignadaContrato))]
    public class ClausulaAsignadaContratoDto : BaseDto {

        private ClausulaContratoDto clausulaAsignada;

        #region Constructores

        public ClausulaAsignadaContratoDto() {
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Validation fails with this message while no clause is set.
        /// </summary>
        [Required(ErrorMessage = "Debe seleccionar una cláusula maestra")]
        [ExplicitExpansion]
        public ClausulaContratoDto ClausulaAsignada {
            get { return clausulaAsignada; }
            // A null value is ignored, so once a clause has been set it cannot be cleared through
            // this property. Setting a value equal to the current one is also ignored and raises
            // no notification.
            set {
                if (value != this.clausulaAsignada && value != null) {
                    this.clausulaAsignada = value;
                    NotifyOfPropertyChange(() => ClausulaAsignada);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gives the assigned clause's own text, or an empty string when none is set.
        /// </summary>
        public override string ToString() {
            
            if (ClausulaAsignada != null)
                return string.Format(CultureInfo.CurrentCulture, ClausulaAsignada.ToString());
            else
                return string.Empty;
        }
    }
}
