/*
 * Holds one line of a BonificacionNomina: an amount and a percentage, the owning bonification, a
 * day type and a Concepto marked Clonable. Lines are set up through two internal fluent setters
 * that return the same instance, so the calls can be chained.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class LineaBonificacionNomina : Entity
    {
        #region Propiedades

        
        public decimal Importe { get; set; }

        
        public decimal Porcentaje { get; set; }

        #endregion

        #region Propiedades Navegacion

        public virtual BonificacionNomina Bonificacion { get; set; }

        public virtual TipoDiaBonificadoEnum TipoDiaBonificado { get; set; }

        [Clonable]
        public virtual Concepto Concepto { get; set; }

        #endregion

        #region Metodos

        /// <summary>
        /// Attaching the owner also rounds Importe and Porcentaje with Redondear, so both must be
        /// set before this call. Values changed afterwards stay unrounded.
        /// </summary>
        internal LineaBonificacionNomina WithBonificacion(BonificacionNomina bonificacion)
        {
            this.Bonificacion = bonificacion;

            this.Importe = this.Importe.Redondear();
            this.Porcentaje = this.Porcentaje.Redondear();
            return this;
        }

        internal LineaBonificacionNomina WithTipoDiaBonificacion(TipoDiaBonificadoEnum tipoDiaBonificacion)
        {
            this.TipoDiaBonificado = tipoDiaBonificacion;
            return this;
        }

        #endregion
    }
}
