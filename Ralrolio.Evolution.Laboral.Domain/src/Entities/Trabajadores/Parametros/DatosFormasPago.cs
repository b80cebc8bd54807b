namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Domain.Entities.Bancos;

    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

    /// <summary>
    /// Parametricos del trabajador.
    /// </summary>
    public class DatosFormasPago : Entity
    {
        #region Constructores

        /// <summary>
        /// Initializes a new instance of the <see cref="DatosFormasPago"/> class.
        /// </summary>
        protected internal DatosFormasPago()
        {
            // Starting with an empty list lets AddDatosCCCPago add without a null check. Because
            // the setter is protected, only derived or mapping code can replace the list.
            this.DatosCCCPago = new List<DatosCCCPago>();
        }
        #endregion

        #region Propiedades
        /// <summary>
        /// Forma de pago.
        /// </summary>
        public MetodoPagoEnum? FormaDePago { get; set; }

        /// <summary>
        /// Cuenta de pago
        /// </summary>
        [Clonable]
        public virtual CuentaBanco CuentaPagoCentro { get; set; }

        /// <summary>
        /// Datos de la cuenta corriente.
        /// </summary>
        public virtual IList<DatosCCCPago> DatosCCCPago { get; protected set; }

        //// Pago Pension
        /// <summary>
        /// Tipo ingreso.
        /// </summary>
        [Obsolete]
        public TipoIngreso? TipoIngreso { get; set; }

        //// Pago de Nomina
        /// <summary>
        /// Numero de tarjeta.
        /// </summary>
        public string NumeroTarjeta { get; set; }
        /// <summary>
        /// Token de tarjeta planner.
        /// </summary>
        public string TokenTarjeta { get; set; }

        /// <summary>
        /// Fecha Caducidad de la tarjeta
        /// </summary>
        public DateTime FechaCaducidadTarjeta { get; set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Relación lógica de la cuenta corriente de pago de nomina
        /// con un trabajador, a través del cual podemos averigua cual es la cuenta
        /// corriente de pago de nómina que tiene un trabajador.
        /// </summary>
        /// <param name="datosCccPago"> Cuenta corriente a relacionar </param>
        /// <returns>Devuelve los Datos forma de pago rellenado</returns>
        public DatosFormasPago AddDatosCCCPago(DatosCCCPago datosCccPago)
        {
            if (datosCccPago == null)
            {
                throw new ArgumentNullException("datosCccPago");
            }

            // Transient accounts skip the duplicate check, so two unsaved accounts, or the same
            // unsaved one twice, are all kept. A persisted account is rejected if any entry has
            // its Id.
            if (!datosCccPago.IsTransient() && this.DatosCCCPago.ToList().Exists(x => x.Id == datosCccPago.Id))
            {
                // The message text comes from the "XYaExiste" resource label, with the account
                // filled in as argument {0}.
                throw new ArgumentException(string.Format(ResourceProviderFactory.TranslateLabel("XYaExiste"), datosCccPago));
            }

            this.DatosCCCPago.Add(datosCccPago);

            return this;
        }

        #endregion
    }
}
