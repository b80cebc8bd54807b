using System.Globalization;

using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// No constructor is declared, so the default public one is used, unlike the protected internal
    /// constructors of the other master entities in this folder.
    /// </summary>
    public class ModalidadPrevencionRiesgosLaborales : Entity
    {
        #region Properties

        /// <summary>
        /// Código de la modalidad de prevención de riesgos laborales.
        /// </summary>
        public EModalidadPrevencionRiesgosLaborales Codigo { get; set; }

        /// <summary>
        /// Descripción de la modalidad de prevención de riesgos laborales.
        /// </summary>
        public string Descripcion { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Codigo is an enum and is formatted by its name, not by its number.
            return string.Format(
                CultureInfo.CurrentCulture, "{0} - {1}", this.Codigo, this.Descripcion);
        }

        #endregion
    }
}
