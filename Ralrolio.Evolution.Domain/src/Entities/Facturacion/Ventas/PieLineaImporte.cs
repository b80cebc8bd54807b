/*
 * Holds one row of footer amounts: the gross amount, discount values, the taxable base, two rates
 * with their amounts, and a final total. Every property is an independent double that starts at 0.
 * None is calculated from another, so each field holds only what was last assigned to it.
 */
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class PieLineaImporte : Entity
    {
        private double importe;
        private double dtoProntoPago;
        private double dtosComerciales;
        private double descuento;
        private double baseImponible;
        /// <summary>
        /// IVA and CuotaIVA are separate fields: setting IVA to 21 with BaseImponible at 100 leaves
        /// CuotaIVA at its previous value instead of producing 21.
        /// </summary>
        private double iVA;
        private double cuotaIVA;
        /// <summary>
        /// RecargoEquivalencia and its cuota follow the same pattern: the rate and the amount are
        /// stored apart and never recomputed here.
        /// </summary>
        private double recargoEquivalencia;
        private double cuotaRecargoEquivalencia;
        private double total;

        #region Constructors
        protected internal PieLineaImporte()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        public double Importe
        {
            get { return importe; }
            set { importe = value; }
        }
        public double DtoProntoPago
        {
            get { return dtoProntoPago; }
            set { dtoProntoPago = value; }
        }
        public double DtosComerciales
        {
            get { return dtosComerciales; }
            set { dtosComerciales = value; }
        }
        public double Descuento
        {
            get { return descuento; }
            set { descuento = value; }
        }
        public double BaseImponible
        {
            get { return baseImponible; }
            set { baseImponible = value; }
        }
        public double IVA
        {
            get { return iVA; }
            set { iVA = value; }
        }
        public double CuotaIVA
        {
            get { return cuotaIVA; }
            set { cuotaIVA = value; }
        }
        public double RecargoEquivalencia
        {
            get { return recargoEquivalencia; }
            set { recargoEquivalencia = value; }
        }
        public double CuotaRecargoEquivalencia
        {
            get { return cuotaRecargoEquivalencia; }
            set { cuotaRecargoEquivalencia = value; }
        }
        /// <summary>
        /// Total is stored as given; it equals the sum of the other fields only if the caller set
        /// it that way.
        /// </summary>
        public double Total
        {
            get { return total; }
            set { total = value; }
        }
        #endregion Public Properties
    }
}
