/*
 * Service contract for third-party payment methods. It extends both base-service forms with one
 * DTO and adds a company-filtered listing, factories for the method and its percentage amounts,
 * and two lookups.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion
{
    public interface IFormaPagoTerceroService : IBaseService<FormaPagoTerceroDto>, IBaseService<FormaPagoTerceroDto, FormaPagoTerceroDto>
    {
        IList<FormaPagoTerceroDto> GetAllFormasPagoFacturacion(EmpresaDto empresa);
        FormaPagoTerceroDto NewFormaPagoTerceroDto();
        /// <summary>
        /// Creates a percentage-amount DTO on its own, apart from the payment method.
        /// </summary>
        ImportePorcentualDto NewImportePorcentualDto();
        IList<TipoDocumentoDto> GetTiposDocumento();
        IList<IntervaloTiempoDto> GetIntervalosTiempo();
    }
}
