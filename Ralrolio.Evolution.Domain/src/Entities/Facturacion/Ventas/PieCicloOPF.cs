/*
 * Groups a list of PieLineaImporte rows, a list of PieLineaRetencion rows and a stored TotalPie,
 * with no logic linking them.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class PieCicloOPF : Entity
    {
        private IList<PieLineaImporte> pieImporte;
        private IList<PieLineaRetencion> pieRetencion;
        /// <summary>
        /// TotalPie is stored, not computed. Changing either list leaves it as it was until a
        /// caller sets it again, and both lists stay null until they are assigned.
        /// </summary>
        private double totalPie;

        #region Constructors
        protected internal PieCicloOPF()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        public virtual IList<PieLineaImporte> PieImporte
        {
            get { return pieImporte; }
            set { pieImporte = value; }
        }
        public virtual IList<PieLineaRetencion> PieRetencion
        {
            get { return pieRetencion; }
            set { pieRetencion = value; }
        }
        public double TotalPie
        {
            get { return totalPie; }
            set { totalPie = value; }
        }
        #endregion Public Properties
    }
}
