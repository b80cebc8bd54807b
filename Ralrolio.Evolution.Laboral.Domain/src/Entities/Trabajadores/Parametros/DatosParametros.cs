namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Parametricos del trabajador.
    /// </summary>
    public class DatosParametros : Entity
    {
        #region Constructores

        /// <summary>
        /// Initializes a new instance of the <see cref="DatosParametros"/> class.
        /// </summary>
        protected internal DatosParametros()
        {
            // Starting with an empty list lets AddPlanPension call ToList and Add without a null
            // check. Because the setter is public, the list can still be replaced with null later,
            // and AddPlanPension would then fail.
            this.PlanesPension = new List<PlanPensionTrabajador>();
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Indicadores de cálculo.
        /// </summary>
        public virtual IndicadoresCalculo IndicadoresCalculo { get; protected set; }

        /// <summary>
        /// Datos forma de pago.
        /// </summary>
        public virtual DatosFormasPago FormasPago { get; protected set; }

        /// <summary>
        /// Planes de pension trabajador.
        /// </summary>
        public virtual IList<PlanPensionTrabajador> PlanesPension { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Establece los indicadores de cálculo.
        /// </summary>
        /// <param name="indicadoresCalculo">Indicador de calculo</param>
        /// <returns>Devuelve los parámetros del trabajador</returns>
        public DatosParametros WithIndicadoresCalculo(IndicadoresCalculo indicadoresCalculo)
        {
            // A null argument is rejected, so once set, IndicadoresCalculo can never be reset to
            // null through this method. The method returns this so calls can be chained.
            if (indicadoresCalculo == null)
            {
                throw new ArgumentNullException("indicadoresCalculo");
            }

            this.IndicadoresCalculo = indicadoresCalculo;

            return this;
        }

        /// <summary>
        /// Establece los datos de la forma de pago.
        /// </summary>
        /// <param name="datosFormasPago">Datos a establecer referente a la forma de pago</param>
        /// <returns>Devuelve los parámetros del trabajador</returns>
        public DatosParametros WithDatosFormasPago(DatosFormasPago datosFormasPago)
        {
            // The same rule applies to the payment data: null is rejected and the instance is
            // returned for chaining.
            if (datosFormasPago == null)
            {
                throw new ArgumentNullException("datosFormasPago");
            }

            this.FormasPago = datosFormasPago;

            return this;
        }

        /// <summary>
        /// Agrega un plan de pensión del trabajador.
        /// </summary>
        /// <param name="planPension">Plan de pensión a agregar</param>
        /// <returns>Devuelve los parámetros del trabajador</returns>
        public DatosParametros AddPlanPension(PlanPensionTrabajador planPension)
        {
            if (planPension == null)
            {
                throw new ArgumentNullException("planPension");
            }

            // Id 0 is treated as not yet persisted, so any number of unsaved plans may be added,
            // even the same instance twice. Only plans that already have an Id are checked for
            // duplicates.
            if (this.PlanesPension.ToList().Exists(x => x.Id != 0 && x.Id == planPension.Id))
            {
                // The message formats both objects with their ToString output and the current
                // culture.
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "PlanPension {0} already is assigned to {1}", planPension, this));
            }
            
            this.PlanesPension.Add(planPension);

            return this;
        }
        #endregion
    }
}
