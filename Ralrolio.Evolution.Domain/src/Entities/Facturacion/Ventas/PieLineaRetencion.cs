/*
 * Holds one withholding row with a base, a rate and an amount, all plain doubles that start at 0.
 */
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class PieLineaRetencion : Entity
    {
        private double baseRetencion;
        private double retencion;
        private double importeRetencion;

        #region Constructors
        protected internal PieLineaRetencion()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        public double BaseRetencion
        {
            get { return baseRetencion; }
            set { baseRetencion = value; }
        }
        public double Retencion
        {
            get { return retencion; }
            set { retencion = value; }
        }
        /// <summary>
        /// Stored, not derived: a BaseRetencion of 1000 with a Retencion of 15 leaves
        /// ImporteRetencion at 0 until a caller assigns it.
        /// </summary>
        public double ImporteRetencion
        {
            get { return importeRetencion; }
            set { importeRetencion = value; }
        }
        #endregion Public Properties
    }
}
