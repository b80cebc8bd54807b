using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Clientes;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Clientes
{
    /// <summary>
    /// Interfaz del servicio de la entidad Tipo documento
    /// </summary>
    public interface ITipoDocumentoService : IBaseService<TipoDocumentoDto>
    {
        /// <summary>
        /// Returns every document type, with no company parameter.
        /// </summary>
        IList<TipoDocumentoDto> GetAllTiposDocumento();
    }
}
