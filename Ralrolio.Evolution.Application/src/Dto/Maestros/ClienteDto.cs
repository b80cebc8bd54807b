/*
 * Extends TerceroDto with the extra Cliente data: Datos, TipoCliente, two tax-related flags, two
 * AlmacenDto slots, two TarifaDto slots, Representante and Idioma. Only Datos is marked
 * ExplicitExpansion. None of the added properties has a backing field or raises a notification.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(Cliente))]
    public class ClienteDto : TerceroDto
    {
        #region Fields

        #endregion

        #region Constructor

        /// <summary>
        /// The empty body still runs the TerceroDto constructor first, so a new ClienteDto starts
        /// with a non-null Domicilio.
        /// </summary>
        public ClienteDto()
        {

        }

        #endregion

        #region Properties
        [ExplicitExpansion]
        public ClienteDatosDto Datos { get; set; }
        public TipoClienteDto TipoCliente { get; set; }
        public bool RecargoEquivalencia { get; set; }
        public bool PrevaleceIVACliente { get; set; }
        public AlmacenDto Almacen { get; set; }
        public AlmacenDto AlmacenDeposito { get; set; }
        public TarifaDto TarifaPrecios { get; set; }
        public TarifaDto TarifaDescuentos { get; set; }
        public RepresentanteComercialDto Representante { get; set; }
        public IdiomaDto Idioma { get; set; }
        #endregion

        #region Methods

        public override string ToString()
        {
            // Instances that IsNew reports as unsaved show the fixed caption instead of code and
            // name. Saved ones fall back to TerceroDto's "Codigo - NombreTercero" layout.
            if (IsNew)
                return "Nuevo Cliente";

            return base.ToString();
        }

        #endregion
    }
}
