namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Domain.Entities.Clientes;
    using Ralrolio.Evolution.Application.Dto.Maestros;
    using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;

    /// <summary>
    /// Clase para la gestión de ProveedorDatos con Dto.
    /// </summary>
    [MapFrom(typeof(ProveedorDatos))]
    public class ProveedorDatosDto : TerceroDatosDto
    {
        /// <summary>
        /// Nombre del campo privado PermitimosEntregasParciales.
        /// </summary>
        private bool permitimosEntregasParciales;

        /// <summary>
        /// Nombre del campo privado PermiteEnvioTelematico.
        /// </summary>
        private bool permiteEnvioTelematico;

        /// <summary>
        /// Nombre del campo privado EmailEnvioPedidos.
        /// </summary>
        private string emailEnvioPedidos;

        /// <summary>
        /// Nombre del campo privado TipoEnviarPDF.
        /// </summary>
        private bool tipoEnviarPDF;

        /// <summary>
        /// Nombre del campo privado TipoEnviarXML.
        /// </summary>
        private bool tipoEnviarXML;

        /// <summary>
        /// Nombre del campo privado FirmadoPDF.
        /// </summary>
        private bool firmadoPDF;

        /// <summary>
        /// Gets or sets permitimosEntregasParciales.
        /// </summary>
        public bool PermitimosEntregasParciales
        {
            // This flag is separate from the inherited PermiteEntregasParciales. Setting one never
            // changes the other.
            get
            {
                return this.permitimosEntregasParciales;
            }

            set
            {
                this.permitimosEntregasParciales = value;
            }
        }

        /// <summary>
        /// Gets or sets permiteEnvioTelematico.
        /// </summary>
        public bool PermiteEnvioTelematico
        {
            get
            {
                return this.permiteEnvioTelematico;
            }

            set
            {
                this.permiteEnvioTelematico = value;
            }
        }

        /// <summary>
        /// Gets or sets emailEnvioPedidos.
        /// </summary>
        [System.ComponentModel.DataAnnotations.EmailAddress]
        public string EmailEnvioPedidos
        {
            // The EmailAddress attribute acts only when a DataAnnotations validator runs, so the
            // setter itself stores any text. A null value passes that attribute.
            get
            {
                return this.emailEnvioPedidos;
            }

            set
            {
                this.emailEnvioPedidos = value;
            }
        }

        /// <summary>
        /// TipoEnviarPDF and TipoEnviarXML are independent, so both, one or neither may be true.
        /// Nothing here requires either of them when PermiteEnvioTelematico is set.
        /// </summary>
        public bool TipoEnviarPDF
        {
            get
            {
                return this.tipoEnviarPDF;
            }

            set
            {
                this.tipoEnviarPDF = value;
            }
        }

        public bool TipoEnviarXML
        {
            get
            {
                return this.tipoEnviarXML;
            }

            set
            {
                this.tipoEnviarXML = value;
            }
        }

        /// <summary>
        /// FirmadoPDF is stored on its own. This class does not tie it to TipoEnviarPDF.
        /// </summary>
        public bool FirmadoPDF
        {
            get
            {
                return this.firmadoPDF;
            }

            set
            {
                this.firmadoPDF = value;
            }
        }
    }
}
