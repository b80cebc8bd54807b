namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros
{
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Domain.Entities.Bancos;

    /// <summary>
    /// Datos de cuenta de pago
    /// </summary>
    public class DatosCCCPago : Entity
    {
        #region Constructores

        /// <summary>
        /// Initializes a new instance of the <see cref="DatosCCCPago"/> class.
        /// Constructor para el provedor de IoC "LasAdoNet"
        /// </summary>
        protected internal DatosCCCPago()
        {
            // Constructor para el provedor de IoC "LasAdoNet"
        }
        #endregion

        #region Properties
        /// <summary>
        /// Codigo de la cuenta CCC.
        /// </summary>
        public string CodigoCuenta { get; set; }

        /// <summary>
        /// Codigo IBAN
        /// </summary>
        public string CodigoIban { get; set; }

        /// <summary>
        /// Banco.
        /// </summary>
        public virtual Banco Banco { get; set; }

        /// <summary>
        /// Codigo Swift.
        /// </summary>
        public string CodigoSwift { get; set; }

        //// Pago Pension
        /// <summary>
        /// Importe.
        /// </summary>
        public decimal? Importe { get; set; }

        /// <summary>
        /// Importe fijo.
        /// </summary>
        public decimal? ImporteFijo { get; set; }

        /// <summary>
        /// Excesos.
        /// </summary>
        public bool Excesos { get; set; }

        /// <summary>
        /// Titular de la cuenta.
        /// </summary>
        public string Titular { get; set; }

        #endregion
    }
}
