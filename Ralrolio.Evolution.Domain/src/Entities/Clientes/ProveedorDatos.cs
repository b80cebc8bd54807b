/*
 * Extends TerceroDatos with supplier order settings: flags for partial deliveries and electronic
 * sending, the address used to send orders, and which formats (PDF, XML, signed PDF) apply. All
 * state is plain fields behind pass-through properties.
 */
using System;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    public class ProveedorDatos : TerceroDatos
    {
        #region Members

        /// <summary>
        /// Separate from the inherited PermiteEntregasParciales field; setting one leaves the other
        /// unchanged, so callers must pick the right one.
        /// </summary>
        private Boolean _permitimosEntregasParciales;
        private Boolean _permiteEnvioTelematico;
        private string _emailEnvioPedidos;
        /// <summary>
        /// The PDF and XML flags are independent booleans, so both, either or neither may be true
        /// at once.
        /// </summary>
        private Boolean _tipoEnviarPDF;
        private Boolean _tipoEnviarXML;
        private Boolean _firmadoPDF;

        #endregion

        #region Constructor

        protected internal ProveedorDatos() { }
        #endregion

        #region Properties       

        public Boolean PermitimosEntregasParciales
        {
            get { return _permitimosEntregasParciales; }
            set { _permitimosEntregasParciales = value; }
        }

        public Boolean PermiteEnvioTelematico
        {
            get { return _permiteEnvioTelematico; }
            set { _permiteEnvioTelematico = value; }
        }

        public string EmailEnvioPedidos
        {
            get { return _emailEnvioPedidos; }
            set { _emailEnvioPedidos = value; }
        }

        public Boolean TipoEnviarPDF
        {
            get { return _tipoEnviarPDF; }
            set { _tipoEnviarPDF = value; }
        }

        public Boolean TipoEnviarXML
        {
            get { return _tipoEnviarXML; }
            set { _tipoEnviarXML = value; }
        }        

        public Boolean FirmadoPDF
        {
            get { return _firmadoPDF; }
            set { _firmadoPDF = value; }
        }
        #endregion  
    }
}
