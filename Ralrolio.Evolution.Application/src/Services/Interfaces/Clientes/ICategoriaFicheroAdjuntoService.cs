using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Clientes;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Clientes
{
    /// <summary>
    /// Interfaz del servicio de la entidad Categoria Fichero adjunto
    /// </summary>
    public interface ICategoriaFicheroAdjuntoService : IBaseService<CategoriaFicheroAdjuntoDto>
    {
        /// <summary>
        /// The return value tells callers whether the category is still referenced elsewhere, for
        /// example before removing it.
        /// </summary>
        bool TieneReferenciasAsociadas(CategoriaFicheroAdjuntoDto dto);

        /// <summary>
        /// Returns only the attachment categories of the given company.
        /// </summary>
        IList<CategoriaFicheroAdjuntoDto> GetAllCategoriaFicheroAdjuntoByEmpresa(Dto.Empresas.EmpresaDto empresa);
    }
}
